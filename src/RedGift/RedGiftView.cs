/*
 * Container view that holds references to every RedGift sub-view. RedGiftMediator uses these to
 * initialise the sub-views and drive them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RedGift
{
    public class RedGiftView : RedGiftBaseView
    {
        public AcceptView AcceptView;
        public RewardedView RewardedView;
        public ExchangeGemView ExchangeGemView;
        public ExchangeInputView ExchangeInputView;
        public ExchangeSuccView ExchangeSuccView;
        public ExchangeHistoryView ExchangeHistoryView;
        public WaitingIcon WaitingIcon;
        public ExchangeIcon ExchangeIcon;
        public RedGiftWechatView WechatView;

        public void Init()
        {
            // RedGiftMediator 负责初始化所有的子模块
        }

        /// <summary>
        /// Fills the gem view with four fixed options: one of type 1 for 10, and three of type 0
        /// for 20, 50 and 100.
        /// </summary>
        private void TestView()
        {
            var gemOpt = new PsRedGiftGoodsOpt
            {
                type = 1,
                amount = 10,
            };
            var gemOpt2 = new PsRedGiftGoodsOpt
            {
                type = 0,
                amount = 20,
            };
            var gemOpt3 = new PsRedGiftGoodsOpt
            {
                type = 0,
                amount = 50,
            };
            var gemOpt4 = new PsRedGiftGoodsOpt
            {
                type = 0,
                amount = 100,
            };
            var gemOpted = new List<PsRedGiftGoodsOpt>{gemOpt,gemOpt2,gemOpt3,gemOpt4};
            ExchangeGemView.SetGemOptions(gemOpted.ToArray());
        }
    }
}
