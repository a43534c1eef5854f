/*
 * Popup telling the player they were robbed. The two-argument SetNotice fills the pattern with a
 * name in slot {0} and a fixed-point amount in slot {1}. Closing also asks the home panel to show
 * its revenge tip, and the detail button requests the defense record tab.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RedArena
{
    public class DefenseNoticeView : ArenaBaseView
    {
        [SerializeField] private Button _closeButton;
        [SerializeField] private Button _detailButton;
        [SerializeField] private Text _noticeText;
        private string _noticePattern = "您在世界抢夺中被用户{0}抢走了{1:F}元";

        public void Init()
        {
            _closeButton.onClick.AddListener(OnCloseButtonClick);
            _detailButton.onClick.AddListener(OnDetailButtonClick);
            SetNotice ("");
        }

        public void SetNotice(object nickname, object number)
        {
            SetNotice (string.Format(_noticePattern, nickname, number));
        }
        
        public void SetNotice(string notice)
        {
            _noticeText.text = notice;
        }

        void OnCloseButtonClick()
        {
            Close();
            contextDispatcher.Dispatch(ArenaEventType.SetRevangeActive);
        }
        
        void OnDetailButtonClick()
        {
            contextDispatcher.Dispatch(ArenaEventType.DefenseRecordOpenReq);
        }
    }
}
