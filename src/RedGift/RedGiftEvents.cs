/*
 * Red-gift event identifiers grouped by area: view lifecycle, setup, notice, sign-in, social
 * linking, bag, quests, gem exchange, native ads and game options. Names ending in Req mark
 * requests.
 */
namespace RedGift {
public enum RedGiftEvents {
    ViewShow,
    ViewClosing,

    CommandSetup,

    Notice,

    SignInSuccess,

    SocialAuthorizeReq,
    SocialConnectReq,
    SocialConnectResult,
    SocialUserConnections,
    SocialUserConnectionInfo,
    SocialApiResultError,

    BagInfoReq,
    BagInfo,

    CheckQuestStateReq,
    CheckQuestAndShowReq,
    QuestState,
    AcceptOpenReq,
    AcceptReq,
    GiveUpReq,
    QuestRewarded,

    ExchangeGemOpenReq,
    ExchangeGemOnlyAmountReq,
    ExchangeRuleLinkOpenReq,
    ExchangeInputOpenReq,
    ExchangeGemReq,
    ExchangeOpenHistoryReq,
    ExchangeHistoryReq,
    ExchangeHistory,
    ExchangeResult,

    NativeAdShowReq,
    NativeAdHideReq,

    GpvGameOptions,
}
}
