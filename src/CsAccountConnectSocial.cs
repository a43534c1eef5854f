/*
 * Request message that links a third-party social account to the game account.
 * RedGiftV3WechatManager fills it from the WeChat access-token and user-info replies and
 * dispatches it as SocialConnectReq. RedGiftV3Command then sends it, and the server answers with
 * ScAccountConnectSocial.
 */
using ProtoBuf;
using ProtoBuf.Meta;

/// <summary>
/// 关联社交账户
/// </summary>
public class CsAccountConnectSocial : RedGift.BasedProtoMsg
{
    /**
     * 提供者ID
     */
    private string _providerId;
    /// <summary>
    /// Set to RedGift.RedGift.SocialProviderWechat in the WeChat flow.
    /// </summary>
    public string providerId { get => _providerId; set => _providerId = value; }

    /**
     * 提供者用户ID
     */
    private string _providerUserId;
    public string providerUserId { get => _providerUserId; set => _providerUserId = value; }

    /**
     * 第三方平台的accessToken
     */
    private string _accessToken;
    /// <summary>
    /// Comes from the WeChat access-token reply, not the user-info reply.
    /// </summary>
    public string accessToken { get => _accessToken; set => _accessToken = value; }

    /**
     * 第三方平台的refreshToken
     */
    private string _refreshToken;
    public string refreshToken { get => _refreshToken; set => _refreshToken = value; }

    /**
     * 第三方用户联合ID
     */
    private string _unionId;
    public string unionId { get => _unionId; set => _unionId = value; }

    /**
     * 第三方用户昵称
     */
    private string _nickname;
    public string nickname { get => _nickname; set => _nickname = value; }

   /**
     * 第三方用户图像地址
     */
    private string _imageUrl;
    public string imageUrl { get => _imageUrl; set => _imageUrl = value; }


}
