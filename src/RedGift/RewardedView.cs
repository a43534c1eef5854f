/*
 * Unity view shown after a red packet reward. It displays the reward and wallet balance, shows a
 * native ad placed over its NativeAd placeholder, and lets the player close it or move on to the
 * gem exchange.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.UI;

namespace RedGift
{
    public class RewardedView : RedGiftBaseView
    {
        public Button ExchangeButton;
        public Button CloseButton;
        
        public Text RewardAmountText;  //奖励的红包额度
        public Text BalanceAmountText; //钱包余额额度
        public GameObject NativeAd;
        
        private IEventDispatcher _ctxDispatcher;

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher contextDispatcher
        {
            get { return _ctxDispatcher; }
            set { _ctxDispatcher = value; }
        }

        public void Init()
        {
            ExchangeButton.onClick.AddListener(ExchangeButtonClick);
            CloseButton.onClick.AddListener(CloseButtonClick);
        }

        /// <summary>
        /// Hook that the base view runs on show. The ad is requested each time the view appears.
        /// </summary>
        protected override void OnViewShow()
        {
            ShowNativeAd();
        }

        protected override void OnViewClosing()
        {
        }
        
        public void ShowNativeAd()
        {
            // Requires a GameObject tagged CanvasUI that carries a Canvas. The placeholder's rect
            // is converted into Android screen space, so the ad layer can be positioned over it.
            var canvas = GameObject.FindGameObjectWithTag("CanvasUI").GetComponent<Canvas>();
            Rect rect = Zalrevik.GuiUtils.GetRectInCanvas(NativeAd.GetComponent<RectTransform>(), canvas, Camera.main, Zalrevik.GuiUtils.SpaceType.AndroidScreen);
            contextDispatcher.Dispatch(RedGiftEvents.NativeAdShowReq, rect);
        }

        public void HideNativeAd()
        {
            contextDispatcher.Dispatch(RedGiftEvents.NativeAdHideReq);
        }

        private void CloseButtonClick()
        {
            // Only hides this view; the mediator listens for this view's ViewClosing event to hide
            // the ad and forward the close.
            Hide();
        }

        private void ExchangeButtonClick()
        {
            // Goes through the mediator's OnExchangeGemOpenReq, so the sign-in check and the
            // closing of other views apply.
            contextDispatcher.Dispatch(RedGiftEvents.ExchangeGemOpenReq);
        }

        public void SetRewardAmount(double amount)
        {
            // The N format uses group separators and two decimals, so 1234.5 becomes "1,234.50元"
            // in an English culture.
            RewardAmountText.text = $"{amount:N}元";
        }

        public void SetBalanceAmount(double amount)
        {
            BalanceAmountText.text = $"当前余额{amount:N}元";
        }
    }
}
