/*
 * Rules panel whose title and body come from the message source under fixed keys. Init must run
 * after the context has bound MessageSourceAccessor, because it resolves it through
 * StrangeIocUtils. The close button sends the user back to home.
 */
using Zalrevik;
using UnityEngine;
using UnityEngine.UI;

namespace RedLottery {
	public class RuleView : LotteryBaseView {

		[SerializeField]
		private Button _closeButton;

		[SerializeField]
		private Text _titleText;

		[SerializeField]
		private Text _bodyText;

		private string _title;

		private string _body;

		public string title {
			get { return this._title; }
			set {
				this._title = value;
				_titleText.text = this._title;
			}
		}

		public string body {
			get { return this._body; }
			set {
				this._body = value;
				_bodyText.text = this._body;
			}
		}

		public void Init () {
			_closeButton.onClick.AddListener (OnCloseButtonClick);
			var service = StrangeIocUtils.GetInstance<MessageSourceAccessor>();
			title = service.GetMessage("RedLottery.RuleTitle");
			body = service.GetMessage("RedLottery.RuleBody");
		}

		private void OnCloseButtonClick () {
			contextDispatcher.Dispatch (LotteryEventType.HomeOpenReq);
		}
	}
}
