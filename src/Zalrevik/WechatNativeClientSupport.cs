/*
 * Base for platform WeChat clients. Authorize always goes to the subclass's native code. Token
 * exchange and user info go either through WechatApiService, using appId and appSecret, or through
 * the subclass's native methods, depending on usingLocalApi. Every result comes back through one
 * of the public On* methods, which log and forward it to the listener. If no listener has been
 * set, the result is dropped after logging.
 */
using UnityEngine;

namespace Zalrevik {
    internal abstract class WechatNativeClientSupport {
        protected string appId { get; set; }
        protected string appSecret { get; set; }
        /// <summary>
        /// Defaults to true, so subclasses must set appId and appSecret before ExchangeAccessToken
        /// unless they turn this off.
        /// </summary>
        protected bool usingLocalApi { get; set; } = true;
        
        private IWechatListener _listener;
        private WechatApiService _wechatApiService;

        protected WechatNativeClientSupport() {
            this._wechatApiService = new WechatApiService();
        }
        
        protected IWechatListener listener { get { return this._listener; } set { this._listener = value; } }
        public void SetListener(IWechatListener listener) {
            this._listener = listener;
        }
        
        public void Authorize() {
            Debug.Log("[WechatAndroidClient] Authorize");
            AuthorizeNative();
        }
        protected abstract void AuthorizeNative();
        
        public void ExchangeAccessToken(string code) {
            if (usingLocalApi) {
                // OnAccessToken is passed as the callback, so local and native paths both report
                // through the same method.
                this._wechatApiService.ExchangeAccessTokenAsync(appId, appSecret, code, OnAccessToken);
            }
            else {
                ExchangeAccessTokenNative(code);
            }
        }
        protected abstract void ExchangeAccessTokenNative(string code);

        public void GetUserInfo(string openId, string accessToken) {
            if (usingLocalApi) {
                // OnUserInfo is passed as the callback, just as the native path reports through
                // OnUserInfo.
                this._wechatApiService.GetUserInfoAsync(openId, accessToken, OnUserInfo);
            } else {
                GetUserInfoNative(openId, accessToken);
            }
        }

        protected abstract void GetUserInfoNative(string openId, string accessToken);
        
        /// <summary>
        /// Public so the native layer can report back. With no listener, the null-conditional call
        /// does nothing.
        /// </summary>
        public void OnAuthorizeResult(WechatResponse obj) {
            Debug.Log("[WechatClient] OnAuthorizeResult " );
            _listener?.OnAuthorizeResult(obj);
        }

        public void OnAccessToken(WechatResponse obj) {
            Debug.Log("[WechatClient] OnAccessToken " );
            _listener?.OnAccessToken(obj);
        }
        
        public void OnUserInfo(WechatResponse obj) {
            Debug.Log("[WechatClient] OnUserInfo " );
            _listener?.OnUserInfo(obj);
        }
    }
}
