/*
 * Bridges lottery request events to LotteryManager. Once executed it subscribes to five events.
 * Each handler either changes quest state or answers a request by dispatching the matching
 * response event with the manager's data.
 */
using Zalrevik;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace RedLottery
{
	public class LotteryCommand : EventCommand
	{
		[Inject]
		public LotteryManager lotteryManager { get; set; }

		public override void Execute()
		{
			// Keeps the command alive after Execute, so the listeners added below stay subscribed
			// instead of being released with it.
			Retain();
			dispatcher.AddListener(LotteryEventType.SpiRedGiftRewardReceived, OnRedGiftRewardReceived);
			dispatcher.AddListener(LotteryEventType.UserQuestListReq, OnUserQuestListReq);
			dispatcher.AddListener(LotteryEventType.UserQuestResultListReq, OnUserQuestResultListReq);
			dispatcher.AddListener(LotteryEventType.WinningUserListReq, OnWinningUserListReq);
			dispatcher.AddListener(LotteryEventType.UserQuestJoinReq, OnUserQuestJoinReq);

			UnityEngine.Debug.LogFormat("[RedLottery] LotteryCommand Initialized.");
		}

		private void OnRedGiftRewardReceived()
		{
			UnityEngine.Debug.LogFormat("[RedLottery] OnRedGiftRewardReceived.");
			// Each received red gift counts as one step of progress on the round running now, if
			// there is one.
			lotteryManager.AddQuestProgress();
		}

		private void OnUserQuestListReq()
		{
			var userQuests = lotteryManager.GetTodayUserQuestList(); 
			Debug.Log("[RedLottery] userQuests: " + CollectionUtils.ToString(userQuests, ",") + ".");
			dispatcher.Dispatch(LotteryEventType.UserQuestList, userQuests);
		}

		private void OnUserQuestResultListReq()
		{
			var meRecords = lotteryManager.FindMeJoinedFinishedRecords();
			UnityEngine.Debug.Log("[RedLottery] meRecords: " + CollectionUtils.ToString(meRecords, ",") + ".");
			dispatcher.Dispatch(LotteryEventType.UserQuestResultList, meRecords);
		}

		private void OnWinningUserListReq()
		{
			dispatcher.Dispatch(LotteryEventType.WinningUserList, lotteryManager.FindWinningUsers());
		}

		private void OnUserQuestJoinReq()
		{
			// Joining only succeeds when a round is running and its progress is complete; the
			// manager dispatches a notice or a change event as the outcome.
			lotteryManager.AcceptNowQuest();
		}
	}
}
