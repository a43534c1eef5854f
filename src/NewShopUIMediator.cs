/*
 * Connects the shop view to the game. On registration it initialises the view, records it in the
 * model's view dictionary and maps the view's events to global dispatches, coin changes and a
 * rewarded video. When InvokeADBtnVideoComplete runs, ADBtnVideoComplete follows one second later
 * and starts a coin fly effect whose end callback adds the reward. Page buttons refresh another
 * second after that.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class NewShopUIMediator : EventMediator
{
    [Inject] public NewShopUIView view { get; set; }
    [Inject] public Model model { get; set; }
    [Inject] public GameOptions GameOptions { get; set; }

    public override void OnRegister()
    {
        view.Init();
        // Dictionary.Add throws if a NewShopUI entry already exists, so a second registration
        // fails here.
        model.UI_View_Dic.Add(UIName.NewShopUI, view);
        view.dispatcher.AddListener(NewShopUIView.NewShopUIEvent.buyItem, BuyItem);
        view.dispatcher.AddListener(NewShopUIView.NewShopUIEvent.watchAd, Watch_ADEvent);
        view.dispatcher.AddListener(NewShopUIView.NewShopUIEvent.ChangeUI, ChangeUI);
        view.dispatcher.AddListener(NewShopUIView.NewShopUIEvent.ChangeStamp, Event_ChangeStamp);
        view.dispatcher.AddListener(NewShopUIView.NewShopUIEvent.ArenaStateChange, Event_ArenaStateChange);
    }

    private void ChangeUI()
    {
        dispatcher.Dispatch("MainGame_ReplaceBgSkin");
    }

    private void Event_ChangeStamp()
    {
        dispatcher.Dispatch("MainGame_ReplaceBgSkin");
    }

    private void Event_ArenaStateChange(IEvent evt)
    {
        dispatcher.Dispatch("Event_ArenaBtnStateChange", (bool)evt.data);
    }

    private void BuyItem()
    {
        // Spends the view's cost as a negative amount, then redraws the current page.
        model.AddCoin(-view.chouJiangCost, "");
        view.turnGrid(view.currentPageType);
    }

    private void Watch_ADEvent()
    {
        ToponAdManager.Instance.ShowVideo(EventSource.GetShopAdBtnCoin, gameObject, "InvokeADBtnVideoComplete");
    }

    private void InvokeADBtnVideoComplete()
    {
        Invoke(nameof(ADBtnVideoComplete), 1f);
    }

    private void ADBtnVideoComplete()
    {
        Invoke(nameof(CheckBtn), 1f);
        var effect = new FlyEffectData(FlyItemType.Coin, view.GetGoldPosition(), "coin", 100f, 1f);
        effect.SetImg("diamond", "MyImg/UI/MenuUI/diamond");
        // Coins are granted in this end callback, not immediately, so they arrive after the
        // animation.
        effect.endCallBack= DelayAddCoinAfterADBtnFlyeffectEnd;
        dispatcher.Dispatch("TopUI_Command_FlyEffect",effect);
    }

    private void CheckBtn()
    {
        view.SetPageButton();
    }

    private void DelayAddCoinAfterADBtnFlyeffectEnd()
    {
        model.AddCoin(GameOptions.ShopAdBtnGetCoin, "");
    }

    
}
