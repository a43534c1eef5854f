/*
 * List item that stores an ArenaMemberInfo; every assignment to data stores the value and then
 * calls OnDataChange, which reads it back. Assigning the same value again still triggers the call.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RedArena
{
    public class DefenseListItemView : MonoBehaviour
    {
        private Text _guessAmountText;
        private Text _stateText;
        private GameObject _stateIcon;
        private Button _itemButton;
        
        private ArenaMemberInfo _data;
        public ArenaMemberInfo data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
                OnDataChange();
            }
        }

        void OnDataChange()
        {
            var data = _data;
            
        }
    }
}
