/*
 * Keeps itself alive and forwards each ShopUI_ToOtherScreen event, with its data unchanged, as
 * UIController_ToOtherScreen.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class NewShopUICommand : EventCommand
{
    [Inject] public Model model { get; set; }

    public override void Execute()
    {
        // Without Retain, the command could be released after Execute.
        Retain();
        dispatcher.AddListener("ShopUI_ToOtherScreen", NewViewAdd);
    }

    private void NewViewAdd(IEvent evt)
    {
        dispatcher.Dispatch("UIController_ToOtherScreen", evt.data);
    }
}
