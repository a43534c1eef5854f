namespace Zalrevik.Data {
    /// <summary>
    /// Declared as a class despite the interface-style name; it has no members.
    /// </summary>
    public class IRepositoryInformation {
    }
}
