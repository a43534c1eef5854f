/*
 * Holds one player's state for one round on one day. Column-marked properties hold the id, round
 * id, date, join flag and progress. Reward, target and round number come from the attached
 * RoundDef, and quest and user states are computed from the clock on each read. Equality and
 * hashing use only the id, so two instances for the same day and round compare equal.
 */
using System;
using Zalrevik;
using Zalrevik.Data;

namespace RedLottery
{
	/// <summary>
	/// 每轮的用户任务/抽奖情况
	/// </summary>
	[Entity, KeySpace("RedLottery.UserQuests")]
	public class UserQuest
	{
		[Id]
		public long id { get; set; }

		[Column]
		public int questRoundId { get; set; }

		/// <summary>
		/// 日期，只保留年月日
		/// </summary>
		[Column]
		public DateTime questDate { get; set; }

		/// <summary>
		/// 每轮任务的起始时间
		/// </summary>
		public DateTime questBeginTime { get; set; }

		/// <summary>
		/// 每轮任务的结束时间
		/// </summary>
		public DateTime questEndTime { get; set; }

		/// <summary>
		/// 轮次任务状态
		/// </summary>
		public QuestState questState
		{
			get { return GetQuestState(); }
		}

		/// <summary>
		/// 用户任务状态
		/// </summary>
		public UserQuestState userState
		{
			get { return GetUserQuestState(); }
		}

		/// <summary>
		/// 任务中奖金
		/// </summary>
		public int questRewardAmount
		{
			// Reward, round number, winner count and target all read roundDef, which must be set
			// first or these getters throw.
			get { return (int) roundDef.rewardAmount; }
		}

		/// <summary>
		/// 轮次
		/// </summary>
		public int questRoundNumber
		{
			get { return roundDef.id; }
		}

		/// <summary>
		/// 任务总中奖人数
		/// </summary>
		public int questRewardUserNumber
		{
			get { return roundDef.rewardUserNumber; }
		}

		/// <summary>
		/// 任务总进度
		/// </summary>
		public int questTotalProgress
		{
			get { return roundDef.funcParam0; }
		}

		/// <summary>
		/// 是否参与 1:参与 0:未参与
		/// </summary>
		[Column]
		public int joinState { get; set; }

		/// <summary>
		/// 当前任务进度
		/// </summary>
		[Column]
		public int progress { get; set; }

		/// <summary>
		/// 当前任务剩余进度
		/// </summary>
		public int progressRemaining
		{
			// Clamped at zero: a target of 3 with progress 5 gives 0, not -2.
			get { return Math.Max(questTotalProgress - progress, 0); }
		}

		/// <summary>
		/// 关联的关联的活动定义
		/// </summary>
		public RoundDef roundDef
		{
			get { return _roundDef; }
			set
			{
				_roundDef = value;
				// Keeps questRoundId in step with the definition; a null definition sets it to 0.
				questRoundId = _roundDef?.id ?? 0;
			}
		}

		/// <summary>
		/// 是否参与抽奖
		/// </summary>
		public bool IsJoined
		{
			get { return joinState == 1; }
		}

		/// <summary>
		/// 任务是否完成
		/// </summary>
		public bool IsProgressFinished
		{
			// A target of 0 makes every quest count as finished from the start.
			get { return progressRemaining <= 0; }
		}
		
		/// <summary>
		/// 当前时间是否在进行时间内
		/// </summary>
		public bool IsInRunningTimeNow
		{
			get { return IsInRunningTime(DateTime.Now); }
		}

		/// <summary>
		/// 指定时间是否在进行时间内
		/// </summary>
		/// <param name="time"></param>
		/// <returns></returns>
		public bool IsInRunningTime(DateTime time)
		{
			// Half-open window: true at the begin time and false at the end time, matching
			// GetQuestState.
			return time >= questBeginTime && time < questEndTime;
		}

		private QuestState GetQuestState()
		{
			DateTime now = DateTime.Now;
			QuestState result = QuestState.NotStarted;
			// At the exact end time the round is Finished; at the exact begin time it is Running.
			if (questBeginTime > now)
			{
				result = QuestState.NotStarted;
			}
			else if (questEndTime <= now)
			{
				result = QuestState.Finished;
			}
			else
			{
				result = QuestState.Running;
			}

			return result;
		}

		private UserQuestState GetUserQuestState()
		{
			UserQuestState result = UserQuestState.NotStarted;
			if (questState == QuestState.NotStarted)
			{
				result = UserQuestState.NotStarted;
			}
			else if (questState == QuestState.Running)
			{
				// Joining takes precedence over progress: a joined running quest is RunningJoined
				// whatever its progress.
				if (IsJoined)
				{
					result = UserQuestState.RunningJoined;
				}
				else if (IsProgressFinished)
				{
					result = UserQuestState.RunningCanJoin;
				}
				else
				{
					result = UserQuestState.RunningCannotJoin;
				}
			}
			else if (questState == QuestState.Finished)
			{
				// After the end only the join flag matters; progress is ignored.
				if (IsJoined)
				{
					result = UserQuestState.FinishedJoinedNotReward;
				}
				else
				{
					result = UserQuestState.FinishedNotJoined;
				}
			}

			return result;
		}
		
		

		private RoundDef _roundDef;

		public static long GenerateId(DateTime date, int roundId)
		{
			// Example: round 7 appends 07 to the date's yyyyMMdd digits, giving a ten-digit id
			// that sorts by date, then round.
			return long.Parse(date.ToString("yyyyMMdd") + roundId.ToString().PadLeft(2, '0'));
		}


		public override string ToString()
		{
			return ObjectUtils.ToStringReflection(this);
		}

		protected bool Equals(UserQuest other)
		{
			return id == other.id;
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != this.GetType()) return false;
			return Equals((UserQuest) obj);
		}

		public override int GetHashCode()
		{
			return id.GetHashCode();
		}

		public static bool operator ==(UserQuest left, UserQuest right)
		{
			// The static object.Equals handles null on either side before calling the override, so
			// comparing with null does not throw.
			return Equals(left, right);
		}

		public static bool operator !=(UserQuest left, UserQuest right)
		{
			return !Equals(left, right);
		}
	}
}
