/*
 * Shows the history list. Init sets the row renderer, wires the close button and empties the list;
 * SetHistoryItems replaces all rows; closing asks for the home screen.
 */
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Serialization;

namespace RedLottery
{
    public class HistoryView : NoticeBasedView
    {

        [FormerlySerializedAs("closeButton"), SerializeField]
        private Button _closeButton;
        [FormerlySerializedAs("historyList"), SerializeField]
        private UIList _historyList;

        public void Init()
        {
            base.Init();
            
            // Every row the list creates will be a HistoryListItemView, which expects UserQuest
            // items.
            _historyList.itemRendererType = typeof(HistoryListItemView);

            _closeButton.onClick.AddListener(CloseButton_Clicked);
            _historyList.RemoveAll();
        }


        public void SetHistoryItems(System.Collections.IEnumerable coll)
        {
            _historyList.ReplaceAll(coll);
        }

        private void CloseButton_Clicked()
        {
            contextDispatcher.Dispatch(LotteryEventType.HomeOpenReq);
        }
    }
}
