/*
 * Attack history panel: a record list and a total-attacks line built from a pattern with the count
 * in slot {0}. Its close button requests the home panel instead of closing itself.
 */
using System.Collections;
using Zalrevik.Mui;
using UnityEngine;
using UnityEngine.UI;

namespace RedArena
{
    public class AttackHistoryView : ArenaBaseView
    {
        [SerializeField] private Button _closeButton;
        [SerializeField] private UIList _attackRecordList;
        [SerializeField] private Text _noticeText;
        private string _noticePattern = "抢夺成功总次数:{0}";

        [Inject]
        public ArenaDataStore arenaDataStore { get; set; }
        
        public void Init()
        {
            Reset();
            _closeButton.onClick.AddListener(OnCloseButtonClick);
        }

        public void SetAttackRecords(IList results)
        {
            _attackRecordList.ReplaceAllInPlace(results);
        }

        public void SetTotalAttacks(object number)
        {
            _noticeText.text = string.Format(_noticePattern, number);
        }
        
        private void Reset()
        {
            _attackRecordList.RemoveAll();
            SetTotalAttacks(0);
        }

        void OnCloseButtonClick()
        {
            // The mediator's home handler then opens home and closes this panel in its close-all
            // pass.
            contextDispatcher.Dispatch(ArenaEventType.HomeOpenReq);
        }
    }
}
