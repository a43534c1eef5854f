/*
 * Shared constants for the red-gift feature: a float delay for the give-up button, packet kinds,
 * provider and game identifiers, gift-type codes, and the success codes for quest state and social
 * connection.
 */
namespace RedGift {
public static class RedGift {
    public const float GiveUpButtonShowDelayTime = 2f;

    public const string RuleFileUrl = "http://cdn.game-notice.example/seaport/notice/notice.html";

    public const int PacketNormal = 1;

    public const int PacketOnline = 2;

    public const string ProviderAndroid = "60";

    public const string ProviderIos = "61";

    public const string GpvOptionGameId = "renrerio";

    public const int HbType30 = 1;
    public const int HbType100 = 2;
    public const int HbType100wx = 3;
    public const int DefaultHbType = 5;

    public const int OptionTypeNewBie = 1;

    public const int QuestStateTrue = 0;

    public const string SocialProviderWechat = "7";
    public const int ConnectSocialSuccess = 0;
}
}
