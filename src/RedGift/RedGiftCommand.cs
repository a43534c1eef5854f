/*
 * Command that stays alive after Execute and turns each SocialAuthorizeReq event into a WeChat
 * authorization through the injected manager.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;


namespace RedGift
{
    public class RedGiftCommand: EventCommand
    {
        private RedGiftWechatManager _wechatManager;
        [Inject] public RedGiftWechatManager wechatManager {get => _wechatManager; set => _wechatManager = value;}

        public override void Execute()
        {
            // Retain keeps the command from being released when Execute returns, so the listener
            // below stays registered.
            Retain();
            dispatcher.AddListener(RedGiftEvents.SocialAuthorizeReq, OnSocialAuthorizeReq);
            Debug.LogFormat("[RedGift] MissionCommand Initialized.");
        }
    
        private void OnSocialAuthorizeReq(IEvent evt) {
            Debug.LogFormat("[RedGift] OnSocialAuthorizeReq {0}.", evt.data);
            wechatManager.Authorize();
        }
    }
}
