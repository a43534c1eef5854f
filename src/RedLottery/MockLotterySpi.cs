/*
 * Supplies a local user id: the value stored in PlayerPrefs, or on first use a random id of "T"
 * plus five digits that is saved for later calls.
 */
using UnityEngine;

namespace RedLottery
{
	public class MockLotterySpi : ILotterySpi
	{
		[Inject]
		public LotteryProperties lotteryProperties { private get; set; }

		public object GetUserId()
		{
			var userId = PlayerPrefs.GetString(lotteryProperties.userIdPrefsKey);
			if (string.IsNullOrWhiteSpace(userId))
			{
				userId = "T" + UnityEngine.Random.Range(10000, 99999);
				PlayerPrefs.SetString(lotteryProperties.userIdPrefsKey, userId);
			}
			return userId;
		}
	}
}
