/*
 * Key-value repository of RoundDef records keyed by their int id.
 */
using Zalrevik.Data;

namespace RedLottery
{
	[ResourcesRepositoryBean]
	public class RoundDefRepository : KeyValueRepository<RoundDef, int>
	{
	}
}
