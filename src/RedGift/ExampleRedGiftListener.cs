/*
 * Sample listener that approves every quest-state prompt and runs the accept callback straight
 * away.
 */
using System;

namespace RedGift
{
    public class ExampleRedGiftListener : IRedGiftListener
    {
        private Action _action;

        public bool PreShowAccept(ScRedGiftQuestState questState)
        {
            return true;
        }
        
        public void OnAcceptQuest(Action action)
        {
            action.Invoke();
        }
    }
}
