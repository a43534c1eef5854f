using Zalrevik.Data;

namespace RedLottery
{
	/// <summary>
	/// 用户抽奖结果
	/// </summary>
	[PlayerPrefsRepositoryBean]
	public class UserQuestResultRepository : KeyValueRepository<UserQuest, long>
	{
	}
}
