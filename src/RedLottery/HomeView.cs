/*
 * Shows the lottery home screen: the user's quest list, a rotating winner notice and the user id
 * inherited from NoticeBasedView, plus close, history and rule buttons. The mediator pushes data
 * in through userQuests and UpdateUserQuest, which rebuild or patch the UIList. Button clicks go
 * out as events on the context dispatcher.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace RedLottery {

	/// <summary>
	/// Main view
	/// </summary>
	public class HomeView : NoticeBasedView {
		[FormerlySerializedAs ("closeButton")]
		[SerializeField]
		private Button _closeButton;

		[FormerlySerializedAs ("historyButton")]
		[SerializeField]
		private Button _historyButton;

		[FormerlySerializedAs ("ruleButton")]
		[SerializeField]
		private Button _ruleButton;

		[FormerlySerializedAs ("questItemList")]
		[SerializeField]
		private UIList _questItemList;

		private IEnumerable<UserQuest> _userQuests;

		/// <summary>
		/// Write-only. Assigning a list rebuilds every row, while assigning null keeps the rows
		/// already shown.
		/// </summary>
		public IList<UserQuest> userQuests {
			set {
				this._userQuests = value;
				ShowUserQuests ();
			}
		}

		/// <summary>
		/// The renderer type must be set before any ReplaceAll, because the list reads it to find
		/// the IItemRenderer on each new row. base.Init starts the notice rotation.
		/// </summary>
		public void Init () {
			base.Init ();
			_questItemList.itemRendererType = typeof (QuestListItemView);
			Reset ();
			_closeButton.onClick.AddListener (OnCloseButtonClick);
			_historyButton.onClick.AddListener (OnHistoryButtonClick);
			_ruleButton.onClick.AddListener (OnRuleButtonClick);
		}

		/// <summary>
		/// Clears both labels and removes all rows; it is only called from Init.
		/// </summary>
		private void Reset () {
			noticeText.text = "";
			userIdText.text = "";
			_questItemList.RemoveAll ();
		}

		private void ShowUserQuests () {
			if (this._userQuests != null) {
				_questItemList.ReplaceAll (this._userQuests);
			}
		}

		/// <summary>
		/// Patches only the row whose source item matches userQuest. If no list has been shown yet,
		/// or no row matches, nothing changes.
		/// </summary>
		public void UpdateUserQuest (UserQuest userQuest) {
			_questItemList.ReplaceItem (userQuest);
		}

		/// <summary>
		/// Closing from home reports 1 on SetRightUpCount_State, while the mediator reports 0 each
		/// time it opens a view.
		/// </summary>
		private void OnCloseButtonClick () {
			this.Close ();
			contextDispatcher.Dispatch ("SetRightUpCount_State", 1);
		}

		private void OnHistoryButtonClick () {
			contextDispatcher.Dispatch (LotteryEventType.HistoryOpenReq);
		}

		private void OnRuleButtonClick () {
			contextDispatcher.Dispatch (LotteryEventType.RuleOpenReq);
		}
	}
}
