using Zalrevik;

namespace RedLottery
{
	[ConfigurationProperties]
	public class LotteryProperties
	{
		/// <summary>
		/// 存储本地用户ID的PlayerPrefs的key
		/// </summary>
        public string userIdPrefsKey = "RedLottery.userId";
    
		/// <summary>
		/// 是否启用
		/// </summary>
		[Value("red-lottery.enabled")]
		public bool enabled;
    
		/// <summary>
		/// 最近中奖人
		/// </summary>
		public int meRecordCount = 6;

		// 点了确认后, 放弃领取按钮的可点击的时间间隔(秒)
		public static float GiveUpButtonShowDelayTime { get; set; } = 2f;
	}
}
