/*
 * Formats one exchange order row into three labels, each with a fixed prefix. SetAmount accepts
 * any object, and the N format applies only to numeric values, so a string amount passes through
 * unchanged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace RedGift {
public class ExchangeHistoryItemView : MonoBehaviour {
    public Text OrderNumText;
    public Text CreateDateText;
    public Text AmountText;

    public void Clear() {
        OrderNumText.text = "";
        CreateDateText.text = "";
        AmountText.text = "";
    }

    public void SetOrderNumber(string value) {
        OrderNumText.text = "订单号:" + value;
    }

    public void SetCreateDate(string value) {
        CreateDateText.text = "日期:" + value;
    }

    public void SetAmount(object value) {
        AmountText.text = String.Format("金额:{0:N}", value);
    }
}
}
