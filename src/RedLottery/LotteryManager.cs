/*
 * Keeps each day's lottery rounds and the player's progress in them. Round definitions become
 * per-day UserQuest records whose ids combine the date and the round id. Saved records are
 * reloaded from the result repository and the rest are created fresh, and the whole day's set is
 * rewritten into the working repository each time it is read. Progress and join changes go through
 * FindNowRunningQuest, are saved to the result repository and announced with UserQuestChanged. The
 * winner list is generated from a date seed, not from stored results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Zalrevik;
using Zalrevik.Data;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace RedLottery
{
	public class LotteryManager
	{
		/// <summary>
		/// 中奖人数
		/// </summary>
		private int _totalWinningUsers = 10;

		private readonly string _tag = MethodBase.GetCurrentMethod().DeclaringType.Name;
		[Inject(ContextKeys.CONTEXT_DISPATCHER)]
		public IEventDispatcher contextDispatcher { private get; set; }

		[Inject]
		public UserQuestRepository userQuestRepository { private get; set; }

		[Inject]
		public UserQuestResultRepository userQuestResultRepository { private get; set; }

		[Inject]
		public RoundDefRepository roundDefRepository { private get; set; }

		[Inject]
		public NpcDefRepository npcDefRepository { private get; set; }

		[Inject]
		public LotteryProperties lotteryProperties { private get; set; }


		[PostConstruct]
		public void Initialize()
		{
			_DebugPrintDefs();
			// Trimming runs when the singleton is constructed, before any quests are read.
			_ClearUserResult();
		}

		/// <summary>
		/// 用户获取红包时增加当前任务进度
		/// </summary>
		public void AddQuestProgress()
		{
			var nowRunningQuest = FindNowRunningQuest();
			if (nowRunningQuest != null)
			{
				// Saving into the result repository is what gives a freshly created round its
				// stored record on the first gift.
				nowRunningQuest.progress++;
				userQuestResultRepository.Save(nowRunningQuest);
				contextDispatcher.Dispatch(LotteryEventType.UserQuestChanged, nowRunningQuest);
			}
		}

		public void AcceptNowQuest()
		{
			var nowRunningQuest = FindNowRunningQuest();
			if (nowRunningQuest == null)
			{
				return;
			}

			if (!nowRunningQuest.IsProgressFinished)
			{
				var noticeText = "您未达到参与条件";
				contextDispatcher.Dispatch(LotteryEventType.SpiNotice, noticeText);
				UnityEngine.Debug.Log("[" + _tag + "] AcceptNowQuest " + noticeText);
				return;
			}

			// 1 is the value IsJoined checks for.
			nowRunningQuest.joinState = 1;
			userQuestResultRepository.Save(nowRunningQuest);
			contextDispatcher.Dispatch(LotteryEventType.UserQuestChanged, nowRunningQuest);
		}

		/// <summary>
		/// 今天的轮次信息
		/// </summary>
		/// <returns></returns>
		public IList<UserQuest> GetTodayUserQuestList()
		{
			return _GetTodayUserQuestList();
		}

		/// <summary>
		/// 已参与且已结束的历史记录
		/// </summary>
		/// <returns></returns>
		public IEnumerable<UserQuest> FindMeJoinedFinishedRecords()
		{
			var collection = userQuestResultRepository.FindAll(
				it => it.IsJoined && it.questState == QuestState.Finished,
				Sort.By(Direction.DESC, "id"));

			var result = new List<UserQuest>();

			foreach (var q in collection)
			{
				// Reattaches the definition from questRoundId, which the reward and progress
				// properties need.
				_PatchRoundDef(q);
				result.Add(q);
				// The check follows the add, so at most meRecordCount records are returned, and
				// still one when it is zero or less.
				if (result.Count >= lotteryProperties.meRecordCount)
				{
					break;
				}
			}

			return result;
		}

		private IEnumerable<UserQuest> _GenerateUserQuestByDefs()
		{
			var roundDefs = roundDefRepository.FindAll();
			var result = new List<UserQuest>();
			foreach (var r in roundDefs)
			{
				var record = new UserQuest();
				var beginTime = DateTime.ParseExact(r.beginTimePart, "HH:mm", null);
				var endTime = DateTime.ParseExact(r.endTimePart, "HH:mm", null);
				record.roundDef = r;
				record.questBeginTime = beginTime;
				record.questEndTime = endTime;
				result.Add(record);
			}

			return result;
		}

		/// <summary>
		/// 获得中奖名单
		/// </summary>
		/// <returns></returns>
		public IList<WinningUser> FindWinningUsers()
		{
			return _GenerateWinningUsers();
		}

		private IList<WinningUser> _GenerateWinningUsers()
		{
			// Seeding with the day as an eight-digit yyyyMMdd number gives the same list for every
			// call on the same day.
			var random = new System.Random(int.Parse(DateTime.Now.ToString("yyyyMMdd")));
			var randomPhoneBase = 5010055;
			// Draws fall in the half-open range from 5010055 up to 5510055.
			var randomPhoneEnd = randomPhoneBase + 500000;
			var roundDefs = roundDefRepository.FindAll().ToList();
			var phones = new List<int>();
			var result = new List<WinningUser>();
			for (int i = 0; i < _totalWinningUsers; i++)
			{
				var phone = random.Next(randomPhoneBase, randomPhoneEnd);
				// Each drawn user takes the reward of a randomly picked round, cut to an int.
				var def = roundDefs[random.Next(roundDefs.Count)];
				// A repeated number still uses up its draw but adds no user.
				if (!phones.Contains(phone))
				{
					phones.Add(phone);
					var user = new WinningUser();
					user.userId = phone;
					user.questRewardAmount = (int) def.rewardAmount;
					result.Add(user);
				}
			}

			return result;
		}

		/// <summary>
		/// 查找出正在进行的排队
		/// </summary>
		private UserQuest FindNowRunningQuest()
		{
			// Called for its side effect: it refreshes the working repository with today's rounds
			// before the search.
			_GetTodayUserQuestList();
			// Looks for a round whose half-open begin-to-end window contains the current time.
			var runningQuest = userQuestRepository.FindOne(it => it.IsInRunningTimeNow);
			UnityEngine.Debug.Log(string.Format("[{0}] FindNowRunningQuest {1}", _tag, runningQuest));
			return runningQuest;
		}

		/// <summary>
		/// 清理一些用户结果
		/// </summary>
		private void _ClearUserResult()
		{
			// Only records never joined and with no progress are removed, so the count may stay
			// above 32 afterwards.
			if (userQuestResultRepository.Count() > 32) // 最大保留32条结果
			{
				ISet<UserQuest> willDeleteRecords = new HashSet<UserQuest>();

				CollectionUtils.AddAll(willDeleteRecords,
					userQuestResultRepository.FindAll(it => !it.IsJoined && it.progress == 0));

				userQuestResultRepository.DeleteAll(willDeleteRecords);
			}

			var results = userQuestResultRepository.FindAll();
			UnityEngine.Debug.Log("[" + _tag + "] UserQuestResults:\n " + CollectionUtils.ToString(results, "\n"));
		}

		/// <summary>
		/// 获取今天的所有轮次
		/// </summary>
		/// <returns></returns>
		private IList<UserQuest> _GetTodayUserQuestList()
		{
			var today = DateTime.Today;
			var roundDefs = roundDefRepository.FindAll();
			IList<UserQuest> result = new List<UserQuest>();
			foreach (var r in roundDefs)
			{
				// Example: round 3 gives today's yyyyMMdd digits followed by 03.
				var id = UserQuest.GenerateId(today, r.id);
				var userQuest = userQuestResultRepository.FindById(id);
				UserQuest res;
				if (userQuest != null)
				{
					res = userQuest;
				}
				else
				{
					res = new UserQuest();
					res.id = id;
					res.questDate = today;
					// Fresh rounds get today's date plus the definition's HH:mm parts as their
					// window.
					res.questBeginTime = DateUtils.AddTimePart(today, r.beginTimePart, "HH:mm");
					res.questEndTime = DateUtils.AddTimePart(today, r.endTimePart, "HH:mm");
				}

				// Set on loaded and fresh records alike, which also refreshes questRoundId.
				res.roundDef = r;
				result.Add(res);
			}

			// The working repository is emptied first, so after each call it holds just today's
			// rounds.
			userQuestRepository.DeleteAll();
			userQuestRepository.SaveAll(result);
			return userQuestRepository.FindAll(Sort.By(Direction.ASC, "id")).ToList();
		}

		private void _PatchRoundDef(UserQuest q)
		{
			if (q == null)
			{
				return;
			}

			q.roundDef = roundDefRepository.FindById(q.questRoundId);
		}

		/// <summary>
		/// 输出活动定义
		/// </summary>
		private void _DebugPrintDefs()
		{
			// Definitions are logged only in debug builds.
			if (!Debug.isDebugBuild)
			{
				return;
			}

			var buf = new StringBuilder();
			buf.Append("[Lottery] Defs \n");
			buf.Append("#################  RoundDefs ################# \n");
			buf.Append(CollectionUtils.ToString(roundDefRepository.FindAll(), "\n"));
			buf.Append("\n\n");

			buf.Append("#################  NpcDefs ################# \n");
			buf.Append(CollectionUtils.ToString(npcDefRepository.FindAll(), "\n"));
			buf.Append("\n\n");

			UnityEngine.Debug.Log(buf);
		}
	}
}
