/*
 * Home panel of the arena: tabs over a view stack of child groups, target and defense lists, a
 * ticket counter and an add-ticket button with a countdown. Data arrives through the public
 * setters, and user actions leave as requests on the context dispatcher. A repeating one-second
 * tick updates the add-ticket button from the stored ready time. Tab switches and
 * SetViewStackSelectedIndex both end in SetActiveChild.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zalrevik.Mui;
using UnityEngine;
using UnityEngine.UI;

namespace RedArena
{
    public class ArenaHomeView : ArenaBaseView
    {
        [SerializeField] private Button _closeButton;
        [SerializeField] private GameObject _tabBar;
        [SerializeField] private Toggle _targetUserTabBtn;

        [SerializeField] private GameObject _viewStack;
        [SerializeField] private UIList _targetUserList;
        [SerializeField] private UIList _defenseRecordList;
        [SerializeField] private Text _ticketText;
        [SerializeField] private Button _addTicketButton;
        private Text _addTicketButtonText;
        private Text _addTicketButtonTimeText;

        [SerializeField] private Button _refreshTargetButton;
        [SerializeField] private Button _historyButton;
        [SerializeField] private GameObject _emptyDefenseText;
        [SerializeField] private GameObject _enemyRevengeTip;


        public void Init()
        {
            Reset();

            // Passing true includes inactive children, since one of the two labels is hidden at
            // any time; in hierarchy order the first is the normal label and the second the
            // countdown.
            var texts = _addTicketButton.GetComponentsInChildren<Text>(true);
            _addTicketButtonText = texts[0];
            _addTicketButtonTimeText = texts[1];
            
            _closeButton.onClick.AddListener(OnCloseButtonClick);
            _historyButton.onClick.AddListener(OnHistoryButtonClick);
            _addTicketButton.onClick.AddListener(OnAddTicketButtonClick);
            _refreshTargetButton.onClick.AddListener(OnRefreshTargetButtonClick);

            var toggles = _tabBar.GetComponentsInChildren<Toggle>();
            foreach (var toggle in toggles)
            {
                // A tab's position in the tab bar is also its view stack child index; only a
                // toggle turning on switches the stack.
                var index = Array.IndexOf(toggles, toggle);
                toggle.onValueChanged.AddListener(
                    (isOn) => {
                        if (isOn)
                        {
                            SetViewStackSelectedIndex(index);
                        }
                    });
            }

            // Called by method name, so renaming AddTicketCountDownTick stops the countdown
            // without a compile error; it first runs after one second, then every second.
            InvokeRepeating("AddTicketCountDownTick", 1.0f, 1.0f);
        }

        public void SetTargetUsers(IList results)
        {
            _targetUserList.ReplaceAllInPlace(results);
        }
        public void SetDefenseRecords(IList results)
        {
            var defenseRecordList = new List<ArenaMemberInfo>();
            if (results != null)
            {
                // Records are added back to front, so [a, b, c] shows as [c, b, a]; the empty hint
                // follows the incoming list and appears for null or zero items.
                for (int i = results.Count - 1; i > -1; i--)
                {
                    defenseRecordList.Add((ArenaMemberInfo)results[i]);
                }
            }
            _defenseRecordList.ReplaceAllInPlace(defenseRecordList);
            bool isEmpty = results == null || results.Count == 0;
            _emptyDefenseText.SetActive(isEmpty);
        }
        public void SetTicketNumber(int count)
        {
            _ticketText.text = $"{count}";
        }

        private DateTime _addTicketReadyTime = DateTime.MinValue;
        public void SetAddTicketReady(DateTime time)
        {
            _addTicketReadyTime = time;
        }

        private void AddTicketCountDownTick()
        {
            // Compared with local time; the default MinValue ready time is always in the past, so
            // the button stays enabled until a ready time is set. Only the minutes and seconds
            // parts show: 90 seconds left reads "01:30", and 1 h 5 min 3 s reads "05:03".
            var delta = _addTicketReadyTime - DateTime.Now;
            if (delta.TotalSeconds > 0)
            {
                _addTicketButtonTimeText.gameObject.SetActive(true);
                _addTicketButtonText.gameObject.SetActive(false);
                _addTicketButton.interactable = false;
                _addTicketButtonTimeText.text = string.Format("{0:00}:{1:00}", delta.Minutes, delta.Seconds);
            }
            else
            {
                _addTicketButtonTimeText.gameObject.SetActive(false);
                _addTicketButtonText.gameObject.SetActive(true);
                _addTicketButton.interactable = true;
            }
        }

        private void Reset()
        {
            SetTicketNumber(0);
            _targetUserList.RemoveAll();
            _defenseRecordList.RemoveAll();
            // Only active toggles are found here, so index 0 is the first active tab; the explicit
            // stack selection below covers a toggle that was already on.
            _tabBar.GetComponentsInChildren<Toggle>()[0].isOn = true;
            
            SetViewStackSelectedIndex(0);
        }

        public void SetViewStackSelectedIndex(int i)
        {
            SetActiveChild(_viewStack, i);
        }

        public void SetToggleIsEnemyToggle()
        {
            _tabBar.GetComponentsInChildren<Toggle>()[1].isOn = true;
            _enemyRevengeTip.SetActive(false);
        }

        public void SetRevengeActive() {
            _enemyRevengeTip.SetActive(true);
        }

        void SetActiveChild(GameObject parent, int i) {
            for (var j = 0; j < parent.transform.childCount; j++) {
                parent.transform.GetChild(j).gameObject.SetActive(j == i);
                // Showing the child named "Group2" hides the revenge tip.
                if (j == i && parent.transform.GetChild(j).gameObject.name == "Group2") {
                    _enemyRevengeTip.SetActive(false);
                }
            }
            // An out-of-range i hides every child; the refresh button is shown only with the first
            // group.
            _refreshTargetButton.gameObject.SetActive(i == 0);
        }

        void OnCloseButtonClick()
        {
            Close();
            ToponAdManager.Instance.reshowBannerAd();
        }

        void OnHistoryButtonClick()
        {
            contextDispatcher.Dispatch(ArenaEventType.HistoryOpenReq);
        }

        void OnAddTicketButtonClick()
        {
            contextDispatcher.Dispatch(ArenaEventType.AddTicketReq);
        }

        void OnRefreshTargetButtonClick()
        {
            contextDispatcher.Dispatch(ArenaEventType.RefreshTargetReq);
        }
    }
}
