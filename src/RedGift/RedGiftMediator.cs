/*
 * Mediator between the RedGift views and the context event bus. On register it initialises each
 * sub-view and links view show/close events to hiding or restoring the native ad. It also
 * subscribes to request events and server-result events. Results such as bag info, quest state,
 * rewards and exchange outcomes are written into the views. A list of mutually exclusive views
 * ensures that opening one through SingletonViewShow deactivates the others. A one-second
 * repeating tick drives the manager.
 */
using System;
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace RedGift
{
    public class RedGiftMediator : EventMediator
    {
        private RedGiftView _viewGroup;
        private RedGiftProperties _redGiftProperties;
        private RedGiftManager _redGiftManager;
        /// <summary>
        /// Views of which at most one stays active after SingletonViewShow. ExchangeHistoryView and
        /// WechatView are not listed, so they can stay open on top of a listed view.
        /// </summary>
        private List<Component> _singletonViews = new List<Component>();
        
        /// <summary>
        /// StrangeIoC fills these injected properties before OnRegister runs, which is where they
        /// are first used.
        /// </summary>
        [Inject]
        public RedGiftView viewGroup
        {
            get { return _viewGroup; }
            set { _viewGroup = value; }
        }
        [Inject]
        public RedGiftProperties redGiftProperties
        {
            get { return _redGiftProperties; }
            set { _redGiftProperties = value; }
        }

        [Inject] public RedGiftManager redGiftManager 
        {
            get { return _redGiftManager; }
            set { _redGiftManager = value; }
        }

        /// <summary>
        /// Sub-views are initialised before any listeners are added, and the listed views are all
        /// deactivated before context events are subscribed. This way the panel starts with nothing
        /// open.
        /// </summary>
        public override void OnRegister()
        {
            viewGroup.Init();
            viewGroup.AcceptView.Init();
            viewGroup.RewardedView.Init();
            viewGroup.ExchangeGemView.Init();
            viewGroup.ExchangeHistoryView.Init();
            viewGroup.ExchangeIcon.Init();
            viewGroup.WaitingIcon.Init();
            viewGroup.ExchangeInputView.Init();
            viewGroup.ExchangeSuccView.Init();
            viewGroup.WechatView.Init();
            viewGroup.AcceptView.eventDispatcher.AddListener(RedGiftEvents.ViewShow, HideNativeAd); //互斥的界面
            viewGroup.ExchangeHistoryView.eventDispatcher.AddListener(RedGiftEvents.ViewShow, OnViewExHistoryShow);
            viewGroup.ExchangeHistoryView.eventDispatcher.AddListener(RedGiftEvents.ViewClosing, OnViewExHistoryClose);
            viewGroup.ExchangeInputView.eventDispatcher.AddListener(RedGiftEvents.ViewShow, OnViewExInputShow);
            viewGroup.ExchangeInputView.eventDispatcher.AddListener(RedGiftEvents.ViewClosing, OnViewExInputClose);
            viewGroup.RewardedView.eventDispatcher.AddListener(RedGiftEvents.ViewClosing, OnViewRewardedClose);
            viewGroup.ExchangeGemView.eventDispatcher.AddListener(RedGiftEvents.ViewClosing, OnViewExGemClose);
            
            _singletonViews.Add(viewGroup.AcceptView);
            _singletonViews.Add(viewGroup.RewardedView);
            _singletonViews.Add(viewGroup.ExchangeGemView);
            _singletonViews.Add(viewGroup.ExchangeInputView);
            _singletonViews.Add(viewGroup.ExchangeSuccView);
            _singletonViews.Add(viewGroup.WaitingIcon);
            _singletonViews.Add(viewGroup.ExchangeIcon);
            // Called with no argument, no view is excluded, so every non-null listed view is
            // deactivated.
            SingletonViewClose();
            
            dispatcher.AddListener(RedGiftEvents.ExchangeGemOpenReq, OnExchangeGemOpenReq);
            dispatcher.AddListener(RedGiftEvents.ExchangeRuleLinkOpenReq, OnExchangeRuleLinkOpenReq);
            dispatcher.AddListener(RedGiftEvents.AcceptOpenReq, OnAcceptOpenReq);
            dispatcher.AddListener(RedGiftEvents.ExchangeInputOpenReq, OnExchangeInputOpenReq);
            dispatcher.AddListener(RedGiftEvents.ExchangeOpenHistoryReq, OnExchangeOpenHistoryReq);
            dispatcher.AddListener(RedGiftEvents.Notice, OnNotice);
            dispatcher.AddListener(RedGiftEvents.BagInfo, OnBagInfo);
            dispatcher.AddListener(RedGiftEvents.QuestState, OnQuestState);
            dispatcher.AddListener(RedGiftEvents.QuestRewarded, OnQuestRewarded);
            dispatcher.AddListener(RedGiftEvents.SocialUserConnectionInfo, OnSocialUserConnectionInfo);
            dispatcher.AddListener(RedGiftEvents.ExchangeResult, OnExchangeResult);
            dispatcher.AddListener(RedGiftEvents.ExchangeHistory, OnExchangeHistory);
            
        }
        
        /// <summary>
        /// History and input views are shown over the gem view, so the ad is hidden while they are
        /// open and restored through ExchangeGemView when they close.
        /// </summary>
        private void OnViewExHistoryShow()
        {
            HideNativeAd();
        }

        private void OnViewExHistoryClose()
        {
            viewGroup.ExchangeGemView.ShowNativeAd();
        }

        private void OnViewExInputShow()
        {
            HideNativeAd();
        }

        private void OnViewExInputClose()
        {
            viewGroup.ExchangeGemView.ShowNativeAd();
        }

        /// <summary>
        /// Hides the ad, then re-dispatches ViewClosing on the context bus with the view type, so
        /// listeners outside the view hierarchy learn which panel closed.
        /// </summary>
        private void OnViewRewardedClose()
        {
            HideNativeAd();
            dispatcher.Dispatch(RedGiftEvents.ViewClosing, RedGiftViewType.Rewarded);
        }
        
        private void OnViewExGemClose()
        {
            HideNativeAd();
            dispatcher.Dispatch(RedGiftEvents.ViewClosing, RedGiftViewType.ExchangeGem);
        }
        
        private void OnExchangeRuleLinkOpenReq()
        {
            Application.OpenURL(redGiftProperties.ruleFileUrl);
        }

        private void OnNotice(IEvent evt)
        {
            string notice = (string)evt.data;
            Debug.Log("[RedGift] Notice: " + notice);
        }

        private void OnAcceptOpenReq()
        {
            SingletonViewShow(viewGroup.AcceptView);
        }

        /// <summary>
        /// If the manager's IsSignInNotice returns false, nothing opens. Otherwise the gem view is
        /// shown and bag info is requested; OnBagInfo fills in balance and options when the reply
        /// arrives.
        /// </summary>
        private void OnExchangeGemOpenReq()
        {
            if (!redGiftManager.IsSignInNotice())
                return;
            SingletonViewShow(viewGroup.ExchangeGemView);
            dispatcher.Dispatch(RedGiftEvents.BagInfoReq);
        }

        /// <summary>
        /// The event data must be a boxed double, or the cast throws. Example: with balance 5.0 and
        /// amount 10.0, a balance_not_enough notice is sent and the input view stays hidden. A
        /// balance equal to the amount passes.
        /// </summary>
        private void OnExchangeInputOpenReq(IEvent evt)
        { 
            var amount = (double)evt.data;
            if (redGiftManager.balance < amount)
            {
                dispatcher.Dispatch(RedGiftEvents.Notice, R.strings.balance_not_enough);
                return;
            }
            viewGroup.ExchangeInputView.Show();
            viewGroup.ExchangeInputView.SetAmount(amount);
            HideNativeAd();
        }

        private void HideNativeAd()
        {
            dispatcher.Dispatch(RedGiftEvents.NativeAdHideReq);
        }

        /// <summary>
        /// The request goes out before the view opens; OnExchangeHistory fills in the orders later.
        /// </summary>
        private void OnExchangeOpenHistoryReq()
        {
            dispatcher.Dispatch(RedGiftEvents.ExchangeHistoryReq);
            viewGroup.ExchangeHistoryView.Show();
        }
        
        /// <summary>
        /// Every reward reply stops the waiting animation. When giveUpFlag is 1, the rewarded view
        /// is not shown.
        /// </summary>
        private void OnQuestRewarded(IEvent evt)
        {
            var info = (ScRedGiftOpenReward)evt.data;
            viewGroup.WaitingIcon.SetAnimationPlay(false);
            if (info.giveUpFlag != 1)
            {
                SingletonViewShow(viewGroup.RewardedView);
                viewGroup.RewardedView.SetBalanceAmount(info.wallet.balance);
                viewGroup.RewardedView.SetRewardAmount(info.redPacketAmount);
            }
        }

        private void OnSocialUserConnectionInfo(IEvent evt)
        {
            var socialUserConnectionInfo = (PsSocialUserConnection)evt.data;
            // Only the WeChat connection updates the WechatView, matching the id sent by its connect
            // button.
            if (RedGift.SocialProviderWechat.Equals(socialUserConnectionInfo.providerId))
            {
                viewGroup.WechatView.SetNickname(socialUserConnectionInfo.displayName);
                viewGroup.WechatView.SetImageUrl(socialUserConnectionInfo.imageUrl);
            }
        }

        /// <summary>
        /// For the HbType100wx type, only a success notice is sent. For any other type, the input
        /// view is swapped for the success view, showing the order id and the account.
        /// </summary>
        private void OnExchangeResult(IEvent evt)
        {
            var exchangeResult = (ScRedGiftExchange)evt.data;
            if (redGiftProperties.hbType == RedGift.HbType100wx)
            {
                dispatcher.Dispatch(RedGiftEvents.Notice, R.strings.exchange_success);
                return;
            }
            viewGroup.ExchangeInputView.Hide();
            viewGroup.ExchangeSuccView.Show();
            viewGroup.ExchangeSuccView.SetOrderNum(exchangeResult.withdrawalOrder.id);
            viewGroup.ExchangeSuccView.SetAccount(exchangeResult.withdrawalOrder.alipayAccount);
        }

        private void OnExchangeHistory(IEvent evt)
        {
            var exchangeHistory = (ScRedGiftExchangeHistory)evt.data;
            // Null-conditional access passes null to SetOrders when the reply or its order list is
            // null.
            viewGroup.ExchangeHistoryView.SetOrders(exchangeHistory?.orders?.ToArray());
        }

        /// <summary>
        /// The gem view and the exchange icon both receive the same balance, and the icon is shown
        /// on every bag reply.
        /// </summary>
        private void OnBagInfo(IEvent evt)
        {
            var bagInfo = (PsRedGiftBag)evt.data;

            viewGroup.ExchangeGemView.SetBalance(bagInfo.balance);
            viewGroup.ExchangeGemView.SetGemOptions(bagInfo.withdrawalOpts.ToArray());

            viewGroup.ExchangeIcon.Show();
            viewGroup.ExchangeIcon.SetBalance(bagInfo.balance);
        }

        /// <summary>
        /// When clientShow is set, quest states are ignored entirely, and the manager can veto the
        /// prompt through PreShowAccept. The animation plays only when stateCode equals
        /// QuestStateTrue. In any other state it is stopped, but the icon and accept view are not
        /// hidden.
        /// </summary>
        private void OnQuestState(IEvent evt)
        {
            if (redGiftProperties.clientShow)
                return;
            var info = (ScRedGiftQuestState)evt.data;
            if (!redGiftManager.PreShowAccept(info))
                return;
            var isWaiting = info.stateCode == RedGift.QuestStateTrue;
            viewGroup.WaitingIcon.SetAnimationPlay(isWaiting);
            if (isWaiting)
            {
                viewGroup.WaitingIcon.Show();
                viewGroup.AcceptView.Show();
            }
        }
        
        /// <summary>
        /// Shows the target first, then deactivates the rest while excluding it. Example: with
        /// AcceptView active, opening ExchangeGemView leaves only the gem view active.
        /// </summary>
        private void SingletonViewShow(RedGiftBaseView showView)
        {
            showView.Show();
            SingletonViewClose(showView);
        }

        private void SingletonViewClose(Component showView = null)
        {
            foreach (var view in _singletonViews)
            {
                // The null check uses Unity's overloaded comparison, so destroyed or unassigned
                // entries are skipped.
                if (view != showView && view != null)
                {
                    view.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Unity calls Start after OnRegister has wired things up; OnTick first fires after one
        /// second and then repeats every second.
        /// </summary>
        private void Start()
        {
            InvokeRepeating(nameof(OnTick), 1, 1);
        }

        private void OnTick()
        {
            if (redGiftManager != null)
                redGiftManager.OnTick();
        }
    }
}
