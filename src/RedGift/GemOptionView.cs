/*
 * One selectable amount option whose selected flag and checkmark icon follow its Toggle through
 * onValueChanged. ExchangeGemView reads selected and amount back on submit.
 */
using System;
using Zalrevik;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace RedGift {
public class GemOptionView : MonoBehaviour, ISelectHandler, IDeselectHandler {
	public Toggle Toggle;
	public Text Text;
    public GameObject SelectedIcon;
    public GameObject NewbieIcon;

    public bool selected { get; set; }
    public double amount { get; set; }

    /// <summary>
    /// For an active prefab, Awake runs inside Instantiate, so these resets happen before SetNewbie
    /// and SetAmount and do not undo them.
    /// </summary>
    void Awake() {
        Toggle.onValueChanged.AddListener(ToggleListener);

		SetNewbie(false);
		SetSelected(false);
	}

    void ToggleListener(bool outcome) {
        SetSelected(outcome);
    }

    public void SetNewbie(bool isNewbie) {
        NewbieIcon.SetActive(isNewbie);
    }

    /// <summary>
    /// Calling this directly updates the flag and icon but does not change Toggle.isOn.
    /// </summary>
    public void SetSelected(bool isSelected) {
        selected = isSelected;
        SelectedIcon.SetActive(isSelected);
    }

    public void OnSelect(BaseEventData eventData) {
    }

    public void OnDeselect(BaseEventData eventData) {
    }

    public void SetAmount(double value) {
        amount = value;
        Text.text = String.Format("{0:N}元", value);
    }
}
}
