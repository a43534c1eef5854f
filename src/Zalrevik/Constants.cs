/*
 * Holds one constant key string for every reader to share.
 */
namespace Zalrevik {
    public static class Constants {
        public const string KeyWechatResponseErrmsg = "errmsg";
    }
}
