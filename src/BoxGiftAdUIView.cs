/*
 * Builds and animates the red-gift popup. OnRegisterFunc caches the child objects and adds
 * buttons, whose clicks become string events handled by BoxGiftAdUIMediator. Showing the popup
 * asks the mediator to re-check the state, which comes back as SwitchState and selects either the
 * ad content or the cash-received content from Model.redGiftUI_OpenState. Timed effects run
 * through Invoke and InvokeRepeating and are cancelled when the popup hides. Update moves three
 * coin layers down the screen once ResetGetUI starts them, and the waiting flag and the wallet
 * balance decide which extra panels and images appear.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine.UI;


//红包界面类，取决于当前的红包状态，
public class BoxGiftAdUIView : View {
    /// <summary>
    /// These are event keys shared with the mediator, which subscribes to each one through
    /// view.dispatcher.
    /// </summary>
    internal const string Event_OnClickCloseBtn = "Event_OnClickCloseBtn";
    internal const string Event_OnClickPlayOpenBtn = "Event_OnClickPlayOpenBtn";
    internal const string Event_CheckOpenState = "Event_CheckOpenState"; // 用于检查更新UI状态
    internal const string Event_OnGiveUpBtn = "Event_OnGiveUpBtn"; // 放弃按钮点击
    internal const string Event_CheckAgain = "Event_CheckAgain";  // 在红包打开状态下，再次点击红包，就执行这个重新设置下红包界面
    internal const string Event_NOAD_OnClickCloseBtn = "Event_NOAD_OnClickCloseBtn"; // 在红包打开状态下，若第一次游戏的时候，直接关闭，当做领取,模拟领取现金界面的关闭按钮
    internal const string Event_BoxGiftSetArenaState = "Event_BoxGiftSetArenaState";//关闭界面让棋盘变大

    [Inject] public IEventDispatcher dispatcher { set; get; }
    [Inject] public Model model { set; get; }

    private GameObject initShowCon; // 初始化的内容控件
    private GameObject giveUpText ; //放弃提示文字
    private GameObject btnBg ;   //打开按钮
    private GameObject openHand ;
    
    private GameObject getCon ;   //领取的内容控件
    private GameObject getBtn ;   //提领按钮
    private GameObject nowCoinText ;   //领取的现金数
    private GameObject nowCoinExplainText ;   //现金说明
    
    
    /// <summary>
    /// Each flag keeps its coin layer falling in Update. InitGetConEffect raises all three, and
    /// Update clears each one when its layer passes the bottom.
    /// </summary>
    private bool upGoToward;  
    private GameObject coinEffectUp;    //云朵
    
    
    
    private bool middleGoToward; 
    private GameObject centerConEffectCoin;
    
    
    private bool downGoToward; 
    private GameObject downCoinEffectCoin;
    
    private GameObject noAdImg;//有免广告图

    
    internal void OnRegisterFunc() {

        // Each Find chain assumes the prefab's hierarchy: a missing name makes Find return null,
        // and the next call throws. This method must run before SwitchState, ResetGetUI or any
        // click, since they all use these fields.
        initShowCon = gameObject.transform.Find("ScreenAdaption_RedGiftUI_Center").Find("Center").Find("ADCon").gameObject;
        giveUpText = initShowCon.transform.Find("GiveUpText").gameObject;
        btnBg = initShowCon.transform.Find("BtnBg").gameObject;
        openHand = initShowCon.transform.Find("OpenHand").gameObject;
        
        
        getCon = gameObject.transform.Find("ScreenAdaption_RedGiftUI_Center").Find("Center").Find("GetCon").gameObject;
        getBtn = getCon.transform.Find("BtnBg").gameObject;
        nowCoinText = getCon.transform.Find("NowCoinText").gameObject;
        nowCoinExplainText = getCon.transform.Find("NowCoinExplainText").gameObject;
        
        coinEffectUp = gameObject.transform.Find("ScreenAdaption_RedGiftUI_Up").Find("CoinEffectCoin").Find("Up").gameObject;
        centerConEffectCoin = gameObject.transform.Find("ScreenAdaption_RedGiftUI_Up").Find("CoinEffectCoin").Find("Center").gameObject;
        downCoinEffectCoin = gameObject.transform.Find("ScreenAdaption_RedGiftUI_Up").Find("CoinEffectCoin").Find("Down").gameObject;

        //免广告图片
        noAdImg = gameObject.transform.Find("ScreenAdaption_RedGiftUI_Center").Find("Center").Find("NoAdImg").gameObject;

        // The Buttons are added here, so clicks only reach the handlers after this method has run.
        giveUpText.AddComponent<Button>().onClick.AddListener(GiveUpBtn);
        btnBg.AddComponent<Button>().onClick.AddListener(ClickOpenBtn);
        getBtn.AddComponent<Button>().onClick.AddListener(CloseBtn);

    }

    /// <summary>
    /// Pads the amount to two decimals, e.g. 5 becomes "5.00" and 5.5 becomes "5.50"; the amount
    /// is written with a dot whatever the device culture.
    /// </summary>
    private void Text2Value(Model m) {
        //1.8.3版本版本修改
        string text = m.TriangleInfo.redPacketAmount.ToString(System.Globalization.CultureInfo.InvariantCulture);
        // Amounts with three or more decimals pass through unchanged; for example, 5.125 stays
        // "5.125".
        string[] tempT = text.Split('.');
        if (tempT.Length == 1) {
            text += ".00";
        }
        else if (tempT[1].Length == 1) {
            text += "0";
        }
        nowCoinText.GetComponent<Text>().text = text;
        nowCoinExplainText.GetComponent<I18nedText>().SetParams(m.TriangleInfo.wallet.moreXWithdrawalAmount );

    }
    
    public override void ShowVisible(bool enabled) {
        View levelUpView;
        // TryGetValue leaves levelUpView null when no LevleUPUI view is registered, and the next
        // line then throws.
        model.UI_View_Dic.TryGetValue(UIName.LevleUPUI, out levelUpView);
        // While the level-up screen is active, a request to show is turned into Event_CheckAgain
        // and the pending timers are cancelled, so the popup's visibility is left as it was.
        if (levelUpView.gameObject.activeSelf == true && enabled == true) {
            CancelInvoke();
            dispatcher.Dispatch(Event_CheckAgain);
            return;
        }
        
        base.ShowVisible(enabled);

        // Showing reaches the mediator's OnCheckOpenState, which calls SwitchState(true), and then
        // sends 0 as the arena scale. Hiding stops the give-up delay and the repeating button
        // animations.
        if (enabled) {
            //1.8.3 版本的修改，让红包界面和棋盘不冲突
            dispatcher.Dispatch(Event_CheckOpenState);
            //修改棋盘的状态
            dispatcher.Dispatch(Event_BoxGiftSetArenaState,0);
        }
        else {
            CancelInvoke();
        }
    }

    private void SetBtnParents() {
        // This reverses the mediator's ReturnRedGiftIcon: the overlay goes back behind the panel
        // with a dim colour, and the centre panel that was tweened into the icon returns to its
        // local origin at full scale.
        Transform temp = transform.Find("OverClickBackBtn");
        temp.SetAsFirstSibling();
        temp.GetComponent<Image>().color = new Color(0,0,0,0.7843f);
        Transform center = transform.Find("ScreenAdaption_RedGiftUI_Center");
        center.localPosition = Vector3.zero;
        center.localScale = Vector3.one;
    }
    
    //显示的状态
    internal void SwitchState(bool sw,Model m) {
        if (sw) {

            // The reset is only needed after a give-up has shrunk the panel into the icon, which
            // happens only while this flag is set.
            if (GameSignalManager.getInstance().isShowWaitToTake)
            {
                SetBtnParents();
            }
            // Any state other than OpenState and GetState leaves the panels as they are, and sw
            // false does nothing at all.
            if (m.redGiftUI_OpenState == RedGiftState.OpenState) {
                initShowCon.SetActive(true);
                getCon.SetActive(false);
                giveUpText.SetActive(false);
                // The give-up text appears after 2 seconds, and the open button and hand
                // animations replay every second, starting at once. Both timers stop only through
                // CancelInvoke.
                Invoke("ShowGiveUpBtn",2);
                InvokeRepeating("PlayAdConEffect",0,1);
                
                coinEffectUp.SetActive(false);
                centerConEffectCoin.SetActive(false);
                downCoinEffectCoin.SetActive(false);

                //1.8.6版本添加:用于显示零钱红包暂时不可用
                if(m.myEat.wallet.balance.ToString()=="0")
                {
                    // The image is shown only when the balance prints exactly as "0". ClickOpenBtn
                    // applies the same test to skip the video.
                    noAdImg.SetActive(true);
                }
                else
                {
                    noAdImg.SetActive(false);
                }

            }
            else if (m.redGiftUI_OpenState == RedGiftState.GetState) {
                ResetGetUI(m);
            }
        }
    }
    
    //间隔时间显示放弃键
    private void ShowGiveUpBtn() {
        giveUpText.SetActive(true);
        
    }

    //显示后结束
    private void CloseBtn() {
        dispatcher.Dispatch(Event_OnClickCloseBtn);
    }

    //点击显示离开的时候
    private void GiveUpBtn() {

        // The arena scale (payload 1) is sent before the mediator handles the give-up, so it goes
        // out even when the popup shrinks into the icon.
        dispatcher.Dispatch(Event_BoxGiftSetArenaState, 1);

        dispatcher.Dispatch(Event_OnGiveUpBtn);
       
    }
    
    //播放广告UI动效
    private void PlayAdConEffect() {
       btnBg.GetComponent<Animation>().Play();
       openHand.GetComponent<Animation>().Play();
    }
    
    private void PlayGetConEffect()
    {
        getBtn.GetComponent<Animation>().Play();
    }

    //点击打开红包
    private void ClickOpenBtn() {
        // With a balance of "0", and unless IsBoxFirstAd is 1, the click skips the video, and the
        // mediator treats Event_NOAD_OnClickCloseBtn as a finished ad. Either way, the waiting
        // icon is hidden and the click is reported.
        if (model.myEat.wallet.balance.ToString() == "0"&& GameSignalManager.instance.IsBoxFirstAd!=1) {
            dispatcher.Dispatch(Event_NOAD_OnClickCloseBtn);
        }
        else {
            dispatcher.Dispatch(Event_OnClickPlayOpenBtn);
        }
        
        dispatcher.Dispatch("Menu_ShowWaitTakeRedGiftIcon",false);
        SDKManager.Instance.RedGiftReport(model.isNormalRed);
    }

    //重新设置获取现金界面
    internal void ResetGetUI(Model m) {
        initShowCon.SetActive(false);
        getCon.SetActive(true);

        // The get button replays its animation every 1.1 seconds, starting at once, until the
        // popup hides.
        InvokeRepeating("PlayGetConEffect",0,1.1f);
        Text2Value(m);//设置数值
        InitGetConEffect();
    }

    private void InitGetConEffect()
    {
        // Every layer restarts at local y 667 and falls in Update until its local y drops below
        // -2500.
        coinEffectUp.transform.localPosition = new Vector3(0, 667, 0);
        centerConEffectCoin.transform.localPosition = new Vector3(0, 667, 0);
        downCoinEffectCoin.transform.localPosition = new Vector3(0, 667, 0);
        
        coinEffectUp.SetActive(true);
        centerConEffectCoin.SetActive(true);
        downCoinEffectCoin.SetActive(true);

        upGoToward = true;
        middleGoToward = true;
        downGoToward = true;
    }


    private void Update() {
         if (upGoToward)
         {
             // The layers fall at 8, 6 and 7 units per second along their own local down axis, so
             // they drift apart. Each one is hidden and stops once past the bottom; after all
             // three stop, Update does no work until InitGetConEffect runs again.
             coinEffectUp.transform.Translate(Vector3.down * 8 * Time.deltaTime);

             if ( coinEffectUp.transform.localPosition.y < -2500)
             {
                 upGoToward = false;
                 coinEffectUp.SetActive(false);
             }
         }

         if (middleGoToward)
        {
            centerConEffectCoin.transform.Translate(Vector3.down * 6 * Time.deltaTime);

            if (centerConEffectCoin.transform.localPosition.y < -2500)
            {
                middleGoToward = false;
                centerConEffectCoin.SetActive(false);
               
            }
        }
        
        if (downGoToward)
        {
            downCoinEffectCoin.transform.Translate(Vector3.down * 7 * Time.deltaTime);

            if (downCoinEffectCoin.transform.localPosition.y < -2500)
            {
                downGoToward = false;
                downCoinEffectCoin.SetActive(false);
                
            }
        }
        
        
    }
    
}
