/*
 * Drives the gem exchange screen. It lists amount options as toggles, shows a balance, and turns
 * clicks into events on the context dispatcher. SetGemOptions fills the option group from server
 * data, and OnSubmitClick later reads back whichever option reports itself selected. Each showing
 * dispatches the on-screen rectangle of the NativeAd area so an ad can be placed over it.
 */
using System;
using Zalrevik;
using strange.extensions.context.api;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.UI;
namespace RedGift {
public class ExchangeGemView : RedGiftBaseView {
	public Button HistoryButton;
	public Button SubmitButton;
	public Button CloseButton;
	public Text BalanceText;
	public GameObject OptionGroup;
	public GameObject OptionPrefab;
	public ToggleGroup ToggleGroup;
    /// <summary>
    /// Its rectangle, converted to Android screen space, is the payload of NativeAdShowReq.
    /// </summary>
    public GameObject NativeAd;
    public Toggle RuleToggle;
    public Button RuleLinkButton;

    [Inject]
    public RedGiftProperties redGiftProperties { get; set; }
    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispatcher { get; set; }

    /// <summary>
    /// Must run before the buttons react. It also starts the screen with a zero balance and no
    /// options. Calling it twice would register every listener twice.
    /// </summary>
    public void Init() {
		SubmitButton.onClick.AddListener(OnSubmitClick);
        HistoryButton.onClick.AddListener(OnHistoryClick);
        CloseButton.onClick.AddListener(OnCloseClick);
        RuleLinkButton.onClick.AddListener(OnRuleLinkClick);

		SetBalance(0);
		SetGemOptions(new PsRedGiftGoodsOpt[0]);
	}

    void OnRuleLinkClick() {
        contextDispatcher.Dispatch(RedGiftEvents.ExchangeRuleLinkOpenReq);
    }

    protected override void OnViewShow() {
        ShowNativeAd();
    }

    public void ShowNativeAd() {
        // Needs an object tagged CanvasUI that has a Canvas. If none exists, the lookup returns
        // null and the next call throws.
        Canvas canvas = GameObject.FindGameObjectWithTag("CanvasUI").GetComponent<Canvas>();
        Rect screenRect = NativeAd.GetComponent<RectTransform>().GetRectInCanvas(canvas, Camera.main, GuiUtils.SpaceType.AndroidScreen);

        contextDispatcher.Dispatch(RedGiftEvents.NativeAdShowReq, screenRect);
    }

    public void HideNativeAd() {
        contextDispatcher.Dispatch(RedGiftEvents.NativeAdHideReq);
    }

    protected override void OnViewClosing() {
    }

    void OnHistoryClick() {
        contextDispatcher.Dispatch(RedGiftEvents.ExchangeOpenHistoryReq);
    }

    void OnSubmitClick() {
        // Stays -1 when no option is selected, and that -1 is still dispatched once the rule
        // toggle is on.
        double amount = -1;
        //获取已被选中的option
        for (int i = 0; i < OptionGroup.transform.childCount; i++) { 
            // Children are scanned in hierarchy order and the first selected one wins. Every child
            // must carry a GemOptionView, or this line throws.
            GemOptionView gemOptionView = OptionGroup.transform.GetChild(i).gameObject.GetComponent<GemOptionView>();
            if (gemOptionView.selected) {
                amount = gemOptionView.amount;
                break;
            }
        }

        // The selection is read before this check, but nothing is sent unless the rules toggle is
        // ticked, so the click then does nothing visible.
        if (!RuleToggle.isOn) {
            return;
        }
        // For the HbType100wx type only the amount is requested; any other type first opens the
        // input form carrying the amount.
        if (redGiftProperties.hbType == RedGift.HbType100wx) {
            contextDispatcher.Dispatch(RedGiftEvents.ExchangeGemOnlyAmountReq, amount);
        } else {
            contextDispatcher.Dispatch(RedGiftEvents.ExchangeInputOpenReq, amount);
        }
    }

