/*
 * Lottery event identifiers: setup, user-id and reward exchanges, notices, page open requests, and
 * quest join, list, result and winner queries with their replies.
 */
namespace RedLottery {
public enum LotteryEventType {
    CommandSetup,

    SpiUserIdRequest,
    SpiUserId,
    SpiRedGiftRewardReceived,

    SpiNotice,

    WelcomeOpenReq,
    HomeOpenReq,
    HistoryOpenReq,
    RuleOpenReq,

    UserQuestChanged,
    UserQuestJoinReq,
    UserQuestListReq,
    UserQuestList,
    UserQuestResultListReq,
    UserQuestResultList,
    WinningUserListReq,
    WinningUserList,
}
}
