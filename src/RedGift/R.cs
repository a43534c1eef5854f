/*
 * Keeps the notice texts as compile-time constants under R.strings, so callers refer to each
 * message by name instead of writing out its text.
 */
namespace RedGift {
    /// <summary>
    /// Texts of the notices that the reward feature shows.
    /// </summary>
    public static class R {
        /// <summary>
        /// Const values are copied into each calling assembly at compile time, so changing one
        /// means rebuilding those callers.
        /// </summary>
        public static class strings {
            public const string account_not_sign_in = "账号未登录";
            public const string balance_not_enough = "余额不足";
            public const string exchange_account_error = "请输入正确的账号";
            public const string exchange_real_name_error = "请输入真实姓名";
            public const string exchange_phone_error = "请输入正确的手机号";
            public const string exchange_success = "提现申请成功";
            public const string hb_connect_success = "绑定成功";
            public const string hb_withdraw_not_connect = "请先绑定微信";
        }
    }
}
