/*
 * Collects the payout account, real name and phone for an exchange of the amount last given to
 * SetAmount, then checks them. It dispatches either a Notice with an error string or an
 * ExchangeGemReq carrying the filled CsRedGiftExchange.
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
public class ExchangeInputView : RedGiftBaseView {
    public Button CloseButton;
	public Button SubmitButton;
	public Text AmountText;
	public Text AccountText;
	public Text RealNameText;
	public Text PhoneText;

    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispatcher { get; set; }

    /// <summary>
    /// Set only through SetAmount; until then, submissions carry 0.
    /// </summary>
    private double amount;

	public void Init() {
        CloseButton.onClick.AddListener(OnCloseClick);
		SubmitButton.onClick.AddListener(OnSubmitClick);
    }

	void OnSubmitClick() {
		var csRedGiftExchange = new CsRedGiftExchange();
		csRedGiftExchange.amount = amount;
		csRedGiftExchange.alipayAccount = AccountText.text;
		csRedGiftExchange.realName = RealNameText.text;
		csRedGiftExchange.mobilePhone = PhoneText.text;
		Debug.Log(String.Format("ExchangeInputView Submit: {0}", csRedGiftExchange));

		// Checks run in the order account, real name, phone, and only the first failure is
		// reported before returning.
		if (String.IsNullOrWhiteSpace(csRedGiftExchange.alipayAccount)) {
			contextDispatcher.Dispatch(RedGiftEvents.Notice, R.strings.exchange_account_error);
			return;
		}

		if (String.IsNullOrWhiteSpace(csRedGiftExchange.realName)) {
			contextDispatcher.Dispatch(RedGiftEvents.Notice, R.strings.exchange_real_name_error);
			return;
		}

		// Length counts raw characters, so a 10-character entry is rejected while any entry of 11
		// or more characters passes, digits or not.
		if (String.IsNullOrWhiteSpace(csRedGiftExchange.mobilePhone) || csRedGiftExchange.mobilePhone.Length<11) {
			contextDispatcher.Dispatch(RedGiftEvents.Notice, R.strings.exchange_phone_error);
			return;
		}

		contextDispatcher.Dispatch(RedGiftEvents.ExchangeGemReq, csRedGiftExchange);
	}

	void OnCloseClick() {
        Hide();
    }

	public void SetAmount(double value) {
        amount = value;
		AmountText.text = String.Format("提现金额：{0:N}元", value);
	}
}
}
