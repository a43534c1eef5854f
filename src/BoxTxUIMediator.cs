/*
 * Connects the withdrawal panel BoxTxUIView to the rest of the game: view clicks become dispatcher
 * events or local checks, and replies arriving on the global dispatcher are written back into the
 * view. Withdrawals take one of two paths chosen by redGiftProperties.hbType. When it is 3, the
 * order is sent as soon as a linked social account exists; otherwise the view shows a form whose
 * fields are sent later by the send-order button. After a successful withdrawal, OnResetInfo
 * redraws the wallet and social state from Model.
 */
using RedArena;
using RedGift;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;


public class BoxTxUIMediator : EventMediator {
    [Inject] public new BoxTxUIView view { set; get; }

    [Inject] public Model model { set; get; }

    [Inject]
    public RedGiftProperties redGiftProperties { set; get; }

    //注册事件
    public override void OnRegister() {
        // Init must finish before the view is registered and its events are wired. Listeners on
        // view.dispatcher hear the panel, while those on the mediator's own dispatcher hear server
        // and social replies.
        view.Init();
        model.UI_View_Dic.Add(UIName.TriangleUI, view);

        //关闭
        view.dispatcher.AddListener(BoxTxUIView.Event_OnClickCloseBtn, OnClickCloseBtn);
        
        //刷新信息
        view.dispatcher.AddListener(BoxTxUIView.Event_ResetInfo, OnResetInfo);
        
        //转账历史
        view.dispatcher.AddListener(BoxTxUIView.Event_OnClickHistoryBtn, OnClickHistoryBtn);
        
        //获取现金
        view.dispatcher.AddListener(BoxTxUIView.Event_OnClickGetNowCoinBtn, OnClickGetNowCoinBtn);
        
        //点击查看金币转账规则
        view.dispatcher.AddListener(BoxTxUIView.Event_OnClickLookUserRule,
            OnClickLookUserRule);
        
        //发送订单按钮
        view.dispatcher.AddListener(BoxTxUIView.Event_OnClickSendOrderBtn, Event_OnClickSendOrderBtn);
        
        //社交链接
        view.dispatcher.AddListener(BoxTxUIView.Event_OnClickConnectSocial, OnClickConnectSocial);
        
        //棋盘状态设置
        view.dispatcher.AddListener(BoxTxUIView.Event_SetArenaStateON,SetArenaStateON);
        view.dispatcher.AddListener(BoxTxUIView.Event_SetArenaStateOFF,SetArenaStateOFF);
        
        dispatcher.AddListener("UIController_Triangle_GetNowCoinBackSuccToTriangleUI",
            OnTriangle_GetNowCoinBackSuccToTriangleUI);
        dispatcher.AddListener("UIController_Triangle_GetNowCoinBackInfoError",
            OnTriangle_GetNowCoinBackInfoError);
        dispatcher.AddListener("UIController_Triangle_GetTriangleHistoryBack_ToView",
            On_GetTriangleHistoryBackToView);
        
        dispatcher.AddListener("RedGift_SocialUserConnectionInfo", OnSocialUserConnection);
        dispatcher.AddListener("RedGift_SocialConnectSuccess", OnSocialConnectSuccess);
        dispatcher.AddListener("Server_SystemError", OnServerSystemError);
        dispatcher.AddListener(RedGiftEvents.SocialApiResultError, OnSocialApiResultError);
    }
    
    private void SetArenaStateON(){
        dispatcher.Dispatch(ArenaEventType.SetArenaScale,1);
    }
    private void SetArenaStateOFF(){
    }

    private void OnClickConnectSocial() {
        dispatcher.Dispatch(RedGiftEvents.SocialAuthorizeReq);
    }

    private void OnClickCloseBtn() {
        view.ShowVisible(false);
    }

    private void OnResetInfo() {
        if (model.myEat != null) {
            view.TriangleItemInfo(model.myEat);

        }

        bool isSocialState;
        // Only hbType 3 shows the social section. When it does, a missing connection in Model
        // shows the disconnected state with no name or image.
        if (redGiftProperties.hbType == 3) {
            isSocialState = true;
        } else {
            isSocialState = false;
        }
        view.SetSocialUserEnabled(isSocialState);

        if (isSocialState) {
            if (model.wechatUserConnection != null) {
                view.SetSocialState(true, model.wechatUserConnection.displayName, model.wechatUserConnection.imageUrl);
            } else {
                view.SetSocialState(false, null, null);
            }
        }
    }
    
