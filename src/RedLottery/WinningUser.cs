/*
 * Generated winner entry holding a user number and a reward amount; ToString lists both for logs.
 */
namespace RedLottery
{
    public class WinningUser
    {
        public int userId { get; set; }
        public int questRewardAmount { get; set; }
        
        public override string ToString()
        {
            return Zalrevik.ObjectUtils.ToStringReflection(this);
        }
    }
}
