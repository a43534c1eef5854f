namespace RedArena
{
    /// <summary>
    /// 广播事件定义
    /// </summary>
    public enum ArenaEventType
    {
        /// <summary>
        /// 红包竞技场命令初始化
        /// </summary>
        CommandSetup = 0,
        /// <summary>
        /// Values follow in declaration order after CommandSetup = 0, so inserting a member shifts
        /// every later code.
        /// </summary>
        SpiNotice,
        HomeOpenReq,
        HistoryOpenReq,
        DefenseRecordOpenReq,
        /// <summary>
        /// 请求竞技场界面数据
        /// </summary>
        ArenaInfoReq,
        /// <summary>
        /// 更新后的竞技场数据
        /// </summary>
        ArenaInfo,
        /// <summary>
        /// 请求发起挑战
        /// </summary>
        AttackReq,
        /// <summary>
        /// 挑战的结果通知
        /// </summary>
        AttackResult,
        /// <summary>
        /// 请求刷新挑战目标
        /// </summary>
        RefreshTargetReq,
        /// <summary>
        /// 请求增加挑战券
        /// </summary>
        AddTicketReq,
        /// <summary>
        /// 请求心跳检查
        /// </summary>
        CheckHeartBeatReq,
        /// <summary>
        /// 收到对方回复的通知
        /// </summary>
        DefenseRecordNotice,

        /// <summary>
        /// 打开猜拳小游戏
        /// </summary>
        OpenGuessingGame,
        /// <summary>
        /// 猜拳小游戏结束通知
        /// </summary>
        GuessingGameEnd,
        /// <summary>
        /// 在竞技场界面调整红包大小
        /// </summary>
        SetArenaScale,
        /// <summary>
        /// 是否可以点击复仇
        /// </summary>
        SetRevangeActive,
    }

    /// <summary>
    /// 红包竞技场猜拳小游戏状态
    /// </summary>
    public enum GuessingGameState
    {
        /// <summary>
        /// 无比赛
        /// </summary>
        Idle = 0,
        /// <summary>
        /// 小游戏开始比赛
        /// </summary>
        RoundStarted,
        /// <summary>
        /// 玩家完成出拳
        /// </summary>
        OptionSelected
    }

    /// <summary>
    /// 猜拳小游戏的玩家选项类型
    /// </summary>
    public enum GuessingOptionType
    {
        /// <summary>
        /// 剪刀
        /// </summary>
        Scissors = 0,
        /// <summary>
        /// 石头
        /// </summary>
        Stone,
        /// <summary>
        /// 布
        /// </summary>
        Paper
    }
}
