/*
 * Listener that can veto showing acceptance for a quest state and receives an action.
 */
namespace RedGift {
public interface IRedGiftListener {
    bool PreShowAccept(ScRedGiftQuestState state);
    void OnAcceptQuest(System.Action view);
}
}
