/*
 * Key-value repository of NpcDef records keyed by their int id.
 */
using Zalrevik.Data;

namespace RedLottery
{
	[ResourcesRepositoryBean]
	public class NpcDefRepository : KeyValueRepository<NpcDef, int>
	{
	}
}
