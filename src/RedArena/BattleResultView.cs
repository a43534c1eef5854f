/*
 * Shows a win or loss group and an amount after the guessing game; Init starts it in the loss
 * state with zero.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RedArena
{
    public class BattleResultView : ArenaBaseView
    {
        [SerializeField] private Button _closeButton;

        [SerializeField] private GameObject _lossGroup;
        [SerializeField] private GameObject _winGroup;

        [SerializeField] private Text _amountText;

        public void Init()
        {
            _closeButton.onClick.AddListener (OnCloseButtonClick);
            SetAmount(ArenaConsts.MemberStateLoss, 0);
        }

        public void SetAmount(int state, object amount)
        {
            // Only the win state shows the win group; every other state shows loss.
            bool isWin = state == ArenaConsts.MemberStateWin;
            _winGroup.SetActive(isWin);
            _lossGroup.SetActive(!isWin);
            // Fixed-point with the culture's default decimals, so 3.5 gives "+3.50" and the suffix
            // where two decimals are the default.
            _amountText.text = string.Format ("+{0:F}元", amount);
        }

        void OnCloseButtonClick()
        {
            Close();
        }
    }
}
