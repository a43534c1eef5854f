/*
 * Mediator for the full-level coin popup. On registration it wires the view's image events and its
 * two button events, then records the view in the model's UI view table under
 * UIName.FullLevelNowCoinUI. The get button raises a top-of-screen tip, and the go-on button hides
 * the popup.
 */
using Zalrevik;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using strange.extensions.dispatcher.api;
using UnityEngine.SceneManagement;
using DG.Tweening;


public class BoxFullLevelNowCoinUIMediator : EventMediator
{

    [Inject]
    public BoxFullLevelNowCoinUIView view { get; set; }

    [Inject]
    public Model model { get;  set;   }

    public override void OnRegister()
    {
        view.SetImgEvent();
        view.dispatcher.AddListener(BoxFullLevelNowCoinUIView.Event_OnClickGetBtn, OnClickGetBtn);

        view.dispatcher.AddListener(BoxFullLevelNowCoinUIView.Event_OnClickGoOnBtn, OnClickGoOnBtn);

        model.UI_View_Dic.Add(UIName.FullLevelNowCoinUI, view);
    }

    private void OnClickGetBtn()
    {

        // Sends the tip key as event data on the "TopUI_Tips" event; RedArenaClient dispatches
        // tips on this same event.
        dispatcher.Dispatch("TopUI_Tips", "TopUI_TipsNoFullLevel");
    }

    private void OnClickGoOnBtn()
    {
        view.ShowVisible(false);
    }
}
