/*
 * Long-lived command that bridges social-account binding between context events and server
 * messages. Execute retains the command and registers all listeners. Sign-in success triggers a
 * connections query. An authorize request starts WeChat login through RedGiftV3WechatManager,
 * whose result returns as SocialConnectReq and is sent to the server. The server replies arrive on
 * MessageDispatcher. The connections reply rebuilds gameModel.socialUserConnections and signals
 * whether WeChat is bound. A successful connect reply re-queries the connections.
 */
using System.Collections.Generic;
using Zalrevik;
using RedGift;
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine.Networking;

public class RedGiftV3Command : EventCommand {

    [Inject]
	public Model gameModel { get; set; }

	[Inject]
    public RedGiftV3Manager redGiftManager { get; set; }

	[Inject]
	public RedGiftV3WechatManager wechatManager { get; set; }

	[Inject(RedGiftContextKeys.MESSAGE_DISPATCHER)]
    public IEventDispatcher MessageDispatcher { get; set; }

	[Inject]
    public RenrerioMessageSender messageSender { get; set; }
    
	
    private IEventDispatcher contextDispatcher
    {
        get
        {
            // The context dispatcher injected into EventCommand itself, kept separate from the
            // message dispatcher.
            return this.dispatcher;
        }
    }

    public override void Execute()
    {
        // Keeps the command alive after Execute returns, so the listeners added below keep firing.
        Retain();

        this.contextDispatcher.AddListener("RedGift_SignInSuccess", this.OnSignInSuccess);
        this.contextDispatcher.AddListener(RedGiftEvents.SocialAuthorizeReq, this.OnSocialAuthorizeReq);
        this.contextDispatcher.AddListener(RedGiftEvents.SocialConnectReq, this.OnSocialConnectReq);

		this.MessageDispatcher.AddListener(MessageTypeEnum.account_connectSocial, this.account_connectSocial);
		this.MessageDispatcher.AddListener(MessageTypeEnum.account_getSocialConnections, this.account_getSocialConnections);

		Debug.LogFormat("[RedGiftV3] RedGiftV3Command Initialized.");
    }

	private void OnSocialAuthorizeReq(IEvent evt)
	{
		Debug.LogFormat("[RedGiftV3] OnSocialAuthorizeReq {0}.", evt.data);
		wechatManager.Authorize();
	}

	private void OnSocialConnectReq(IEvent evt)
	{
		Debug.LogFormat("[RedGiftV3] OnSocialConnectReq {0}.", evt.data);
		// evt.data must be a CsAccountConnectSocial, as built by the WeChat listener, or the cast
		// throws.
		messageSender.SendMessage((CsAccountConnectSocial)evt.data);
	}

	private void OnSignInSuccess(IEvent evt)
	{
		messageSender.CsAccountGetSocialConnections();	
	}

    private void account_getSocialConnections(IEvent evt)
    {
		var reply = (ScAccountGetSocialConnections)evt.data;
		Debug.LogFormat("[RedGiftV3] 社交用户关联列表 {0}", reply);
		// A new dictionary each time, so a null reply or null connections list leaves the model
		// with an empty map.
		IDictionary<string, PsSocialUserConnection> conns = new Dictionary<string, PsSocialUserConnection>();
		if (reply != null && reply.connections != null)
		{
			conns.Clear();
            foreach (var conn in reply.connections)
			{
				conns[conn.providerId] = conn;
			}
		}
		gameModel.socialUserConnections = conns;
		// Dispatched even when reply is null.
		this.contextDispatcher.Dispatch("RedGift_SocialUserConnections", reply);

		// This flow connects with the WeChat provider id. Its presence means the account
		// is already bound.
		if (conns.ContainsKey(RedGift.RedGift.SocialProviderWechat))
		{
			this.contextDispatcher.Dispatch("RedGift_SocialUserConnectionInfo");		
		}
    }

	private void account_connectSocial(IEvent evt)
	{
        var reply = (ScAccountConnectSocial)evt.data;
        Debug.LogFormat("[RedGiftV3] 社交用户关联结果 {0}", reply);
		// Only the success code dispatches RedGift_SocialConnectSuccess and triggers a fresh
		// connections query. Every other result code is logged and nothing more happens.
		if (reply.resultCode == RedGift.RedGift.ConnectSocialSuccess)
		{
			this.contextDispatcher.Dispatch("RedGift_SocialConnectSuccess", reply);
		    messageSender.CsAccountGetSocialConnections();
    
        }
	}
}
