/*
 * Holds the opcode strings that NetworkConfiguration registers, each paired with a Cs and an Sc
 * message type. The mapping keys on each string value, not on the field name, and rejects a value
 * already registered, so values must stay unique.
 */
namespace RedGift {
    public class MessageTypeEnum
    {

        /// <summary>
        /// external account
        /// </summary>
        public static readonly string account_signInSocial = "account_sign_in_social";

        public static readonly string account_connectSocial = "account_connectSocial";
    
        public static readonly string account_getSocialConnections = "account_getSocialConnections";

        /// <summary>
        /// system related command
        /// </summary>

        public static readonly string system_keepAlive = "system_keep_alive";
        public static readonly string system_error = "system_error";
        public static readonly string system_clientReport = "system_client_report";
    
        public static readonly string system_getGameOptionValue = "system_getGameOptionValue";
        public static readonly string system_getGpvGameOptions = "system_getGpvGameOptions";
    
        /// <summary>
        /// These five values follow a different naming pattern from those above; the rest of the
        /// code refers to them only by field name.
        /// </summary>
        public static readonly string redQuest_getQuestBag = "redHong_m103001";
        public static readonly string redQuest_getQuestState = "redHong_m103002";
        public static readonly string redQuest_claimQuestReward = "redHong_m103003";
        public static readonly string redQuest_exchangeGem = "redHong_m103004";
        public static readonly string redQuest_getExchangeOrders = "redHong_m103005";
    }
}
