/*
 * Holds the client-side state and request logic for red gift quests, bag balance, social
 * connections and game options. Request events from the context dispatcher call methods that send
 * messages through the injected sender. Response events store their results in private fields that
 * later calls read, such as the bag for balance and the quest states for opening. OnTick, when
 * called by its owner, drives periodic sign-in checks, keep-alives and option refreshes from
 * Time.time. Nothing is registered when the module is disabled, so all its events then go
 * unhandled.
 */
using System;
using System.Collections.Generic;
using Zalrevik;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;


namespace RedGift {
    public class RedGiftManager: IGpvOptionManager {
        public enum CheckShow {
            IDLE,READY,OK,
        }
        
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }
    
        [Inject]
        public RenrerioMessageSender messageSender { get; set; }
    
        [Inject]
        public RedGiftProperties redGiftProperties { get; set; }
    
        /// <summary>
        /// Zero until a BagInfo response has been stored, so exchange checks refuse any positive
        /// amount before then.
        /// </summary>
        public double balance {
            get
            {
                if (redGiftBag != null)
                {
                    return redGiftBag.balance;
                }
                return 0;
            }
        }
    
        private Action<PsRedGiftBag> bagInfoCallback;
        private ScAccountSignInSocial signInInfo;

        private PsRedGiftBag redGiftBag;
        private ScRedGiftExchangeHistory redGiftExchangeHistory;
        private CheckShow _checkShowState = CheckShow.IDLE;
        IDictionary<string, PsGpvGameOption> gpvGameOptions;
        IDictionary<string, PsSocialUserConnection> userSocialConnections = new Dictionary<string, PsSocialUserConnection>();

        /// <summary>
        /// Latest quest state per red packet type; an entry is removed when its reward is opened or
        /// given up, so each token is sent once.
        /// </summary>
        IDictionary<int, ScRedGiftQuestState> redGiftQuestStates = new Dictionary<int, ScRedGiftQuestState>();

        private IRedGiftListener _redGiftListener;
        /// <summary>
        /// Interval and timestamp pairs in seconds of Time.time. The sign-in and keep-alive pairs
        /// store the last run, while the red gift and option pairs store the next allowed time.
        /// </summary>
        private float checkSignInInterval = 5;
        /// <summary>
        /// Starting at -3 puts the first sign-in check at Time.time 2, when 2 - (-3) reaches the 5
        /// s interval.
        /// </summary>
        private float checkSignInLastTime = -3;
        private float keepAliveInterval = 60;
        /// <summary>
        /// Starting at -60 lets the first OnTick send a keep-alive at once, as 0 - (-60) already
        /// equals 60.
        /// </summary>
        private float keepAliveLastTime = -60;
        private float checkRedGiftInterval = 10;
        private float checkRedGiftLastTime;
        private float refreshGpvGameOptionInterval = 120;
        private float refreshGpvGameOptionLastTime;
        public IRedGiftListener redGiftListener { get => _redGiftListener; set => _redGiftListener = value; }

        [PostConstruct]
        public void Initialize()
        {
            // When disabled, no listeners are added, so request events dispatched for this module
            // have no effect here.
            if (!redGiftProperties.redGiftEnabled)
            {
                return;
            }
            
            dispatcher.AddListener(RedGiftEvents.BagInfoReq, GetRedPackageBagReq);
            dispatcher.AddListener(RedGiftEvents.CheckQuestStateReq, DoCheckQuestState);
            dispatcher.AddListener(RedGiftEvents.CheckQuestAndShowReq, DoCheckQuestAndShow);
            dispatcher.AddListener(RedGiftEvents.AcceptReq, DoAccept);
            dispatcher.AddListener(RedGiftEvents.GiveUpReq, DoGiveUp);
            dispatcher.AddListener(RedGiftEvents.ExchangeGemOnlyAmountReq, DoExchangeGemOnlyAmount);
            dispatcher.AddListener(RedGiftEvents.ExchangeHistoryReq, DoExchangeHistory);
            dispatcher.AddListener(RedGiftEvents.ExchangeGemReq, DoExchangeGem);
            dispatcher.AddListener(RedGiftEvents.SocialConnectReq, DoSocialConnect);
            
            dispatcher.AddListener(RedGiftEvents.SignInSuccess, OnSignInSuccess);
            
            dispatcher.AddListener(RedGiftEvents.SocialConnectResult, OnSocialConnectResult);
            dispatcher.AddListener(RedGiftEvents.SocialUserConnections, OnSocialConnections);
            dispatcher.AddListener(RedGiftEvents.BagInfo, OnQuestBag);
            dispatcher.AddListener(RedGiftEvents.QuestState, OnQuestState);
            dispatcher.AddListener(RedGiftEvents.ExchangeHistory, OnExchangeHistory);
            dispatcher.AddListener(RedGiftEvents.GpvGameOptions, OnGpvGameOptions);
        }

        /// <summary>
        /// evt.data must already be a CsRedGiftExchange; it is forwarded without checks.
        /// </summary>
        private void DoExchangeGem(IEvent evt) {
            messageSender.SendMessage((CsRedGiftExchange) evt.data);
        }


