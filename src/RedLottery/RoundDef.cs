using Zalrevik;
using Zalrevik.Data;
using UnityEngine;

namespace RedLottery
{
	/// <summary>
	/// 抽奖活动轮次定义
	/// </summary>
	[Entity,
	 JsonFileBag("Config/metadata-lottery"),
	 KeySpace("lotteryRounds")]
	public class RoundDef
	{
		/// <summary>
		/// Also used as the round number shown and as the last two digits of a quest id.
		/// </summary>
		[Id]
		public int id { get; set; }

		/// <summary>
		/// 任务名称
		/// </summary>
		public string name { get; set; }

		/// <summary>
		/// 时间格子,小时:分钟, HH:mm
		/// </summary>
		public string beginTimePart { get; set; }
		/// <summary>
		/// 时间格子,小时:分钟, HH:mm
		/// </summary>
		public string endTimePart { get; set; }
		/// <summary>
		/// 中奖奖励金额
		/// </summary>
		public float rewardAmount { get; set; }
		/// <summary>
		/// 中奖人数
		/// </summary>
		public int rewardUserNumber { get; set; }
		/// <summary>
		/// 功能参数，参与条件-参数
		/// </summary>
		public int funcParam0 { get; set; }

		public override string ToString()
		{
			return ObjectUtils.ToStringReflection(this);
		}
	}
}