    void WorldToLocal () {
        Camera camera = Camera.main;
        RectTransform rectTransform = (RectTransform)NativeAd.transform;
        Vector3 screenPos = camera.WorldToScreenPoint(rectTransform.position);
        Vector2 testVector2 = Vector2.zero;
        Canvas canvasUI = GameObject.FindGameObjectWithTag("CanvasUI").GetComponent<Canvas>();
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvasUI.GetComponent<RectTransform>(), screenPos, Camera.main, out testVector2);
        Vector2 mouseScreenPos = RectTransformUtility.WorldToScreenPoint(camera, Input.mousePosition);

        Vector2 screenSize = new Vector2(Screen.width, Screen.height);

        float testScale = canvasUI.scaleFactor;
        RectTransform rect = canvasUI.GetComponent<RectTransform>();
        var sizeDelta = rectTransform.sizeDelta;
        var rectLeftBottom = testVector2 - sizeDelta / 2;
        var rectRightTop = testVector2 + sizeDelta / 2;
        rectLeftBottom *= testScale;
        rectRightTop *= testScale;
        rectLeftBottom += screenSize / 2;
        rectRightTop += screenSize / 2;
        var screen = testVector2 * testScale;
        Debug.Log(String.Format("screenSize: {0}, screenPos : {1}, canvasSize : {2}, ", screenSize, screenPos, rect.sizeDelta) + String.Format("canvasPos : {0}, canvasPos2 : {1}", testVector2, screen));
        Debug.Log(String.Format("leftBottomPos: {0}, rightTopPos : {1}", rectLeftBottom, rectRightTop));
        Debug.Log(String.Format("leftBottomPos: {0}, rightTopPos : {1}", rectLeftBottom*testScale, rectRightTop*testScale));

        Debug.Log (String.Format ("mousePosition: {0}", Input.mousePosition));
        Debug.Log (String.Format ("mouseScreenPoint: {0}", mouseScreenPos));

    }

    Rect GetRect2(RectTransform rectTransform, Canvas canvas) {
        Vector2 canvasSize = canvas.GetComponent<RectTransform>().sizeDelta;
        float scale = canvas.scaleFactor;
        var anchorMin = canvasSize * rectTransform.anchorMin;
        var anchorMax = canvasSize * rectTransform.anchorMax;
        Vector2 leftBottom = (anchorMin) + rectTransform.offsetMin;
        Vector2 rightTop = (anchorMax) + rectTransform.offsetMax;
        leftBottom *= scale;
        rightTop *= scale;
        return new Rect(leftBottom, rightTop - leftBottom);
    }

    void OnCloseClick() {
        Hide();
    }

    public void SetBalance(double value) {
        // The N format adds group separators and the culture's default decimals, e.g. 1234.5 shows
        // as 1,234.50 under an en-US culture.
        BalanceText.text = String.Format("{0:N}", value);
    }

    //设置红包选项
    public void SetGemOptions(PsRedGiftGoodsOpt[] opts) {
        // Old options are removed before new ones are built, one prefab instance per entry. A null
        // array throws at opts.Length.
        GuiUtils.DestroyChildren(OptionGroup);

		for (int i = 0; i < opts.Length; i++)
		{
			var opt = opts[i];
			var gemOptionGo = Instantiate(OptionPrefab, OptionGroup.transform);
            var optionView = gemOptionGo.GetComponent<GemOptionView>();
			// Only the newbie badge depends on the option type; any type other than
			// OptionTypeNewBie leaves it hidden.
			optionView.SetNewbie(opt.type==RedGift.OptionTypeNewBie);
			optionView.SetAmount(opt.amount);
			// Joining the shared ToggleGroup lets at most one option be on at a time, which keeps
			// the first-selected scan in OnSubmitClick unambiguous.
			gemOptionGo.GetComponent<Toggle>().group = ToggleGroup;
		}
    }
}
}
