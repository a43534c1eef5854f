/*
 * Runs the WeChat login chain and turns its results into a social-connect request. Authorize
 * starts it. The nested listener gets the auth code and exchanges it for an access token, storing
 * that reply. It then fetches user info and stores that reply too. Finally it combines both
 * replies into a CsAccountConnectSocial dispatched as SocialConnectReq, which RedGiftV3Command
 * sends. A failed step dispatches SocialApiResultError with its errmsg and ends the chain. The app
 * id and secret come from the injected environment at construction.
 */
using Zalrevik;
using UnityEngine;
using RedGift;
using strange.extensions.dispatcher.eventdispatcher.api;

public class RedGiftV3WechatManager
{
	
	[Inject(strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher dispatcher { get; set; }

    [Inject]
    public IEnvironment environment { get; set; }

	private IWechatClient client;
	private WechatListener listener;

	private WechatResponse accessResult;
	private WechatResponse userInfoResult;

	[PostConstruct]
    public void Initialize()
    {
        WechatClientFactory factory = new WechatClientFactory();
		client = factory.BuildWechatClient();
    
        // Reads the WeChat app credentials from environment keys. Initialize must run before any
        // Authorize call.
        var appId = environment["social.wechat.app-id"];
        var appSecret = environment["social.wechat.app-secret"];

		client.Initialize(appId, appSecret);
		
        listener = new WechatListener(this);
        client.SetListener(listener);
    }

	public void Authorize()
	{
		client.Authorize();
	}

    private class WechatListener : IWechatListener
    {
        /// <summary>
        /// Back-reference that lets the listener reach the manager's private client, dispatcher and
        /// stored replies.
        /// </summary>
        private RedGiftV3WechatManager _owner;
        public WechatListener(RedGiftV3WechatManager owner)
        {
            _owner = owner;
        }

        public void OnAuthorizeResult(WechatResponse response)
        {
            Debug.Log(string.Format("RedGift Wechat OnAuthorizeResult ${0}", response));
            if (!response.isSuccess)
            {
                _owner.dispatcher.Dispatch(RedGiftEvents.SocialApiResultError, response.errmsg);
                return;
            }
			_owner.client.ExchangeAccessToken(response.code);
        }

        public void OnAccessToken(WechatResponse response)
        {
            Debug.Log(string.Format("RedGift Wechat OnAccessToken ${0}", response));
            if (!response.isSuccess)
            {
                _owner.dispatcher.Dispatch(RedGiftEvents.SocialApiResultError, response.errmsg);
                return;
            }
            _owner.accessResult = response;
			_owner.client.GetUserInfo(response.accessToken, response.openid);
        }

        public void OnUserInfo(WechatResponse response)
        {
            Debug.Log(string.Format("RedGift Wechat OnUserInfo ${0}", response));
            if (!response.isSuccess)
            {
                _owner.dispatcher.Dispatch(RedGiftEvents.SocialApiResultError, response.errmsg);
                return;
            }
            _owner.userInfoResult = response;

            var request = new CsAccountConnectSocial();
            request.providerId = RedGift.RedGift.SocialProviderWechat;
            // Relies on accessResult stored by OnAccessToken earlier in the same chain.
            request.accessToken = _owner.accessResult.accessToken;
            request.refreshToken = _owner.accessResult.refreshToken;
            request.providerUserId = _owner.userInfoResult.openid;
            request.nickname = _owner.userInfoResult.nickname;
            request.imageUrl = _owner.userInfoResult.headimgurl;
            request.unionId = _owner.userInfoResult.unionid;
            _owner.dispatcher.Dispatch(RedGiftEvents.SocialConnectReq, request);
        }
    }

}
