/*
 * Shows one arena member as a list row and forwards attack clicks to the shared context
 * dispatcher. Assigning data refreshes every label and state icon at once.
 */
using Zalrevik.Mui;
using strange.extensions.context.impl;
using UnityEngine;
using UnityEngine.UI;

namespace RedArena
{
    public class TargetListItemView : MonoBehaviour, IItemRenderer
    {
        /// <summary>
        /// A null value passes the cast and UpdateUI returns early, so the row keeps its old text;
        /// any other type throws an invalid cast.
        /// </summary>
        public object data
        {
            get { return _data; }
            set
            {
                _data = (ArenaMemberInfo)value;
                UpdateUI();
            }
        }

        /// <summary>
        /// Any of these may be left unassigned, because UpdateUI skips each null reference.
        /// </summary>
        [SerializeField] Text _usernameText, _balanceText, _bonusText, _lossText;
        [SerializeField] GameObject _stateGroup;
        [SerializeField] Button _attackButton;

        ArenaMemberInfo _data;
        [SerializeField]
        int _recordType;

        void Awake()
        {
            if (_attackButton != null)
            {
                _attackButton.onClick.AddListener(OnAttackButtonClick);
            }
        }

        void UpdateUI()
        {
            if (_data == null)
            {
                return;
            }

            if (_usernameText != null)
            {
                _usernameText.text = $"用户{_data.displayUsername}";
            }

            if (_balanceText != null)
            {
                // F uses the current culture's decimal digits, so 12.5 shows as 12.50元 where that
                // count is two.
                _balanceText.text = $"{_data.source.balance:F}元";
            }

            if (_bonusText != null)
            {
                _bonusText.text = $"+{_data.source.bonus:F}元";
            }

            if (_lossText != null)
            {
                _lossText.text = $"-{_data.source.loss:F}元";
            }

            if (_stateGroup != null)
            {
                // Only the child whose index equals state stays active. For example, state 1 with
                // three children shows only the second, and a state outside the range hides them
                // all.
                for (int i = 0; i < _stateGroup.transform.childCount; i++)
                {
                    _stateGroup.transform.GetChild(i).gameObject.SetActive(i == _data.source.state);
                }
            }
        }

        private void OnAttackButtonClick()
        {
            // The payload order is record type, then member id.
            StrangeIocUtils.GetContextDispatcher().Dispatch(ArenaEventType.AttackReq,new object[] {_recordType,_data.source.id});
        }
    }
}
