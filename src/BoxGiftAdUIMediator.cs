/*
 * Drives the red-gift popup from the view's click events. Each event from BoxGiftAdUIView goes to
 * a handler that hides the view, plays a video or an interstitial through the ad manager, or sends
 * string events to the menu and the arena. Giving up either closes the popup outright or, when the
 * waiting-to-take icon is in use, animates the centre panel into that icon. Both a finished video
 * and the view's no-ad close end in OpenPlayAdComplete. State is shared through Model and
 * GameSignalManager, whose give-up counter and platform flags decide when an interstitial plays.
 */
using System;
using DG.Tweening;
using RedArena;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;
using UnityEngine.UI;

public class BoxGiftAdUIMediator : EventMediator {
    [Inject] public new BoxGiftAdUIView view { set; get; }

    [Inject] public Model model { set; get; }

    public override void OnRegister() {
        // The view must cache its child objects before any listener below fires, since the
        // handlers reach those fields through SwitchState and ShowVisible.
        view.OnRegisterFunc();

        model.UI_View_Dic.Add(UIName.RedGiftAdUI,view);

        // 注册点击关闭按钮
        view.dispatcher.AddListener(BoxGiftAdUIView.Event_OnClickCloseBtn, OnClickCloseBtn);
        
        // 注册点击播放广告开启红包的按钮
        view.dispatcher.AddListener(BoxGiftAdUIView.Event_OnClickPlayOpenBtn, OnClickPlayOpenBtn);
        
        // 注册检查开启状态
        view.dispatcher.AddListener(BoxGiftAdUIView.Event_CheckOpenState, OnCheckOpenState);

        // 点击放弃键
        view.dispatcher.AddListener(BoxGiftAdUIView.Event_OnGiveUpBtn, OnClickGiveUpBtn);
        
        // 重复点击显示的时候
        view.dispatcher.AddListener(BoxGiftAdUIView.Event_CheckAgain, OnCheckAgain);
        
        //显示领取现金界面的时候，关闭按钮
        view.dispatcher.AddListener(BoxGiftAdUIView.Event_NOAD_OnClickCloseBtn, OpenPlayAdComplete);
        
        //棋盘状态
        view.dispatcher.AddListener(BoxGiftAdUIView.Event_BoxGiftSetArenaState, SetArenaState);
    }

    private void OnClickCloseBtn() {
        view.ShowVisible(false);
    }

    //设置棋盘状态
    private void SetArenaState(IEvent arg) {
         // The view sends 0 when it is shown and 1 when the player gives up; the payload must be a
         // boxed int or the cast throws.
         dispatcher.Dispatch(ArenaEventType.SetArenaScale, (int)arg.data);
    }
    
    //点击放弃红包
    private void OnClickGiveUpBtn()
    {
        //当次数满足时，
        if (GameDefManager.INSTANCE.GetGameOptionInt(1406) > 0)
        {
            // The counter only advances while the game option is positive, and it is reset only
            // when an interstitial is actually requested. If the platform flag blocks the ad,
            // every later give-up tries again; on platforms other than iPhone and Android the
            // counter is never reset.
            GameSignalManager.getInstance().Box_GiveUp_Controller_Times_Cur += 1;
            if (GameSignalManager.getInstance().Box_GiveUp_Controller_Times_Cur >= GameSignalManager.getInstance().Box_GiveUp_Controller_Times)
            {
                Debug.Log("测试————————————————————————————插屏播放");
                
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    if (GameSignalManager.getInstance().isCanShow_box_InsertAd_ios)
                    {
                        dispatcher.Dispatch("Clear_CreatBallNum");
                        ToponAdManager.Instance.ShowInterstitialAd(EventSource.BallClosePacket, false);
                        GameSignalManager.getInstance().Box_GiveUp_Controller_Times_Cur = 0;
                    }

                }
                else if (Application.platform == RuntimePlatform.Android)
                {
                    if (GameSignalManager.getInstance().isCanShow_box_InsertAd_android)
                    {
                        dispatcher.Dispatch("Clear_CreatBallNum");
                        ToponAdManager.Instance.ShowInterstitialAd(EventSource.BallClosePacket, false); 
                        GameSignalManager.getInstance().Box_GiveUp_Controller_Times_Cur = 0;
                    }
                }
            }
        }

