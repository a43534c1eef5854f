/*
 * Welcome panel with two buttons: enter requests the home view, and close hides the panel and
 * reports 1 on SetRightUpCount_State. The close button stays hidden for a delay after every open.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace RedLottery {
	public class WelcomeView : LotteryBaseView {

		[FormerlySerializedAs ("enterButton")]
		[SerializeField]
		private Button _enterButton;

		[FormerlySerializedAs ("closeButton")]
		[SerializeField]
		private Button _closeButton;

		public void Init () {
			_closeButton.onClick.AddListener (OnCloseButtonClick);
			_enterButton.onClick.AddListener (OnEnterButtonClick);
		}

		/// <summary>
		/// Invoke calls ShowGiveUpButton by name after LotteryProperties.GiveUpButtonShowDelayTime
		/// seconds. Each open hides the close button again and schedules a new reveal.
		/// </summary>
		protected override void OnOpen()  
		{ 
			_closeButton.gameObject.SetActive (false);
			Invoke ("ShowGiveUpButton", LotteryProperties.GiveUpButtonShowDelayTime);
    	}

		private void ShowGiveUpButton () {
			_closeButton.gameObject.SetActive (true);
		}

		private void OnCloseButtonClick () {
			this.Close ();
			contextDispatcher.Dispatch ("SetRightUpCount_State", 1);
		}

		private void OnEnterButtonClick () {
			contextDispatcher.Dispatch (LotteryEventType.HomeOpenReq);
		}
	}
}