    private void OnClickHistoryBtn() {
        dispatcher.Dispatch("UIController_Triangle_GetTriangleHistory");
    }
    
    private void OnClickGetNowCoinBtn() {
        // The amount comes from the option selected in the view, and an index outside
        // withdrawalOpts throws. A balance equal to the amount is allowed: balance 10 with option
        // 10 proceeds, while balance 9.5 shows the tip.
        double money = model.myEat.wallet.withdrawalOpts[view.choiceNumInt].amount;
        if (model.myEat.wallet.balance < money) {
            //1.8.3版本的更改
            view.ShowTipsText("TopUI_TipsNoNowCoin");
            return;
        }

        if (redGiftProperties.hbType == 3) {
            // On this path only the amount is sent, and only once an account is linked.
            if (model.wechatUserConnection == null) {
                view.ShowTipsText(R.strings.hb_withdraw_not_connect);
                return;
            }
            CsRedGiftExchange sendOrder = new CsRedGiftExchange();
            sendOrder.amount = money;
            dispatcher.Dispatch("UIController_Triangle_SendUserInfo", sendOrder);
            return;
        }
        

        // Other hbType values open the form, whose send button later reaches
        // Event_OnClickSendOrderBtn.
        view.UserInfoNameTextInit(model);
    }
    
    private void OnClickLookUserRule() {
        Application.OpenURL("https://privacy.example/privacy_policy/notice.html");
    }

    private void Event_OnClickSendOrderBtn() {

        CsRedGiftExchange sendOrder = new CsRedGiftExchange();
        // The amount is read again from the current selection at send time, and the form texts are
        // sent as typed, with no checks here.
        sendOrder.amount = model.myEat.wallet.withdrawalOpts[view.choiceNumInt].amount;
        sendOrder.alipayAccount = view.NumNumInput.GetComponent<InputField>().text;
        sendOrder.realName = view.nameInput.GetComponent<InputField>().text;
        sendOrder.mobilePhone = view.phoneNumInput.GetComponent<InputField>().text;

        dispatcher.Dispatch("UIController_Triangle_SendUserInfo", sendOrder);

    }

    private void OnTriangle_GetNowCoinBackSuccToTriangleUI(IEvent arg) {
        bool isSocialState;
        if (redGiftProperties.hbType == 3) {
            isSocialState = true;
        } else {
            isSocialState = false;
        }
        // The payment choice uses the same hbType test as OnResetInfo, and the final OnResetInfo
        // redraws the balance after the withdrawal.
        view.SetAlipayChoice(isSocialState);
        // A payload that is not a PsRedGiftGemOrder reaches SetWithdrawalInfo as null.
        view.SetWithdrawalInfo(arg.data as PsRedGiftGemOrder, model);
        OnResetInfo();
    }
    
    private void OnTriangle_GetNowCoinBackInfoError() {
        view.ShowTipsText("Triangle_InfoErrorServiceBack");
    }
    
    private void On_GetTriangleHistoryBackToView(IEvent arg) {
        // The cast throws for a payload of any other type; a null payload is passed on to
        // InitHistoryUI.
        ScRedGiftExchangeHistory ScOrders = (ScRedGiftExchangeHistory) arg.data;
        view.InitHistoryUI(ScOrders);
    }

    private void OnServerSystemError(IEvent obj) {
        ScSystemError error = (ScSystemError) obj.data;
        // A null payload shows nothing; otherwise the tip shows the fixed prefix followed by the
        // code in brackets.
        if (error != null) {
            view.ShowTipsText("系统错误 [" + error.code + "]");
        }
    }

    private void OnSocialUserConnection() {
        OnResetInfo();
    }

    private void OnSocialConnectSuccess() {
        view.ShowTipsText(R.strings.hb_connect_success);
    }
    
    private void OnSocialApiResultError(IEvent obj) {
        string errorInfo = (string) obj.data;
        // Null, empty or whitespace-only messages are ignored.
        if (!string.IsNullOrWhiteSpace(errorInfo)) {
            view.ShowTipsText(errorInfo);
        }
    }
}