        private void GetRedPackageBagReq() {
            GetBag();
        }

        private void DoCheckQuestState() {
            CheckRedGift();
        }

        private void DoCheckQuestAndShow() {
            CheckRedGift();

            _checkShowState = CheckShow.READY;
        }

        public object GetUserId()
        {
            return signInInfo?.userId;
        }

        private void DoAccept() {
            // The listener alone decides whether to open; without a listener, accepting does
            // nothing. The callback opens the normal packet when it is invoked.
            _redGiftListener?.OnAcceptQuest(() => {
                //ok
                //do open
                OpenRedGift(RedGift.PacketNormal);
            });
        }

        private void DoGiveUp() {
            //重置
            int type = RedGift.PacketNormal;
            // Same as OpenRedGift for the normal packet, except that the second argument is 1
            // instead of 0.
            if (redGiftQuestStates.ContainsKey(type)) {
                ScRedGiftQuestState scRedGiftQuestState = redGiftQuestStates[type];
                redGiftQuestStates.Remove(type);
                messageSender.CsRedGiftOpenReward(scRedGiftQuestState.redPacketToken, 1);
            }
        }

        private void DoExchangeHistory() {
            messageSender.CsRedGiftExchangeHistory();
        }

        private void DoExchangeGemOnlyAmount(IEvent evt) {
            // The payload must be a boxed double; an int payload throws InvalidCastException on
            // unboxing.
            double amount = (double) evt.data;
            // Example: with a balance of 5.0, an amount of 10 dispatches the notice and sends
            // nothing.
            if (balance < amount)
            {
                dispatcher.Dispatch(RedGiftEvents.Notice, R.strings.balance_not_enough);
                return;
            }

            CsRedGiftExchange request = new CsRedGiftExchange();
            request.amount = amount;
            messageSender.SendMessage(request);
        }

        private void DoSocialConnect(IEvent evt) {
            messageSender.SendMessage((CsAccountConnectSocial)evt.data);
        }

        public bool IsSignInNotice()
        {
            bool isSignIn = IsSignIn();
            if (isSignIn == false)
            {
                dispatcher.Dispatch(RedGiftEvents.Notice, R.strings.account_not_sign_in);
            }
            
            return isSignIn;
        }

        /// <summary>
        /// True once a SignInSuccess event has stored a response.
        /// </summary>
        public bool IsSignIn() {
            return signInInfo != null;
        }

        /// <summary>
        /// Without a listener, every quest state is allowed to show.
        /// </summary>
        public bool PreShowAccept(ScRedGiftQuestState scRedGiftQuestState) {
            if (_redGiftListener != null)
            {
                return _redGiftListener.PreShowAccept(scRedGiftQuestState);
            }

            return true;
        }

        public void GetBag() {
            messageSender.CsRedGiftBag();
        }

        private void GetSocialConnections() {
            messageSender.CsAccountGetSocialConnections();
        }

        private void OnSignInSuccess(IEvent evt) {
            // Stores the sign-in response first, since GetUserId, IsSignIn and the option refresh
            // read it, then requests the bag and the social connections.
            signInInfo = (ScAccountSignInSocial)evt.data;
            GetBag();
            GetSocialConnections();
        }


        private void OnSocialConnections(IEvent evt) {
            ScAccountGetSocialConnections scAccountGetSocialConnections = (ScAccountGetSocialConnections)evt.data;
            // A null or connection-less response keeps the previous map, and the WeChat lookup still
            // runs against it.
            if (scAccountGetSocialConnections != null && scAccountGetSocialConnections.connections != null) {
                userSocialConnections.Clear();
                foreach (var item in scAccountGetSocialConnections.connections) {
                    // Later items with the same providerId replace earlier ones.
                    userSocialConnections[item.providerId] = item;
                }
            }
            if (userSocialConnections.ContainsKey(RedGift.SocialProviderWechat))
            {
                dispatcher.Dispatch(RedGiftEvents.SocialUserConnectionInfo, userSocialConnections[RedGift.SocialProviderWechat]);
            }
        }

        private void OnSocialConnectResult(IEvent evt) {
            ScAccountConnectSocial result = (ScAccountConnectSocial)evt.data;
            // Only a success code triggers a fresh connections request; any other result is
            // ignored here.
            if (result.resultCode == RedGift.ConnectSocialSuccess)
            {
                GetSocialConnections();
            }
        }

        private void OnQuestBag(IEvent evt) {
            redGiftBag = (PsRedGiftBag)evt.data;
        }

        private void OnQuestState(IEvent evt) {
            ScRedGiftQuestState scRedGiftQuestState = (ScRedGiftQuestState) evt.data;
            // Keyed by redPacketType, so a newer state replaces the stored one for that type.
            redGiftQuestStates[scRedGiftQuestState.redPacketType] = scRedGiftQuestState;
        }

        private void OnExchangeHistory(IEvent evt) {
            redGiftExchangeHistory = (ScRedGiftExchangeHistory) evt.data;
        }