        // When the waiting icon is in use, the popup shrinks into it instead, and the return skips
        // the hide and the open-ball dispatch below.
        if (GameSignalManager.getInstance().isShowWaitToTake)
        {
            ReturnRedGiftIcon();
            return;
        }
        
        view.ShowVisible(false);
        dispatcher.Dispatch("UIController_Send_Ball_openBall",1);

        model.redGiftToke_StayTime = "";
        dispatcher.Dispatch("Menu_RedGiftReceiveInfoBack");

    }

    internal void ReturnRedGiftIcon(){
        String redGiftToke;
        // Only RemoveBall selects the remove-ball token; any other state hands the stay-time token
        // to the menu.
        if (model.redGiftState == RedGiftState.RemoveBall) {
            redGiftToke = model.redGiftToke_RemoveBall;
        }
        else{
             redGiftToke = model.redGiftToke_StayTime;
        }

        dispatcher.Dispatch("Menu_WaitTakeRedGiftWaitTime");
        dispatcher.Dispatch("Menu_WaitTakeRedGiftIconToken",redGiftToke);
        
        // The stay-time token is cleared only after it has been dispatched, so the menu still
        // receives its value.
        model.redGiftToke_StayTime = "";
        dispatcher.Dispatch("Menu_RedGiftReceiveInfoBack");

        // The mediator sits on the view's GameObject, so these lookups find the view's children.
        // SetBtnParents in the view undoes this step: it sends the overlay back to the first
        // sibling with its dim colour and resets the centre panel's position and scale.
        Transform temp = transform.Find("OverClickBackBtn");
        temp.SetAsLastSibling();
        temp.GetComponent<Image>().color = new Color(0,0,0,0);

        
        Transform CenterCon = transform.Find("ScreenAdaption_RedGiftUI_Center");
        // A zero BIBTrans falls back to a fixed point. Both tweens run for 0.6 s, and the move
        // keeps this object's own z.
        Vector3 endValue = MenuView.BIBTrans;
        if (endValue==Vector3.zero)
        { 
            endValue= new Vector3(-289,570);
        }
        CenterCon.DOMove(new Vector3(endValue.x,endValue.y,transform.position.z), 0.6f);
        // Only the scale tween's completion hides the popup and reveals the icon, and it ends
        // together with the move.
        CenterCon.DOScale(Vector3.zero, 0.6f).onComplete = ()=>
        {
            view.ShowVisible(false);
            dispatcher.Dispatch("Menu_ShowWaitTakeRedGiftIcon",true);
        };
    }
    
    //点击播放按钮开启红包
    private void OnClickPlayOpenBtn() {
        if(model.redGiftState == RedGiftState.RemoveBall) {
            // The ad manager is given this GameObject and the name OpenPlayAdComplete. Any state
            // other than RemoveBall and StayTime plays no video.
            ToponAdManager.Instance.ShowVideo(EventSource.BallOpenCleanPacket,gameObject,"OpenPlayAdComplete");
        }
        else if (model.redGiftState == RedGiftState.StayTime) {
            ToponAdManager.Instance.ShowVideo(EventSource.BallOpenOnlinePacket, gameObject, "OpenPlayAdComplete");
        }
    }

    private void OpenPlayAdComplete() {
        // Also reached from the view's no-ad close, so skipping the video ends the same way as
        // watching it, but without the payload 1 that a give-up sends.
        view.ShowVisible(false);
        dispatcher.Dispatch("UIController_Send_Ball_openBall");
    }

    // 判断，是领取，还是播放广告
    private void OnCheckOpenState() {
        view.SwitchState(true,model);
    }

    private void OnCheckAgain() {
        dispatcher.Dispatch("Menu_CheckAgain_flyRedGift");

    }


}
