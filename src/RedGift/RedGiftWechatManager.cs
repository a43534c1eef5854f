/*
 * Runs the WeChat login chain and turns its result into a social-connect request. Authorize starts
 * it. The nested listener then exchanges the returned code for an access token and fetches user
 * info with that token and openid. Finally it dispatches SocialConnectReq with fields from both
 * responses, which RedGiftManager sends to the server. Any failed step dispatches
 * SocialApiResultError with the error message and ends the chain.
 */
using Zalrevik;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;


namespace RedGift
{
    public class RedGiftWechatManager
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }
    
        [Inject]
        public IEnvironment environment { get; set; }
    
        private IWechatClient wechatClient;
        private WechatListener wechatListener;

        /// <summary>
        /// Kept between callbacks: the token response from OnAccessToken is read again in
        /// OnUserInfo to fill the request.
        /// </summary>
        private WechatResponse wechatAccessToken;
        private WechatResponse wechatUserInfo;

        [PostConstruct]
        public void Initialize() {
            // This runs after injection, so environment must already be bound; the client is
            // configured with the app id and secret from it before the listener is attached.
            WechatClientFactory wechatClientFactory = new WechatClientFactory();
            wechatClient = wechatClientFactory.BuildWechatClient();
        
            string appId = environment["social.wechat.app-id"];
            string appSecret = environment["social.wechat.app-secret"];
            wechatClient.Initialize(appId, appSecret);
            wechatListener = new WechatListener(this);
            wechatClient.SetListener(wechatListener);
        }

        public void Authorize() {
            wechatClient.Authorize();
        }

        /// <summary>
        /// Nested so it can reach the manager's private client and stored responses through the
        /// reference passed in.
        /// </summary>
        private class WechatListener: IWechatListener
        {
            private RedGiftWechatManager _wechatManager;
            public WechatListener(RedGiftWechatManager wechatManager)
            {
                _wechatManager = wechatManager;
            }
            public void OnAuthorizeResult(WechatResponse response)
            {
                Debug.Log(string.Format("RedGift Wechat OnAuthorizeResult ${0}", response.isSuccess));
                if (response.isSuccess == false)
                {
                    _wechatManager.dispatcher.Dispatch(RedGiftEvents.SocialApiResultError, response.errmsg);
                    return;
                }

                // The authorization code is the only value carried forward from this step.
                _wechatManager.wechatClient.ExchangeAccessToken(response.code);
            }
        
            public void OnAccessToken(WechatResponse response)
            {
                Debug.Log(string.Format("RedGift Wechat OnAccessToken ${0}", response.isSuccess));
                if (response.isSuccess == false)
                {
                    _wechatManager.dispatcher.Dispatch(RedGiftEvents.SocialApiResultError, response.errmsg);
                    return;
                }

                // Stored before requesting user info, because OnUserInfo reads the token and
                // refresh token from this field.
                _wechatManager.wechatAccessToken = response;
                
                _wechatManager.wechatClient.GetUserInfo(response.accessToken, response.openid);
            }

            public void OnUserInfo(WechatResponse response)
            {
                Debug.Log(string.Format("RedGift Wechat OnUserInfo ${0}", response.isSuccess));
                if (response.isSuccess == false)
                {
                    _wechatManager.dispatcher.Dispatch(RedGiftEvents.SocialApiResultError, response.errmsg);
                    return;
                }
            
                _wechatManager.wechatUserInfo = response;
            
                CsAccountConnectSocial request = new CsAccountConnectSocial();
                request.providerId = RedGift.SocialProviderWechat;
                request.accessToken = _wechatManager.wechatAccessToken.accessToken;
                request.refreshToken =_wechatManager.wechatAccessToken.refreshToken;
                request.providerUserId = _wechatManager.wechatUserInfo.openid;
                request.nickname = _wechatManager.wechatUserInfo.nickname;
                request.imageUrl = _wechatManager.wechatUserInfo.headimgurl;
                request.unionId = _wechatManager.wechatUserInfo.unionid;
            
                // Goes through the dispatcher rather than the sender, so the request is sent only
                // when RedGiftManager is enabled and listening.
                _wechatManager.dispatcher.Dispatch(RedGiftEvents.SocialConnectReq, request);
            }
        }
    }
}
