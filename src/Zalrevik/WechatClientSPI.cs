/*
 * Client and listener contracts for WeChat sign-in. The client sets a listener, initializes,
 * authorizes, exchanges the authorization result for an access token, and fetches user info with
 * it. Results arrive through the listener's three callbacks.
 */
using UnityEngine;

namespace Zalrevik {
    public interface IWechatClient {
        void SetListener(IWechatListener listener);
        void Initialize(string programId, string appId);
        void Authorize();
        void ExchangeAccessToken(string authResult);
        void GetUserInfo(string openId, string accessToken);
    }
    
    public interface IWechatListener {
        void OnAuthorizeResult(WechatResponse response);
        void OnAccessToken(WechatResponse response);
        void OnUserInfo(WechatResponse response);
    }
}
