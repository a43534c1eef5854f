/*
 * Drives the box reward panel. Init finds the panel and its buttons at fixed child paths and wires
 * the close and triangle taps. Box_SuccBackSingle opens the panel with a reward result: it hides
 * an active level-up view, replaces the banner ad with a native ad placed over the panel's ad
 * background, resets which buttons show, and writes the reward amount and wallet balance.
 * OnlyCloseBoxCon reverses the panel and ad changes. TimeTow, TimeOne and TimeClose form a
 * countdown that moves one step per second and ends by showing the close button.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.framework.api;
using UnityEngine.UI;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using Zalrevik;

public class NewMenuView : View {

	internal const string Event_OnClickBoxBtn = "Event_OnClickBoxBtn";
	internal const string Event_OnClickSuccConBoxOpenBtn = "Event_OnClickSuccConBoxOpenBtn";
	internal const string Event_OnClickTriangleBtn = "Event_OnClickTriangleBtn";
	internal const string Event_OnClickCanDoubleBoxIcon = "Event_OnClickCanDoubleBoxIcon";
	internal const string Event_OnClickDoubleBtn = "Event_OnClickDoubleBtn";
	internal const string Event_CheckLevelConAndBoxCon = "Event_CheckLevelConAndBoxCon";



    [Inject]
    public IEventDispatcher dispatcher { get; set; }
	/// <summary>
	/// Used only to look up the level-up view in UI_View_Dic.
	/// </summary>
	[Inject]
	public Model model { get; set; }



    //宝箱UI界面
    public GameObject boxCon;

    private GameObject closeToNextBtn;
    private GameObject timeThreeImage;  //3
    private GameObject timeTwoImage;    //2
    private GameObject timeOneImage;    // 1
    private GameObject closeBtn;      
    private GameObject curNewCoinText;
    private GameObject allNewCoinText;
    private GameObject TriangleBtn;
    private GameObject DoubleBtn;
    private GameObject adBg;


    internal void Init(){
        boxCon = gameObject.transform.Find("BoxGetSuccCon").gameObject;
        // Both this button and closeBtn call OnlyCloseBoxCon.
        closeToNextBtn = boxCon.transform.Find("BoxGetSuccConCenter").Find("UpCon").Find("NewBoxCon").Find("NewBoxBg").Find("TimeShowCloseBtn").gameObject;
        closeToNextBtn.AddComponent<Button>().onClick.AddListener(OnlyCloseBoxCon);

        timeThreeImage = boxCon.transform.Find("BoxGetSuccConCenter").Find("UpCon").Find("NewBoxCon").Find("NewBoxBg").Find("TimeShowThreeBtn").gameObject;
        timeTwoImage = boxCon.transform.Find("BoxGetSuccConCenter").Find("UpCon").Find("NewBoxCon").Find("NewBoxBg").Find("TimeShowTwoBtn").gameObject;
        timeOneImage = boxCon.transform.Find("BoxGetSuccConCenter").Find("UpCon").Find("NewBoxCon").Find("NewBoxBg").Find("TimeShowOneBtn").gameObject;
        closeBtn = boxCon.transform.Find("BoxGetSuccConCenter").Find("UpCon").Find("NewBoxCon").Find("NewBoxBg").Find("CloseBtn").gameObject;
        closeBtn.AddComponent<Button>().onClick.AddListener(OnlyCloseBoxCon);

        curNewCoinText = boxCon.transform.Find("BoxGetSuccConCenter").Find("UpCon").Find("NewBoxCon").Find("NewBoxBg").Find("BoxLeftShowCon").Find("ShowText").gameObject;
        allNewCoinText = boxCon.transform.Find("BoxGetSuccConCenter").Find("UpCon").Find("NewBoxCon").Find("NewBoxBg").Find("BoxLeftShowCon").Find("ShowAnotherText").gameObject;
        TriangleBtn = boxCon.transform.Find("BoxGetSuccConCenter").Find("UpCon").Find("NewBoxCon").Find("NewBoxBg").Find("TriangleBtn").gameObject;
        TriangleBtn.AddComponent<Button>().onClick.AddListener(OnClickTriangleBtn);
        DoubleBtn = boxCon.transform.Find("BoxGetSuccConCenter").Find("UpCon").Find("NewBoxCon").Find("NewBoxBg").Find("DoubleBtn").gameObject;
        DoubleBtn.AddComponent<Button>().onClick.AddListener(OnClickDoubleBtn);

        adBg = boxCon.transform.Find("BoxGetSuccConCenter").Find("DownCon").Find("ADCon").Find("bg").Find("adBg").gameObject;

    }


    private void OnClickBoxBtn()
    {
        dispatcher.Dispatch(Event_OnClickBoxBtn);
    }


    private void OnClickSuccConBoxOpenBtn() 
    {
    }



    private void OnClickSuccConBoxOpenBtn_adBack() {
        dispatcher.Dispatch(Event_OnClickSuccConBoxOpenBtn);
    }


    internal void Box_SuccBackSingle(RedGift.ScRedGiftOpenReward payload) {

		View obj;
		model.UI_View_Dic.TryGetValue (UIName.LevleUPUI, out obj);
		if (obj && obj.gameObject.activeSelf) {
			obj.ShowVisible (false);
		}

		// The panel is shown before Event_CheckLevelConAndBoxCon is dispatched. The mediator's
		// handler for that event hides boxCon again and clears the native ad if the level-up view
		// is still active.
		boxCon.SetActive (true);

		ToponAdManager.Instance.hideBannerAd ();
		dispatcher.Dispatch (Event_CheckLevelConAndBoxCon);

		// Needs an object tagged CanvasUI with a Canvas and a main camera. The rect of adBg in
		// that canvas, measured in AndroidScreen space, places the native ad.
		Canvas _canvas = GameObject.FindGameObjectWithTag("CanvasUI").GetComponent<Canvas>();
        Rect rect = GuiUtils.GetRectInCanvas(adBg.GetComponent<RectTransform>(), _canvas, Camera.main, GuiUtils.SpaceType.AndroidScreen);
        ToponAdManager.Instance.ShowNativeAd(EventSource.BoxConNative, rect);

        //重置UI值
        closeToNextBtn.SetActive(true);
        // After the reset, only the close-to-next and triangle buttons show, and the countdown
        // images, close button and double button start hidden.
        timeThreeImage.SetActive(false);
        timeTwoImage.SetActive(false);
        timeOneImage.SetActive(false);
        closeBtn.SetActive(false);
        DoubleBtn.SetActive(false);
        TriangleBtn.SetActive(true);
        // Both values use their fields' default ToString, followed by a currency suffix, and the
        // balance also gets a label prefix.
        curNewCoinText.GetComponent<Text>().text = payload.redPacketAmount+"元";
        allNewCoinText.GetComponent<Text>().text = "当前余额:"+payload.wallet.balance+"元";
    }


    private void OnClickToNextLevel() {
    }


    private void OnClickTriangleBtn() {
        dispatcher.Dispatch(Event_OnClickTriangleBtn);
    }


    private void OnClickDoubleBtn() {
    }

    private void OnClickDoubleBtn_adBack() {
        dispatcher.Dispatch(Event_OnClickDoubleBtn);
    }


    private void OnClickCanDoubleBoxIcon() {
        dispatcher.Dispatch(Event_OnClickCanDoubleBoxIcon);
    }




    /// <summary>
    /// Each step waits one second through Invoke by method name, so the chain started by TimeTow
    /// reaches TimeClose about two seconds later. Renaming a step requires changing its string.
    /// </summary>
    private void TimeTow()
    {
        timeThreeImage.SetActive(false);
        timeTwoImage.SetActive(true);

        Invoke("TimeOne", 1);
    }

    private void TimeOne()
    {
        timeTwoImage.SetActive(false);
        timeOneImage.SetActive(true);
        Invoke("TimeClose", 1);
    }
    private void TimeClose()
    {
        timeOneImage.SetActive(false);
        closeBtn.SetActive(true);
    }

    //只关闭宝箱小屏幕
    private void OnlyCloseBoxCon()
    {
        // Hides the panel, removes the native ad and brings back the banner, which undoes the ad
        // swap done in Box_SuccBackSingle.
        boxCon.SetActive(false);
		ToponAdManager.Instance.CleanNativeAdView();
        ToponAdManager.Instance.reshowBannerAd();
    }



}
