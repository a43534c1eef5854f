/*
 * Server reply listing the social bindings of the current account, one entry per provider.
 */
using Zalrevik;
using ProtoBuf;
using ProtoBuf.Meta;

/// <summary>
/// 获取社交绑定关联返回
/// </summary>
public class ScAccountGetSocialConnections : RedGift.BasedProtoMsg
{

    private PsSocialUserConnection[] _connections;
    public PsSocialUserConnection[] connections { get => _connections; set => _connections = value; }

}
