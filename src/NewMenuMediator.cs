/*
 * Connects NewMenuView to the rest of the game. OnRegister initialises the view, subscribes to its
 * events and to two global events, then dispatches the menu command. A box button click becomes a
 * request event, the box result event passes its reward to the view, and the triangle button
 * requests a move to the triangle screen. CheckLevelConAndBoxCon hides the box panel and clears
 * the native ad while the level-up view is showing.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.framework.api;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using Zalrevik;
using UnityEngine.UI;

public class NewMenuMediator : EventMediator {

    [Inject]
    public NewMenuView view { get; set; }
    [Inject]
    public Model model { get; set; }



    /// <summary>
    /// OpenCD sets this back to true DoubleBoxSendInfoCD seconds after OpenSendDouleInfoCD is
    /// called.
    /// </summary>
    public bool IsSendDoubleBoxSendInfoCD = true;
    public float DoubleBoxSendInfoCD = 15f;

    public override void OnRegister()
    {
        // Init has to come before the listeners, because the handlers read view.boxCon and the
        // view's other objects.
        view.Init();
        view.dispatcher.AddListener(NewMenuView.Event_OnClickBoxBtn, OnClickBoxBtn);
        view.dispatcher.AddListener(NewMenuView.Event_OnClickSuccConBoxOpenBtn, OnClickSuccConBoxOpenBtn);
        view.dispatcher.AddListener(NewMenuView.Event_OnClickTriangleBtn, OnClickTriangleBtn);
		view.dispatcher.AddListener(NewMenuView.Event_CheckLevelConAndBoxCon, CheckLevelConAndBoxCon);


		// Global event carrying the open-box result, with ScRedGiftOpenReward as its data.
		dispatcher.AddListener("Box_SuccBackSingle", Box_SuccBackSingle);
        dispatcher.AddListener("Check_Level_Box_Con_Visible", CheckLevelConAndBoxCon);


        dispatcher.Dispatch("Meun_Command");
    }


    private void OnClickBoxBtn()
    {
        dispatcher.Dispatch("UIController_Send_BallGetMyEat");
    }

    private void OnClickSuccConBoxOpenBtn() 
    {
    }

    private void Box_SuccBackSingle(IEvent e) 
    {
        if (view != null)
        {
            // The cast throws if the event data is not a ScRedGiftOpenReward.
            RedGift.ScRedGiftOpenReward openReward = (RedGift.ScRedGiftOpenReward)e.data;
            view.Box_SuccBackSingle (openReward);
        }
    }

    private void OnClickTriangleBtn() 
    {
		dispatcher.Dispatch ("Menu_MoveToOtherScreen", new UICommandData(UIName.TriangleUI, true));
    }


    public void OpenSendDouleInfoCD() {
        // Invoke finds OpenCD by its name string, so renaming that method also requires changing
        // this string. With the default value of 15, the flag resets 15 seconds later.
        Invoke("OpenCD", DoubleBoxSendInfoCD);
    }


    private void OpenCD() {
        IsSendDoubleBoxSendInfoCD = true;
    }

    public void CloseDoubleIcon() 
    {
       if(view != null)
        {
        }
    }

    private void CheckLevelConAndBoxCon() {
        View obj;
        model.UI_View_Dic.TryGetValue(UIName.LevleUPUI, out obj);
        // A missing key leaves obj null, and Unity's bool conversion of obj is false then and also
        // for a destroyed view.
        if (obj && obj.gameObject.activeSelf && view.boxCon.activeSelf) {
            view.boxCon.SetActive(false);
            ToponAdManager.Instance.CleanNativeAdView();
        }
    }
}
