/*
 * Answers WeChat requests when no SDK is present. Initialize does nothing, and each request method
 * calls the listener at once, on the caller's thread, with a response holding errcode -1 and a
 * message that names the call.
 */
using System.Collections.Generic;

namespace Zalrevik {
    /// <summary>
    /// The client when no WeChat SDK is present: every call is answered with a failed response.
    /// </summary>
    public class WechatEmptyClient : IWechatClient {
        private IWechatListener _listener;

        public void SetListener(IWechatListener listener) {
            _listener = listener;
        }

        public void Initialize(string programId, string appId) {
        }

        public void Authorize() {
            // With no listener set, the result is dropped, so SetListener must be called before
            // any request.
            _listener?.OnAuthorizeResult(Failed("authorize"));
        }

        public void ExchangeAccessToken(string authResult) {
            _listener?.OnAccessToken(Failed("access token"));
        }

        public void GetUserInfo(string openId, string accessToken) {
            _listener?.OnUserInfo(Failed("user info"));
        }

        private static WechatResponse Failed(string call) {
            return new WechatResponse(new Dictionary<string, object> {
                { "errcode", -1 },
                { Constants.KeyWechatResponseErrmsg, "WeChat SDK not available: " + call }
            });
        }
    }
}
