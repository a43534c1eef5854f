/*
 * Turns decoded server replies into application events. Initialize runs once the injector has set
 * both dispatchers and binds one callback per message type on the message dispatcher. Each
 * callback casts the event data to its reply class, logs it, and re-dispatches either the whole
 * reply or one field of it on the context dispatcher. Sign-in is the only reply that changes
 * shared state: it writes the access token that RenrerioMessageSender checks before its other
 * requests, so those requests are dropped until that reply has been handled. Keep-alive and
 * option-value replies are only logged.
 */
using Zalrevik;
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.context.api;

namespace RedGift
{
    public class RenrerioMessageHandler
    {
        /// <summary>
        /// Outbound side: the application-wide dispatcher that the RedGiftEvents listeners hear.
        /// </summary>
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher contextDispatcher { get; set; }

        /// <summary>
        /// Inbound side: the dispatcher on which decoded replies arrive, keyed by MessageTypeEnum
        /// values.
        /// </summary>
        [Inject(RedGiftContextKeys.MESSAGE_DISPATCHER)]
        public IEventDispatcher messageDispatcher { get; set; }

        /// <summary>
        /// Runs after injection, so both dispatchers are already set here; a message type missing
        /// from this list is never forwarded.
        /// </summary>
        [PostConstruct]
        public void Initialize()
        {
			messageDispatcher.AddListener(MessageTypeEnum.account_signInSocial, OnAccountSignInSocial);
			messageDispatcher.AddListener(MessageTypeEnum.system_keepAlive, OnSystemKeepAlive);
			messageDispatcher.AddListener(MessageTypeEnum.system_error, OnSystemError);
			messageDispatcher.AddListener(MessageTypeEnum.system_getGameOptionValue, OnSystemOptionValue);
			messageDispatcher.AddListener(MessageTypeEnum.system_getGpvGameOptions, OnSystemGetGpvGameOptions);
			messageDispatcher.AddListener(MessageTypeEnum.redQuest_getQuestBag, OnRedGiftBag);
			messageDispatcher.AddListener(MessageTypeEnum.redQuest_getQuestState, OnRedGiftQuestState);
			messageDispatcher.AddListener(MessageTypeEnum.redQuest_claimQuestReward, OnRedGiftReward);
			messageDispatcher.AddListener(MessageTypeEnum.redQuest_exchangeGem, OnRedGiftExchange);
			messageDispatcher.AddListener(MessageTypeEnum.redQuest_getExchangeOrders, OnRedGiftExchangeHistory);
			messageDispatcher.AddListener(MessageTypeEnum.account_connectSocial, OnAccountConnectSocial);
			messageDispatcher.AddListener(MessageTypeEnum.account_getSocialConnections, OnAccountGetSocialConnections);
        }

		void OnAccountSignInSocial(IEvent e)
		{
			// The cast assumes this message type always carries an ScAccountSignInSocial in data;
			// any other type throws InvalidCastException.
			var message = (ScAccountSignInSocial) e.data;
			Debug.LogFormat("[NetMessage] 登陆成功 {0}", message.userId);
            // The token is stored before SignInSuccess is dispatched, so listeners that send
            // requests straight away pass the sender's token check; an empty token leaves those
            // requests blocked.
            AccessTokenHolder.accessToken = message.accessToken;
			contextDispatcher.Dispatch(RedGiftEvents.SignInSuccess, message);
		}

		void OnAccountGetSocialConnections(IEvent e)
		{
			var message = (ScAccountGetSocialConnections) e.data;
			Debug.LogFormat("[NetMessage] 社交用户关联列表 {0}", message);
			contextDispatcher.Dispatch(RedGiftEvents.SocialUserConnections, message);
		}

		void OnAccountConnectSocial(IEvent e)
		{
			var message = (ScAccountConnectSocial) e.data;
			Debug.LogFormat("[NetMessage] 社交用户关联结果 {0}", message);
			contextDispatcher.Dispatch(RedGiftEvents.SocialConnectResult, message);
		}

		void OnSystemKeepAlive(IEvent e)
		{
			var message = (ScSystemKeepAlive) e.data;
			Debug.LogFormat("[NetMessage] 心跳返回 {0}", message);
		}

		void OnSystemError(IEvent e)
		{
			var message = (ScSystemError) e.data;
			Debug.LogFormat("[NetMessage] 系统错误 {0}", message);
			// Only the text goes out, so Notice listeners never see the error code.
			contextDispatcher.Dispatch(RedGiftEvents.Notice, message.message);
		}

		void OnRedGiftBag(IEvent e)
		{
			var message = (ScRedGiftBag) e.data;
			Debug.LogFormat("[NetMessage] 背包信息 {0}", message);
			// Listeners get the PsRedGiftBag itself, not the reply wrapper.
			contextDispatcher.Dispatch(RedGiftEvents.BagInfo, message.wallet);
		}

		void OnRedGiftQuestState(IEvent e)
		{
			var message = (ScRedGiftQuestState) e.data;
			Debug.LogFormat("[NetMessage] 任务状态 {0}", message);
			contextDispatcher.Dispatch(RedGiftEvents.QuestState, message);
		}

		void OnRedGiftReward(IEvent e)
		{
			var message = (ScRedGiftOpenReward) e.data;
			Debug.LogFormat("[NetMessage] 领取任务奖励 {0}", message);
			// Reward listeners run first; then bag listeners refresh from the wallet carried in
			// the same reply, with no separate bag query.
			contextDispatcher.Dispatch(RedGiftEvents.QuestRewarded, message);
			contextDispatcher.Dispatch(RedGiftEvents.BagInfo, message.wallet);
		}
		
		void OnRedGiftExchange(IEvent e)
		{
			var message = (ScRedGiftExchange) e.data;
			Debug.LogFormat("[NetMessage] 兑换成功 {0}", message);
			// The order is the reverse of the reward case: bag listeners have already run on the
			// new wallet by the time ExchangeResult listeners see the reply.
			contextDispatcher.Dispatch(RedGiftEvents.BagInfo, message.wallet);
			contextDispatcher.Dispatch(RedGiftEvents.ExchangeResult, message);
			
		}

		void OnRedGiftExchangeHistory(IEvent e)
		{
			var message = (ScRedGiftExchangeHistory) e.data;
			Debug.LogFormat("[NetMessage] 获得历史记录返回 {0}", message);
			
			contextDispatcher.Dispatch(RedGiftEvents.ExchangeHistory, message);
			
		}
		
		void OnSystemOptionValue(IEvent e)
		{
			var message = (ScSystemOptionValue) e.data;
			// Logged only; no event is raised, so nothing else in the application receives this
			// reply.
			Debug.LogFormat("[NetMessage] ScSystemOptionValue {0}", message);
		}

		void OnSystemGetGpvGameOptions(IEvent e)
		{
			var message = (ScSystemGetGpvGameOptions) e.data;
			Debug.LogFormat("[NetMessage] ScSystemGetGpvGameOptions {0}", message);
			contextDispatcher.Dispatch(RedGiftEvents.GpvGameOptions, message);
		}
    }
}
