/*
 * Player nickname definition read from the lottery config; ToString lists its properties by
 * reflection for debug logs.
 */
using Zalrevik;
using Zalrevik.Data;
using UnityEngine;

namespace RedLottery
{
	/// <summary>
	/// 假的玩家昵称定义
	/// </summary>
	[Entity,
	 JsonFileBag("Config/metadata-lottery"),
	 KeySpace("lotteryNpcs")]
	public class NpcDef
	{
		[Id]
		public int id { get; set; }

		public string name { get; set; }

		public override string ToString()
		{
			return ObjectUtils.ToStringReflection(this);
		}
	}
}
