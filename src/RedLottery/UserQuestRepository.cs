/*
 * Working repository of UserQuest records, keyed by their long id.
 */
using Zalrevik.Data;

namespace RedLottery
{
	[InMemRepositoryBean]
	public class UserQuestRepository : KeyValueRepository<UserQuest, long>
	{
	}
}
