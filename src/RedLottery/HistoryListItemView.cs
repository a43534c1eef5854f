/*
 * Renders one history row for a UIList. The list assigns a UserQuest through data, and the next
 * Update writes its reward and end time into the two labels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

namespace RedLottery
{
    public class HistoryListItemView : MonoBehaviour, IItemRenderer
    {
        public void Awake()
        {
            _timeText.text = "";
            _rewardCashText.text = "";
        }
        
        [SerializeField, FormerlySerializedAs("timeText")]
        private Text _timeText;
        
        [SerializeField, FormerlySerializedAs("rewardCashText")]
        private Text _rewardCashText;

        private UserQuest _data;

        
        

        public object data
        {
            get { return _data; }
            set
            {
                _data = (UserQuest) value;
                // Drawing waits for Update, so the labels change at most once per frame however
                // often data is set. A value that is not a UserQuest throws at the cast above.
                m_DelayedUpdateVisuals = true;
            }
        }
        
        private void Update()
        {
            if (m_DelayedUpdateVisuals)
            {
                m_DelayedUpdateVisuals = false;
                UpdateVisuals();
            }
        }

        /// <summary>
        /// Starts true so the first Update also runs; with no data it returns early and the labels
        /// stay as Awake cleared them.
        /// </summary>
        private bool m_DelayedUpdateVisuals = true;

        void UpdateVisuals()
        {
            if (_data == null)
            {
                return;
            }
            _rewardCashText.text = string.Format("{0}元", _data.questRewardAmount);
            _timeText.text = string.Format("{0:MM月dd日HH时} 已开奖", _data.questEndTime);
        }

        private void RefreshTimeShow()
        {
        }
    }
}
