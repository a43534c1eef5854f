/*
 * One social account binding returned by the server inside ScAccountGetSocialConnections.
 * RedGiftV3Command stores these binding entries in a dictionary keyed by providerId on the model.
 */
using ProtoBuf;
using ProtoBuf.Meta;

/// <summary>
/// 社交用户绑定
/// </summary>
public class PsSocialUserConnection : RedGift.BasedProtoMsg
{
    /**
     * 提供者ID
     */
	private string _providerId;
    /// <summary>
    /// This is the key RedGiftV3Command uses, so two entries with the same providerId keep only the
    /// later one.
    /// </summary>
    public string providerId { get => _providerId; set => _providerId = value; }

    /**
     * 提供者用户ID
     */
	private string _providerUserId;
    public string providerUserId { get => _providerUserId; set => _providerUserId = value; }

    /**
     * 第三方用户昵称
     */
    private string _displayName;
    public string displayName { get => _displayName; set => _displayName = value; }

   /**
     * 第三方用户图像地址
     */
    private string _imageUrl;
    public string imageUrl { get => _imageUrl; set => _imageUrl = value; }
}