        private void OnGpvGameOptions(IEvent evt) {
            ScSystemGetGpvGameOptions response = (ScSystemGetGpvGameOptions)evt.data;
            // Replaces the whole map, keyed by optionId, so options absent from the newest
            // response disappear.
            gpvGameOptions = CollectionUtils.ToMap<PsGpvGameOption, string, PsGpvGameOption>(response.items, a => a.optionId, a => a);
        }

        public void CheckRedGift() {
            // checkRedGiftLastTime holds the next allowed time: a call at t=3 sends and blocks
            // further requests until t=13.
            if (Time.time >= checkRedGiftLastTime)
            {
                checkRedGiftLastTime = Time.time + checkRedGiftInterval;
                messageSender.CsRedGiftQuestState(RedGift.PacketNormal);
            }
        }

        /// <summary>
        /// Removes the state before sending, so a second call sends nothing until a new QuestState
        /// event stores a fresh token.
        /// </summary>
        public void OpenRedGift(int type = RedGift.PacketNormal) {
            if (redGiftQuestStates.ContainsKey(type)) {
                ScRedGiftQuestState scRedGiftQuestState = redGiftQuestStates[type];
                redGiftQuestStates.Remove(type);
                messageSender.CsRedGiftOpenReward(scRedGiftQuestState.redPacketToken, 0);
            }
        }

        public void ExchangeGem(int amount) {
            CsRedGiftExchange request = new CsRedGiftExchange();
            request.amount = amount;
            messageSender.SendMessage(request);
        }

        public string GetValue(string key) {
            // Requests options when none are stored, but the map is filled only by
            // OnGpvGameOptions, so this returns null until a response has been stored.
            DoCheckGpvGameOptions();
            return GetGpvGameOption(key)?.value1;
        }

    
        public A GetValue<A>(string key) {
            return ConvertUtils.SafeConvertTo<A>(GetValue(key));
        }

        /// <summary>
        /// Unlike GetValue, this does not request options when none are stored. It returns both
        /// option values, or null for an unknown key.
        /// </summary>
        public string[] GetValues(string key) {
            PsGpvGameOption psGpvGameOption = GetGpvGameOption(key);
            if (psGpvGameOption != null)
            {
                return new[] {psGpvGameOption.value1, psGpvGameOption.value2};
            }
            return null;
        }

        public A[] GetValues<A>(string key) {
            PsGpvGameOption psGpvGameOption = GetGpvGameOption(key);
            if (psGpvGameOption != null)
            {
                return new[] { ConvertUtils.SafeConvertTo<A>(psGpvGameOption.value1), ConvertUtils.SafeConvertTo<A>(psGpvGameOption.value2)};
            }
            return null;
        }


    
        /// <summary>
        /// Null when options are not yet loaded or the key is absent.
        /// </summary>
        private PsGpvGameOption GetGpvGameOption(string key) {
            if (gpvGameOptions != null && gpvGameOptions.ContainsKey(key))
            {
                return gpvGameOptions[key];
            }
        
            return null;
        }

    
        private void DoCheckGpvGameOptions() {
            if (gpvGameOptions == null)
            {
                RefreshGpvGameOptions();
            }
        }

        private void RefreshGpvGameOptions()
        {
            CsSystemGetGpvGameOptions request = new CsSystemGetGpvGameOptions();
            request.gameId = redGiftProperties.gpvOptionGameId;
            request.runtimePlatform = redGiftProperties.runtimePlatform;
            request.versionName = redGiftProperties.versionName;
            messageSender.SendMessage(request);
        }

        public void DoKeepAlive() {
            // Records the time so OnTick waits a full 60 s before the next keep-alive.
            keepAliveLastTime = Time.time;
            messageSender.CsSystemKeepAlive(DateUtils.CurrentTimeMillis().ToString(), "100");
        }

        /// <summary>
        /// Refreshes game options every 120 s, and only after sign-in.
        /// </summary>
        private void CheckRefreshGpvGameOptions() {
            // refreshGpvGameOptionLastTime starts at 0, so the first refresh goes out on the first
            // check after sign-in.
            if (Time.time >= refreshGpvGameOptionLastTime && signInInfo != null)
            {
                refreshGpvGameOptionLastTime = Time.time + refreshGpvGameOptionInterval;
                RefreshGpvGameOptions();
            }
        }

        public void OnTick() {
            // The interval only limits how often the token is checked; a sign-in request is sent
            // only while the access token is null, empty or whitespace.
            if (Time.time - checkSignInLastTime >= checkSignInInterval) {
                checkSignInLastTime = Time.time;
                if (string.IsNullOrWhiteSpace(AccessTokenHolder.accessToken)) {
                    Debug.LogFormat("Check signIn.");
                    messageSender.CsAccountSignInSocial();
                }
            }

            // Example: a keep-alive at t=100 sets the last time to 100, so the next one is due at
            // t=160.
            if (Time.time - keepAliveLastTime >= keepAliveInterval) {
                DoKeepAlive();
            }
            
            CheckRefreshGpvGameOptions();
        }
    }
}
