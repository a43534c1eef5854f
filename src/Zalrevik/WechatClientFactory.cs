/*
 * Returns a new WechatEmptyClient on every call, with no platform check.
 */
namespace Zalrevik {
    public class WechatClientFactory {
        public IWechatClient BuildWechatClient() {
            return new WechatEmptyClient();
        }
    }
}
