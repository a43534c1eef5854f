/*
 * A strange view for a full-level coin popup. SetImgEvent finds three children under the center
 * container, adds new Button components to the two button objects and fills the coin text. Each
 * button click is re-raised on the injected dispatcher as a string event for listeners to handle.
 */
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class BoxFullLevelNowCoinUIView : View
{
    internal const string Event_OnClickGetBtn = "Event_OnClickGetBtn";
    internal const string Event_OnClickGoOnBtn = "Event_OnClickGoOnBtn";

    [Inject] public IEventDispatcher dispatcher { get; set; }

    // Component
    private GameObject getBtn;
    private GameObject goOnBtn;
    private GameObject nowCoinText;

    internal void SetImgEvent()
    {
        // Each child is found by name under the same container. If either name is missing from the
        // hierarchy, Find returns null and the .gameObject access throws.
        nowCoinText = gameObject.transform.Find("ScreenAdaption_FullLevelNowCoinUI_Center").Find("NowCoinText")
            .gameObject;
        getBtn = gameObject.transform.Find("ScreenAdaption_FullLevelNowCoinUI_Center").Find("GetBtn").gameObject;
        goOnBtn = gameObject.transform.Find("ScreenAdaption_FullLevelNowCoinUI_Center").Find("GoOnBtn").gameObject;
        getBtn.AddComponent<Button>().onClick.AddListener(Event_GetBtn);
        goOnBtn.AddComponent<Button>().onClick.AddListener(Event_GoOnBtn);
        // The coin amount given to the localized text is a fixed string and is not read from any
        // model.
        nowCoinText.GetComponent<I18nedText>().SetParams(new object[] { "1000" });
    }

    private void Event_GetBtn()
    {
        dispatcher.Dispatch(Event_OnClickGetBtn);
    }

    private void Event_GoOnBtn()
    {
        dispatcher.Dispatch(Event_OnClickGoOnBtn);
    }
}
