/*
 * Runs the withdrawal screen as a StrangeIoC view. Init resolves every widget by hierarchy path
 * and attaches click handlers, and the handlers turn user actions into string events on the
 * injected dispatcher. Callers push data back in through the internal methods: TriangleItemInfo
 * builds or refreshes the option rows, and ResetChoiceItem records the picked row in choiceNumInt,
 * which UserInfoNameTextInit later uses to show the chosen amount. The input panel and the success
 * panel sit on top of the main view, so the close button shuts them one layer at a time. A social
 * section switches between a connect button and a profile whose avatar is downloaded by a
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zalrevik;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class BoxTxUIView : View
{
    /// <summary>
    /// Events are dispatched as plain strings, so each listener must use exactly these values.
    /// </summary>
    internal const string Event_OnClickCloseBtn = "Event_OnClickCloseBtn";
    internal const string Event_ResetInfo = "Event_ResetInfo";
    internal const string Event_OnClickHistoryBtn = "Event_OnClickHistoryBtn";
    internal const string Event_OnClickGetNowCoinBtn = "Event_OnClickGetNowCoinBtn";
    internal const string Event_OnClickLookUserRule = "Event_OnClickLookUserRule";
    internal const string Event_OnClickSendOrderBtn = "Event_OnClickSendOrderBtn";
    internal const string Event_SetArenaStateOFF = "Event_SetArenaStateOFF";
    internal const string Event_SetArenaStateON = "Event_SetArenaStateON";

    internal const string Event_OnClickConnectSocial = "Event_OnClickConnectSocial";

    GameObject CloseBtnUI;

    GameObject itemObj;
    GameObject itemCon;
    /// <summary>
    /// Init overwrites this with a parsed hex color, so a value set in the Inspector only lasts
    /// until Init runs.
    /// </summary>
    public Color choiceTextUIColor;         // 在外面可以设置 UI 颜色
    Color noChoiceTextColor;
    /// <summary>
    /// This is an index into wallet.withdrawalOpts. TriangleItemInfo sets it back to 0, and
    /// UserInfoNameTextInit reads the option amount at this index.
    /// </summary>
    public int choiceNumInt = 0;
    GameObject agreeRuleUIBtn;
    GameObject curTriangleUINumText;
    GameObject nowCoinHistoryBtn;
    GameObject getNowCoinBtn;
    GameObject tipsTextFabs;
    GameObject tipsTextCon;
    GameObject userRuleBtn;

    // 提交info
    GameObject inputInfoCon;
    GameObject inputConNameText;              // 里面带参文字提示
    public GameObject NumNumInput;
    public GameObject nameInput;
    public GameObject phoneNumInput;
    GameObject sendOrderBtn;

    // 提交成功界面
    GameObject succViewGetSuccCon;
    GameObject succViewOrderNumText;       // 展示上去的订单号
    GameObject succViewAccountTitle;        // 标题显示
    GameObject succViewSmallNumNumText;       // 账号显示
    GameObject succViewExplain1;
    GameObject succViewExplain2;

    GameObject historyCon;         // 点击历史记录后
    GameObject historyBg;
    GameObject historyItem;
    GameObject historyCloseBtn;
    GameObject historyNoTipsText;
    GameObject historyScroll;
    GameObject historyContent;


    /// <summary>
    /// Init and every click handler dispatch through this, so injection must finish before the view
    /// is used.
    /// </summary>
    [Inject] public IEventDispatcher dispatcher { get; set; }

    /// <summary>
    /// Must run before any other member is used, because every cached field is resolved here by a
    /// fixed path. Find returns null for a missing child, so a renamed node throws at the following
    /// .gameObject access. Click handling is attached by adding a Button component to each target
    /// object at runtime.
    /// </summary>
    internal void Init()
    {
        // 设置控件颜色
        ColorUtility.TryParseHtmlString("#F57D20", out choiceTextUIColor);
        ColorUtility.TryParseHtmlString("#87501A", out noChoiceTextColor);
        // 获取prefabs
        tipsTextFabs = Util.GetObjPrefabs("TipsText", "MyPrefabs/TopUI/TipsText");
        historyItem = Util.GetObjPrefabs("TriangleHistoryItem", "MyPrefabs/TriangleUI/TriangleHistoryItem");
        // 获取UI控件
        CloseBtnUI = gameObject.transform.Find("ScreenAdaption_Triangle_LeftUp").Find("BackBtn").gameObject;

        GameObject TriUI = gameObject.transform.Find("ScreenAdaption_Triangle_Center").gameObject;
        curTriangleUINumText = TriUI.transform.Find("TriangleNumCon").Find("CurTriangleNumText").gameObject;
        //
        itemCon = TriUI.transform.Find("WithdrawOptions/Scroll View").Find("Viewport").Find("Content").gameObject;
        agreeRuleUIBtn = TriUI.transform.Find("UserRuleCon").Find("RightBg").gameObject;
        nowCoinHistoryBtn = TriUI.transform.Find("TriangleNumCon").Find("TriangleHistory").gameObject;
        getNowCoinBtn = TriUI.transform.Find("GetBtn").gameObject;
        tipsTextCon = TriUI.transform.Find("TipsCon").gameObject;
        userRuleBtn = TriUI.transform.Find("UserRuleCon").Find("RuleBtn").gameObject;
        //
        inputInfoCon = TriUI.transform.Find("InfoCon").gameObject;
        inputConNameText = inputInfoCon.transform.Find("Name").gameObject;
        NumNumInput = inputInfoCon.transform.Find("DownBg").Find("NumNum").gameObject;
        nameInput = inputInfoCon.transform.Find("DownBg").Find("TrueName").gameObject;
        phoneNumInput = inputInfoCon.transform.Find("DownBg").Find("PhoneNum").gameObject;
        sendOrderBtn = inputInfoCon.transform.Find("SureBtn").gameObject;
        //
        succViewGetSuccCon = TriUI.transform.Find("GetSuccCon").gameObject;
        succViewOrderNumText = succViewGetSuccCon.transform.Find("CenterBg").Find("YourOderNumText").gameObject;
        succViewAccountTitle = succViewGetSuccCon.transform.Find("CenterBg").Find("zhifu").gameObject;
        succViewSmallNumNumText = succViewGetSuccCon.transform.Find("CenterBg").Find("SmallNumNumText").gameObject;
        succViewExplain1 = succViewGetSuccCon.transform.Find("DownBg/Explain1").gameObject;
        succViewExplain2 = succViewGetSuccCon.transform.Find("DownBg/Explain2").gameObject;
        // 调整 社交账户绑定 的显示 由文本替换为图片+文字 这样剔除掉部分语言多个图片
        this.SetAlipayChoice();
        //
        historyCon = gameObject.transform.Find("ScreenAdaption_Triangle_Center_History").Find("HistooryCon").gameObject;
        historyBg = gameObject.transform.Find("HistoryBg").gameObject;
        historyCloseBtn = historyCon.transform.Find("CloseBtn").gameObject;
        historyNoTipsText = historyCon.transform.Find("NoHistoryTipsText").gameObject;
        historyScroll = historyCon.transform.Find("ValueBg").Find("Scroll View").gameObject;
        historyContent = historyScroll.transform.Find("Viewport").Find("Content").gameObject;
        // 获取Prefabs
        itemObj = Util.GetObjPrefabs("TriangleItem", "MyPrefabs/TriangleUI/TriangleItem");
        // 关闭按钮监听
        CloseBtnUI.AddComponent<Button>().onClick.AddListener(OnClickCloseBtn);
        // 点击用户协议按钮
        agreeRuleUIBtn.AddComponent<Button>().onClick.AddListener(OnClickAgreeRuleBtn);
        // 点击查看记录按钮
        nowCoinHistoryBtn.AddComponent<Button>().onClick.AddListener(OnClickNowCoinHistoryBtn);
        // 点击提现
        getNowCoinBtn.AddComponent<Button>().onClick.AddListener(OnClickGetNowCoinBtn);
        // 点击查看用户协议
        userRuleBtn.AddComponent<Button>().onClick.AddListener(OnClickLookUserRuleBtn);
        // 点击确定支付宝账户
        sendOrderBtn.AddComponent<Button>().onClick.AddListener(OnClickSendOrderBtn);
        // 点击关闭历史记录的按钮
        historyCloseBtn.AddComponent<Button>().onClick.AddListener(OnClickHistoryCloseBtn);

        // 清空item UI
        Zalrevik.GuiUtils.DestroyChildren(itemCon);

        // socialUserProfile comes from the Inspector, and its children must be named "nickname"
        // and "imageUrl".
        this.socialUserNickname = socialUserProfile.transform.Find("nickname").GetComponent<Text>();
        this.socialUserImage = socialUserProfile.transform.Find("imageUrl").GetComponent<RawImage>();
        // The screen starts in the not-connected state with hb3Channel and hb3Account hidden until
        // a caller changes them.
        SetSocialState(false);
        SetSocialUserEnabled(false);
        this.connectSocialButton.onClick.AddListener(OnClickConnectSocial);
    }

    public override void ShowVisible(bool flag)
    {
        base.ShowVisible(flag);
        // On show, Event_ResetInfo asks for fresh data before the native ad is cleared and the
        // arena state is switched off.
        if (flag == true)
        {
            dispatcher.Dispatch(Event_ResetInfo);
        }
        if (flag == true) 
        {
            ToponAdManager.Instance.CleanNativeAdView();
            dispatcher.Dispatch(Event_SetArenaStateOFF);

            // The early return keeps the hide branch below from running when the view is shown.
            return;
        }

        // On hide, the arena state is switched back on. If the BoxGiftUI panel under the
        // CanvasUI-tagged object is active, its native ad is shown again.
        dispatcher.Dispatch(Event_SetArenaStateON);

            if (GameObject.FindGameObjectWithTag("CanvasUI").transform.Find("BoxGiftUI").gameObject.activeSelf)
            {
                var adCon = GameObject.FindGameObjectWithTag("CanvasUI").transform.Find("BoxGiftUI").Find("BoxGiftUICenter").Find("DownCon").Find("ADCon").Find("bg").Find("adBg").gameObject;
                var mCanvas = GameObject.FindGameObjectWithTag("CanvasUI").GetComponent<Canvas>();
                // The adBg rect is converted with Camera.main into AndroidScreen space, so
                // ShowNativeAd places the ad over that area.
                var targetRect = GuiUtils.GetRectInCanvas(adCon.GetComponent<RectTransform>(), mCanvas, Camera.main, GuiUtils.SpaceType.AndroidScreen);
                ToponAdManager.Instance.ShowNativeAd(EventSource.BoxConNative, targetRect);
            }

    }


    /// <summary>
    /// Closes the topmost layer first: the success panel, then the input panel. Only when neither
    /// is open does it dispatch Event_OnClickCloseBtn. Example: with both panels open, the first
    /// two presses close them and the third leaves the screen.
    /// </summary>
    void OnClickCloseBtn()
    {
        if (succViewGetSuccCon.activeSelf == true)
        {
            succViewGetSuccCon.SetActive(false);
            return;
        }
        if (inputInfoCon.activeSelf == true)
        {
            inputInfoCon.SetActive(false);
            return;
        }
        dispatcher.Dispatch(Event_OnClickCloseBtn);
    }

    /// <summary>
    /// The option list is built once from withdrawalOpts. Later calls reuse the existing children
    /// by index and hide the rows past a shorter list, so the option count must not grow between
    /// calls or the server list and the UI rows fall out of step. Type 0 is a plain option and
    /// type 1 shows the new-user badge.
    /// </summary>
    internal void TriangleItemInfo(RedGift.ScRedGiftBag info)
    {
        // The balance is written to the NumText sibling of the cached CurTriangleNumText, not to
        // the cached object itself.
        curTriangleUINumText.transform.parent.Find("NumText").GetComponent<Text>().text = info.wallet.balance.ToString();
        // 有则改之,无则生成
        if (itemCon.transform.childCount <= 0)
        {
            // 先生成 根据具体数据
            for (int i = 0; i < info.wallet.withdrawalOpts.Count; i++)
            {
                RedGift.PsRedGiftGoodsOpt itemS = info.wallet.withdrawalOpts[i];
                GameObject item = GameObject.Instantiate(itemObj);
                // 生成后挂载脚本 和 设置 UI

                item.transform.Find("TriangleLevelText").GetComponent<I18nedText>().SetParams(itemS.amount.ToString());
                // A type other than 0 or 1 keeps the prefab's default state for these children.
                if (itemS.type == 0)
                {
                    item.transform.Find("NewUserTips").gameObject.SetActive(false);
                    item.transform.Find("Bg").gameObject.SetActive(false);
                    item.transform.Find("TriangleLevelText").GetComponent<Text>().color = noChoiceTextColor;
                    item.transform.Find("ChoiceImg").gameObject.SetActive(false);
                }
                else if (itemS.type == 1)
                {
                    item.transform.Find("NewUserTips").gameObject.SetActive(true);
                    item.transform.Find("Bg").gameObject.SetActive(true);
                    item.transform.Find("TriangleLevelText").GetComponent<Text>().color = choiceTextUIColor;
                    item.transform.Find("ChoiceImg").gameObject.SetActive(false);
                }
                // 2 父容器
                item.transform.SetParent(itemCon.transform);
                // Z is set to 0 after reparenting so that the row stays on the canvas plane.
                item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, 0);
                // SetParent keeps the world scale, so the scale is reset here to match the
                // container.
                item.transform.localScale = Vector3.one;
                // 挂载脚本
                item.AddComponent<BoxTxItem>().id = i;

            }
        }
        else
        {
            // 有则修改数据
            for (int i = 0; i < itemCon.transform.childCount; i++)
            {
                itemCon.transform.GetChild(i).gameObject.SetActive(i < info.wallet.withdrawalOpts.Count);
                if (i >= info.wallet.withdrawalOpts.Count) continue;
                // Every reused row is reset to unselected. The block after the loop then marks row
                // 0.
                itemCon.transform.GetChild(i).transform.Find("Bg").gameObject.SetActive(false);
                itemCon.transform.GetChild(i).transform.Find("TriangleLevelText").GetComponent<I18nedText>().SetParams(info.wallet.withdrawalOpts[i].amount.ToString());
                itemCon.transform.GetChild(i).transform.Find("TriangleLevelText").GetComponent<Text>().color = noChoiceTextColor;
                itemCon.transform.GetChild(i).transform.Find("ChoiceImg").gameObject.SetActive(false);

                if (info.wallet.withdrawalOpts[i].type == 0)
                {
                    itemCon.transform.GetChild(i).transform.Find("NewUserTips").gameObject.SetActive(false);
                }
                else if (info.wallet.withdrawalOpts[i].type == 1)
                {
                    itemCon.transform.GetChild(i).transform.Find("NewUserTips").gameObject.SetActive(true);
                }
            }
        }

        // 让第一次进来默认选中第一项
        itemCon.transform.GetChild(0).transform.Find("Bg").gameObject.SetActive(true);
        itemCon.transform.GetChild(0).transform.Find("TriangleLevelText").GetComponent<Text>().color = choiceTextUIColor;
        itemCon.transform.GetChild(0).transform.Find("ChoiceImg").gameObject.SetActive(true);
        // The selection goes back to the first row each time data is applied, including after an
        // order succeeds through SetWithdrawalInfo.
        choiceNumInt = 0;
    }

    /// <summary>
    /// Only rows whose BoxTxItem id differs from the given id are cleared; the matching row is left
    /// as it is. Ids are the row indices assigned in TriangleItemInfo, so choiceNumInt also works
    /// as the withdrawalOpts index. Every child must carry a BoxTxItem component.
    /// </summary>
    public void ResetChoiceItem(int id)
    {
        for (int i = 0; i < itemCon.transform.childCount; i++)
        {
            if (itemCon.transform.GetChild(i).GetComponent<BoxTxItem>().id != id)
            {
                itemCon.transform.GetChild(i).transform.Find("Bg").gameObject.SetActive(false);
                itemCon.transform.GetChild(i).transform.Find("TriangleLevelText").GetComponent<Text>().color = noChoiceTextColor;
                itemCon.transform.GetChild(i).transform.Find("ChoiceImg").gameObject.SetActive(false);
            }
        }

        // 记录选中ID
        choiceNumInt = id;

    }

    void OnClickAgreeRuleBtn()
    {
        // The active state of the Right child serves as the agreement flag. Each click flips it,
        // and OnClickGetNowCoinBtn reads it.
        agreeRuleUIBtn.transform.Find("Right").gameObject.SetActive(!agreeRuleUIBtn.transform.Find("Right").gameObject.activeSelf);
    }

    void OnClickNowCoinHistoryBtn()
    {
        // 查看历史提现记录（发送请求获取数据）
        dispatcher.Dispatch(Event_OnClickHistoryBtn);
    }

    void OnClickGetNowCoinBtn()
    {
        // A withdrawal is only requested while the agreement is ticked. Otherwise the
        // Triangle_Agree tip is shown.
        if (agreeRuleUIBtn.transform.Find("Right").gameObject.activeSelf)
        {
            dispatcher.Dispatch(Event_OnClickGetNowCoinBtn);

        }
        else
        {
            ShowTipsText("Triangle_Agree");
        }
    }

    // 生成提示文本
    internal void ShowTipsText(string text)
    {
        // Each call creates its own tip instance, so several tips can be on screen at once. The
        // text is a key passed to I18nedText.SetMessage.
        GameObject temp = GameObject.Instantiate(tipsTextFabs);
        temp.GetComponent<I18nedText>().SetMessage(text, null);
        temp.transform.SetParent(tipsTextCon.transform);
        temp.transform.localScale = Vector3.one;
        temp.transform.localPosition = Vector3.zero;
        // Moves the tip to (0,1,0) over 1.2 seconds. iTween then calls TipsOver by name on this
        // view's gameObject and passes the tip, which is destroyed there.
        iTween.MoveTo(temp, iTween.Hash(
                "position", new Vector3(0, 1, 0),
                "easetype", iTween.EaseType.easeInQuad,
                "time", 1.2f,
                "oncomplete", "TipsOver",
                "oncompleteparams", temp,
                "oncompletetarget", gameObject
            ));
        temp.GetComponent<Animation>().Play();
    }

    /// <summary>
    /// iTween finds this method by its name string, so renaming it would leave every tip
    /// undestroyed.
    /// </summary>
    void TipsOver(GameObject temp)
    {
        Destroy(temp);
    }

    void OnClickLookUserRuleBtn()
    {
        // 查看用户协议
        dispatcher.Dispatch(Event_OnClickLookUserRule);
    }

    // 数据初始化
    internal void UserInfoNameTextInit(Model model)
    {
        // Opens the input panel and shows the amount of the selected option. choiceNumInt must be
        // a valid index into model.myEat.wallet.withdrawalOpts. All three fields are cleared and
        // their placeholders enabled again.
        inputInfoCon.SetActive(true);
        inputConNameText.GetComponent<I18nedText>().SetParams(model.myEat.wallet.withdrawalOpts[choiceNumInt].amount);
        NumNumInput.transform.Find("Placeholder").GetComponent<Text>().enabled = true;
        NumNumInput.GetComponent<InputField>().text = "";
        nameInput.transform.Find("Placeholder").GetComponent<Text>().enabled = true;
        nameInput.GetComponent<InputField>().text = "";
        phoneNumInput.transform.Find("Placeholder").GetComponent<Text>().enabled = true;
        phoneNumInput.GetComponent<InputField>().text = "";
    }

    void OnClickSendOrderBtn()
    {
        // The checks run in order. The first one that fails shows a single tip and stops, so only
        // one message appears per press.
        if (NumNumInput.GetComponent<InputField>().text == "")
        {
            ShowTipsText("Triangle_PleaseInputNumNum");
            return;
        }
        if (nameInput.GetComponent<InputField>().text == "")
        {
            ShowTipsText("Triangle_PleaseInputName");
            return;
        }
        if (phoneNumInput.GetComponent<InputField>().text == "")
        {
            ShowTipsText("Triangle_PleaseInputPhoneNum");
            return;
        }

        // Only the length is checked: 10 characters are rejected, and 11 or more pass whatever the
        // characters are.
        if (phoneNumInput.GetComponent<InputField>().text.Length < 11)
        {
            ShowTipsText("Triangle_TruePhoneNum");
            return;
        }
        dispatcher.Dispatch(Event_OnClickSendOrderBtn);
    }

    // 初始化支付宝选项
    internal void SetAlipayChoice(bool IsSetWeChatChoice = false)
    {
        // Both string arrays line up by index with choiceObjs, so each must keep four entries in
        // the same order.
        string[] textStrs = new string[] { "CashUI_Zhifu", "CashUI_ZhifuNum", "CashUI_GetExplain1", "CashUI_GetExplain2" };
        string[] wechatStrs = new string[] { "CashUI_Wx_Zhifu", "CashUI_Wx_ZhifuNum", "CashUI_Wx_GetExplain1", "CashUI_Wx_GetExplain2" };
        GameObject[] choiceObjs = new GameObject[] { succViewAccountTitle, succViewSmallNumNumText, succViewExplain1, succViewExplain2 };
        string[] Strs = IsSetWeChatChoice ? wechatStrs : textStrs;
        for (int i = 0; i < choiceObjs.Length; ++i)
        {
            // The ?. operator skips any object that has no I18nedText component.
            choiceObjs[i].GetComponent<I18nedText>()?.SetMessage(Strs[i]);
        }
        // 第二版调整
        succViewAccountTitle.SetActive(!IsSetWeChatChoice);
        // When IsSetWeChatChoice is true, the account title and the account line are both hidden,
        // and only the two explanation texts stay visible.
        succViewSmallNumNumText.SetActive(!IsSetWeChatChoice);
    }

    // 修改提现订单信息UI
    internal void SetWithdrawalInfo(RedGift.PsRedGiftGemOrder OrderInfo, Model model)
    {
        // Shows the success panel and closes the input panel. TriangleItemInfo then redraws the
        // rows from model.myEat, which also resets the selection to row 0. A null order id or
        // account is shown as an empty string.
        succViewGetSuccCon.SetActive(true);

        inputInfoCon.SetActive(false);
        TriangleItemInfo(model.myEat);
        succViewOrderNumText.GetComponent<Text>().text = (OrderInfo.id ?? "");    // 设置显示上去的 提现id 号
        succViewSmallNumNumText.GetComponent<I18nedText>().SetParams(OrderInfo.alipayAccount ?? "");    // 账号
    }

    // 初始化提现历史记录界面
    internal void InitHistoryUI(RedGift.ScRedGiftExchangeHistory data)
    {
        historyBg.SetActive(true);
        historyCon.SetActive(true);

        // 如果没数据则显示 提示文字无数据
        if (data.orders.Count == 0)
        {
            // With no orders, only the tip text is shown and the list is left untouched.
            historyNoTipsText.SetActive(true);
            historyScroll.SetActive(false);
            return;
        }
        historyNoTipsText.SetActive(false);
        historyScroll.SetActive(true);

        // 如果有数据则实例化 item 数据
        // 与parent的相对位置不变
        Vector3 tempPos = historyContent.GetComponent<RectTransform>().localPosition;
        // Setting y to 0 scrolls the list back to the top on every open.
        tempPos.y = 0;
        historyContent.GetComponent<RectTransform>().localPosition = tempPos;

        // 据具体数目来调整content的矩形大小,item高度为170
        Vector2 tempVec = historyContent.GetComponent<RectTransform>().sizeDelta;
        // Each row is 170 high, with a 20 gap between rows. For example, 3 orders give 3*170 +
        // 2*20 = 550, and 1 order gives 170.
        tempVec.y = data.orders.Count * 170 + (data.orders.Count - 1) * 20;
        historyContent.GetComponent<RectTransform>().sizeDelta = tempVec;
        // 根据数目设置 滑动组件是否点用
        if (data.orders.Count < 3)
        {
            historyScroll.GetComponent<ScrollRect>().vertical = false;
        }
        else
        {
            historyScroll.GetComponent<ScrollRect>().vertical = true;
        }


        for (int j = 0; j < historyContent.transform.childCount; j++)
        {
            // Destroy is deferred to the end of the frame, so childCount stays the same during
            // this loop, and the old rows disappear after the new ones are added.
            Destroy(historyContent.transform.GetChild(j).gameObject);
        }

        for (int i = 0; i < data.orders.Count; i++)
        {
            GameObject temp = GameObject.Instantiate(historyItem);
            // Assigning transform.parent keeps the world pose, which is why the scale is reset to
            // one below.
            temp.transform.parent = historyContent.transform;   // 设置父物体后 position 跟 rotation 不变 scale会自动变化
            temp.transform.Find("BgUp").Find("OrderNumText").GetComponent<I18nedText>().SetParams(data.orders[i].id.ToString());
            temp.transform.Find("BgDown").Find("DateText").GetComponent<I18nedText>().SetParams(data.orders[i].createdAt.ToString());
            temp.transform.Find("BgDown").Find("NowCoinNumText").GetComponent<I18nedText>().SetParams(data.orders[i].amount.ToString());
            temp.transform.localScale = Vector3.one;
        }
    }

    // 点击关闭历史记录界面
    void OnClickHistoryCloseBtn()
    {
        // Only hides the history panel. Its rows stay until the next InitHistoryUI rebuilds them.
        historyBg.SetActive(false);
        historyCon.SetActive(false);
    }

    // ----------------------------------------------
    // Social
    // ----------------------------------------------
    [SerializeField]
    private GameObject hb3Channel, hb3Account, withdrawOptions;

   
/// <summary>
/// Must be assigned in the Inspector before Init, which reads the nickname and image components
/// from it.
/// </summary>
[SerializeField]
GameObject socialUserProfile;
Text socialUserNickname;
RawImage socialUserImage;


    /// <summary>
    /// When connected, the connect button is hidden, the profile is shown, the nickname is set and
    /// the avatar download starts. When not connected, the profile is only hidden, so the old
    /// nickname and image stay on it.
    /// </summary>
    public void SetSocialState(bool isConnected, string name = null, string imageUrl = null)
    {

        if (isConnected)
        {
            connectSocialButton.gameObject.SetActive(false);
            socialUserProfile.SetActive(true);
            socialUserNickname.text = name ?? "";
            SetSocialUserImageUrl(imageUrl);
        }
        else
        {
            connectSocialButton.gameObject.SetActive(true);
            socialUserProfile.SetActive(false);
        }
    }

    public void SetSocialUserImageUrl(string imageUrl)
    {
        // A coroutine cannot start on an inactive object, so while the view is hidden the avatar
        // is simply not loaded.
        if (this.gameObject.activeInHierarchy)
            StartCoroutine(SetSocialUserImageUrlEnumerator(imageUrl));
    }
    IEnumerator SetSocialUserImageUrlEnumerator(string imageUrl)
    {
        var www = new WWW(imageUrl);
        yield return www;
        // On any download error, the current texture is kept. The request is disposed either way.
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            var texture = www.texture;
            this.socialUserImage.texture = texture;
        }
        www.Dispose();
    }

    public void SetSocialUserEnabled(bool isEnabled)
    {
        // hb3Channel and hb3Account always switch together. withdrawOptions is not changed here.
        hb3Channel.SetActive(isEnabled);
        hb3Account.SetActive(isEnabled);
    }

    /// <summary>
    /// Assigned in the Inspector. Init attaches OnClickConnectSocial to it.
    /// </summary>
    [SerializeField]
    Button connectSocialButton;

    void OnClickConnectSocial()
    {
        dispatcher.Dispatch(Event_OnClickConnectSocial);
    }
}
