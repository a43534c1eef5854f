/*
 * Base for panels that show the user's id and a scrolling notice of lottery winners. Init starts a
 * repeating five-second cycle: each cycle waits, slides the current notice up while fading it,
 * then shows the next winner sliding in from below. Winners rotate in list order and wrap to the
 * start. User ids in the notice are shown in hexadecimal with their middle digits masked.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace RedLottery {

	public abstract class NoticeBasedView : LotteryBaseView {
		[SerializeField]
		private Text _userIdText;

		[SerializeField]
		private Text _noticeText;

		private Vector3 _noticeTextStartPos;

		private IList<WinningUser> _winningUsers;

		private object _meUserId;

		public Text userIdText {
			get { return this._userIdText; }
			set { this._userIdText = value; }
		}

		public Text noticeText {
			get { return this._noticeText; }
			set { this._noticeText = value; }
		}

		/// <summary>
		/// Write-only. A new list resets the position, so the first winner appears at once instead
		/// of waiting for the next cycle.
		/// </summary>
		public IList<WinningUser> winningUsers {
			set {
				_winningUsers = value;
				_winningUserIdx = -1;
				ShowNextNotice ();
			}
		}

		/// <summary>
		/// InvokeRepeating calls HideAndShowNextNotice by name, so it must keep that name. The
		/// first call happens immediately, then every 5 seconds.
		/// </summary>
		public void Init () {
			_noticeTextStartPos = noticeText.rectTransform.anchoredPosition;
			InvokeRepeating ("HideAndShowNextNotice", 0f, 5f);
		}

		/// <summary>
		/// The notice text needs a CanvasGroup for the fade. Both tweens start after 1.5 s and last
		/// 0.5 s, moving the text to y = 71 and its alpha to 0. The callback then runs at 2 s,
		/// inside the 5 s repeat.
		/// </summary>
		public void HideAndShowNextNotice () {
			RectTransform noticeRectTransform = noticeText.GetComponent<RectTransform> ();
			CanvasGroup noticeCanvasGroup = noticeText.GetComponent<CanvasGroup> ();

			var sequence = DOTween.Sequence ();
			sequence.Insert (0, noticeRectTransform.DOAnchorPosY (71.0f, 0.5f).SetDelay (1.5f));
			sequence.Insert (0, noticeCanvasGroup.DOFade (0.0f, 0.5f).SetDelay (1.5f));
			sequence.AppendCallback (ShowNextNotice);
			sequence.Play ();
		}

		/// <summary>
		/// With three winners the index goes 0, 1, 2; on reaching 3 it is reset to 0 before
		/// reading, so the list wraps. Each notice is reset to full alpha, placed at y = -71 and
		/// slid to 0 over 0.5 s.
		/// </summary>
		private void ShowNextNotice () {
			if (_winningUsers == null || _winningUsers.Count == 0) {
				return;
			}

			if (_winningUserIdx < 0 || _winningUserIdx > _winningUsers.Count - 1) {
				_winningUserIdx = 0;
			}

			var winningUser = _winningUsers[_winningUserIdx];
			_winningUserIdx++;
			string format = "恭喜<color='#ffe74b'>{0}</color>获得<color='#ffe74b'>{1}元红包</color>";
			var uid = GetDisplayUserId (winningUser.userId);
			string message = string.Format (format, uid, winningUser.questRewardAmount);

			var noticeCanvasGroup = noticeText.GetComponent<CanvasGroup> ();

			noticeCanvasGroup.alpha = 1.0f;
			noticeText.text = message;
			noticeText.rectTransform.anchoredPosition = new Vector3 (0f, -71f);
			noticeText.rectTransform.DOAnchorPosY (0.0f, 0.5f);
		}

		/// <summary>
		/// 返回隐藏部分ID
		/// </summary>
		private string GetDisplayUserId (int userId) {

			// Keeps the first two and the last hex digit and puts one asterisk per hidden digit:
			// 305419896 is "12345678" and becomes "12*****8". Ids of three digits or fewer are
			// shown whole, so 255 stays "ff".
			string userIdStr = Convert.ToString (userId, 16);

			int displayedLeft = 2;

			int displayedRight = 1;

			int displayedLength = displayedLeft + displayedRight;

			if (userIdStr.Length > displayedLength) {

				string padding = string.Empty.PadLeft (userIdStr.Length - displayedLength, '*');

				return userIdStr.Substring (0, displayedLeft) + padding // 前 2 位
						+ userIdStr.Substring (userIdStr.Length - displayedRight);
			} else {
				return userIdStr;
			}

		}

		/// <summary>
		/// Setting this rewrites the user-id label immediately with the value's string form.
		/// </summary>
		public object meUserId {
			get { return this._meUserId; }
			set {
				this._meUserId = value;
				userIdText.text = string.Format ("我的ID:{0}", this._meUserId);
			}

		}
		int _winningUserIdx = -1;
	}
}
