using ProtoBuf;
using ProtoBuf.Meta;

/// <summary>
/// 获取社交绑定关联
/// </summary>
public class CsAccountGetSocialConnections : RedGift.BasedProtoMsg
{
}
