using Zalrevik;
using ProtoBuf;
using ProtoBuf.Meta;

/// <summary>
/// 关联社交账户成功
/// </summary>
public class ScAccountConnectSocial : RedGift.BasedProtoMsg
{
    //社交关联结果 0=成功 3=用户已经被关联 4=平台refreshToken无效
    private int _resultCode;
    /// <summary>
    /// RedGiftV3Command acts only on 0. Every other code produces no event.
    /// </summary>
    public int resultCode { get => _resultCode; set => _resultCode = value; }

}
