namespace Zalrevik
{
    /// <summary>
    /// 设备唯一Id
    /// </summary>
    public class DeviceId
    {
    }

}
