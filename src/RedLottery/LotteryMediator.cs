/*
 * Connects the lottery panels to context events: it initialises the four views, switches between
 * them, and turns data events into view updates. Open requests show the requested panel, close the
 * rest and then request the data that panel needs. Replies such as quest lists, winners and the
 * user id come back as further events and are routed to home or history. Both the views and this
 * mediator use the context dispatcher.
 */
using System;
using System.Collections.Generic;
using LitJson;
using Zalrevik;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace RedLottery {
	public class LotteryMediator : EventMediator
	{
		[Inject]
		public LotteryView lotteryView { get; set; }

		/// <summary>
		/// Each view's Init runs once here. The list built next is what CloseOtherViews walks, and
		/// calling it with no argument closes all four, so every panel starts hidden until an open
		/// request arrives.
		/// </summary>
		public override void OnRegister() {
			lotteryView.Init();
			lotteryView.welcomeView.Init();
			lotteryView.homeView.Init();
			lotteryView.historyView.Init();
			lotteryView.ruleView.Init();

			lotteryBaseViews.Add (lotteryView.welcomeView);
			lotteryBaseViews.Add (lotteryView.homeView);
			lotteryBaseViews.Add (lotteryView.historyView);
			lotteryBaseViews.Add (lotteryView.ruleView);

			lotteryView.homeView.eventDispatcher.AddListener (LotteryBaseView.ViewOpen, delegate () {
			});

			CloseOtherViews();

			dispatcher.AddListener (LotteryEventType.WelcomeOpenReq, OnWelcomeOpenReq);
			dispatcher.AddListener (LotteryEventType.HomeOpenReq, OnHomeOpenReq);
			dispatcher.AddListener (LotteryEventType.HistoryOpenReq, OnHistoryOpenReq);
			dispatcher.AddListener (LotteryEventType.RuleOpenReq, OnRuleOpenReq);
			dispatcher.AddListener (LotteryEventType.UserQuestList, OnUserQuestList);
			dispatcher.AddListener (LotteryEventType.UserQuestChanged, OnUserQuestChanged);
			dispatcher.AddListener (LotteryEventType.UserQuestResultList, OnUserQuestResultList);
			dispatcher.AddListener (LotteryEventType.WinningUserList, OnWinningUserList);
			dispatcher.AddListener(LotteryEventType.SpiUserId, OnSpiUserId );
		}

		/// <summary>
		/// The event data is converted to an int and shown in hexadecimal, so 255 becomes "ff".
		/// Home and history both show the same id.
		/// </summary>
		private void OnSpiUserId(IEvent evt)
		{
			Debug.LogFormat("[RedLottery] OnSpiUserId.");
			string str = Convert.ToString (
				ConvertUtils.ConvertTo<int>( evt.data), 16);
			lotteryView.homeView.meUserId = str;
			lotteryView.historyView.meUserId = str;
		}

		private void OnUserQuestList (IEvent evt) {
			var data = (IList<UserQuest>) evt.data;
			lotteryView.homeView.userQuests = data;
		}

		private void OnUserQuestChanged (IEvent evt) {
			var data = (UserQuest) evt.data;
			lotteryView.homeView.UpdateUserQuest (data);
		}

		private void OnUserQuestResultList (IEvent evt) {
			var data = (IList<UserQuest>) evt.data;
			lotteryView.historyView.SetHistoryItems (data);
		}

		/// <summary>
		/// Both panels get the same list, and each assignment restarts that panel's notice rotation
		/// from the first winner.
		/// </summary>
		private void OnWinningUserList (IEvent evt) {
			var data = (IList<WinningUser>) evt.data;
			lotteryView.homeView.winningUsers = data;
			lotteryView.historyView.winningUsers = data;
		}

		/// <summary>
		/// After switching to home, this asks for the quest list, the winning users and the user
		/// id. The answers return as UserQuestList, WinningUserList and SpiUserId events.
		/// </summary>
		private void OnHomeOpenReq () {
			Debug.LogFormat ("[RedLottery] OnHomeOpenReq.");
			OpenViewAndCloseOtherView (lotteryView.homeView);
			dispatcher.Dispatch ("SetRightUpCount_State", 0);
			dispatcher.Dispatch (LotteryEventType.UserQuestListReq);
			dispatcher.Dispatch (LotteryEventType.WinningUserListReq);
			dispatcher.Dispatch (LotteryEventType.SpiUserIdRequest);
		}

		private void OpenViewAndCloseOtherView (LotteryBaseView view) {
			view.Open ();
			CloseOtherViews (view);
		}

		/// <summary>
		/// curr is skipped by reference, and null entries are ignored. With curr null, every
		/// registered view is closed.
		/// </summary>
		private void CloseOtherViews(Component curr = null)
		{
			foreach (LotteryBaseView view in this.lotteryBaseViews) {
				if (view != curr && view != null) {
					view.Close ();
				}
			}
		}

		private List<LotteryBaseView> lotteryBaseViews = new List<LotteryBaseView>();
		private void OnWelcomeOpenReq () {
			Debug.LogFormat ("[RedLottery] OnWelcomeOpenReq.");
			OpenViewAndCloseOtherView (lotteryView.welcomeView);
			dispatcher.Dispatch ("SetRightUpCount_State", 0);
		}

		/// <summary>
		/// History needs both the winners for its notice and the user's quest results for its list.
		/// </summary>
		private void OnHistoryOpenReq () {
			Debug.LogFormat ("[RedLottery] OnHistoryOpenReq.");
			OpenViewAndCloseOtherView (lotteryView.historyView);
			dispatcher.Dispatch (LotteryEventType.WinningUserListReq);
			dispatcher.Dispatch (LotteryEventType.UserQuestResultListReq);
			dispatcher.Dispatch ("SetRightUpCount_State", 0);
		}

		private void OnRuleOpenReq () {
			Debug.LogFormat ("[RedLottery] RuleOpenReq.");
			OpenViewAndCloseOtherView (lotteryView.ruleView);
			dispatcher.Dispatch ("SetRightUpCount_State", 0);
		}
	}
}
