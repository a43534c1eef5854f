/*
 * Renders one quest row in a UIList: round, time window with state text, reward amount, number of
 * winners, a progress message and a join button. Assigning data only marks the row dirty, and the
 * next Update redraws it, so several assignments in one frame cost a single redraw. Clicking join
 * sends a join request on the context dispatcher without any quest data.
 */
using strange.extensions.dispatcher.api;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace RedLottery {
	public class QuestListItemView : MonoBehaviour, IItemRenderer {
		/// <summary>
		/// Indexed by the integer value of QuestState, so it needs an entry for every state value
		/// that can occur.
		/// </summary>
		[FormerlySerializedAs ("questStateSprites")]
		[SerializeField]
		private Sprite[] _questStateSprites;

		/// <summary>
		/// Three entries are read: 0 for a quest that is not running, 1 for running and not joined,
		/// and 2 for running and joined.
		/// </summary>
		[FormerlySerializedAs ("buttonStateSprites")]
		[SerializeField]
		private Sprite[] _buttonStateSprites;

		/// <summary>
		/// Indexed by QuestState like the state sprites, and used to colour the time text.
		/// </summary>
		[FormerlySerializedAs ("textStateColors")]
		[SerializeField]
		private Color[] _textStateColors;

		[FormerlySerializedAs ("joinButton")]
		[SerializeField]
		private Button _joinButton;

		[FormerlySerializedAs ("roundText")]
		[SerializeField]
		private Text _roundText;

		[FormerlySerializedAs ("timeText")]
		[SerializeField]
		private Text _timeText;

		[FormerlySerializedAs ("progressText")]
		[SerializeField]
		private Text _progressText;

		[FormerlySerializedAs ("questStateImage")]
		[SerializeField]
		private Image _questStateImage;

		[FormerlySerializedAs ("rewardCashText")]
		[SerializeField]
		private Text _rewardCashText;

		[FormerlySerializedAs ("userNumberText")]
		[SerializeField]
		private Text _userNumberText;

		private UserQuest _data;

		/// <summary>
		/// The value must be a UserQuest, because the cast throws for any other type.
		/// </summary>
		public object data {
			get { return this._data; }
			set {
				this._data = (UserQuest) value;
				m_DelayedUpdateVisuals = true;
			}
		}

		void Awake () {
			_joinButton.onClick.AddListener (OnJoinButtonClick);
		}

		private void OnJoinButtonClick () {
			var dispatcher = StrangeIocUtils.GetContextDispatcher ();
			dispatcher.Dispatch (LotteryEventType.UserQuestJoinReq);
		}

		/// <summary>
		/// Starts true; if no data has been set yet, the first redraw returns without touching the
		/// row.
		/// </summary>
		private bool m_DelayedUpdateVisuals = true;

		void Update () {
			if (m_DelayedUpdateVisuals) {
				m_DelayedUpdateVisuals = false;
				UpdateVisuals();
			}
		}

		/// <summary>
		/// Derives the button sprite, the button's enabled state and the progress message from the
		/// quest state, and only a running quest enables the button. A running quest that is not
		/// joined shows either the reached-condition text or the count still missing; for example,
		/// progressRemaining 3 puts 3 into that format. Any state other than the three handled
		/// keeps the defaults: sprite 0, button disabled and empty messages.
		/// </summary>
		private void UpdateVisuals() {
			if (_data == null)
			{
				return;
			}

			bool enableJoinButton = false;
			int buttonStateIdx = 0;
			string questStateMessage = "";
			string progressMessage = "";

			// 状态：可参与
			if (_data.questState == QuestState.NotStarted)
			{
				enableJoinButton = false;
				questStateMessage = "可参与";
				progressMessage = "";
			}
			// 状态：进行中
			else if (_data.questState == QuestState.Running)
			{
				enableJoinButton = true;
				questStateMessage = "正在进行";

				if (_data.IsJoined)
				{
					progressMessage = "等待开奖";
					buttonStateIdx = 2;
				}else
				{
					buttonStateIdx = 1;

					if (_data.IsProgressFinished)
					{
						progressMessage = "您已达成抽奖条件";
					}else{
						progressMessage = string.Format ("距离可参与还需领取{0}个红包"
								, _data.progressRemaining);
					}
				}
			}
			// 状态：已结束
			else if (_data.questState == QuestState.Finished)
			{
				enableJoinButton = false;
				questStateMessage = "已结束";

				if (_data.IsJoined)
				{
					progressMessage = "未中奖,请明天再来";
				}else{
					progressMessage = "未参与抽奖";
				}
			}

			Sprite buttonSprite = _buttonStateSprites [buttonStateIdx];

			_rewardCashText.text = string.Format ("{0}元"
					, _data.questRewardAmount);

			_userNumberText.text = string.Format ("{0}名"
					, _data.questRewardUserNumber);

			_roundText.text = string.Format ("t{0}h"
					, _data.questRoundNumber);

			// Both times are formatted as 24-hour HH:mm, followed directly by the state text.
			_timeText.text = string.Format ("{0:HH:mm}-{1:HH:mm}{2}"
					, _data.questBeginTime, _data.questEndTime,
					questStateMessage);

			_timeText.color = _textStateColors [(int)_data.questState];

			// This toggles the Button component itself, not its interactable flag.
			_joinButton.enabled = enableJoinButton;
			_joinButton.image.sprite = buttonSprite;
			_progressText.text = progressMessage;
			_questStateImage.sprite = _questStateSprites [(int)_data.questState];
		}

		void ShowButton()
		{
		}
	}
}
