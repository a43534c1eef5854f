/*
 * Plays the guessing mini-game shown after an attack. StartNewGame fixes the outcome and
 * StartRound resets the board. A toggle selection runs the round in GuessingGame and starts a
 * timed animation. The coroutine then either starts another round on a draw or closes the panel
 * and dispatches GuessingGameEnd. Toggles, arm sprites and result children are all indexed by the
 * integer values of their enums.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Toggle = UnityEngine.UI.Toggle;

namespace RedArena
{
    public class GuessingGameView : ArenaBaseView
    {
        /// <summary>
        /// Indexed by GuessingOptionType value, so the array order must match the enum order.
        /// </summary>
        [SerializeField] private Sprite[] _armSprites;

        [SerializeField] private float _attackingTime = 0.5f;
        [SerializeField] private float _resultShowingTime = 1f;

        [SerializeField] private GameObject _bottomBar;
        private Toggle[] _optionToggles; 
        private Button[] _optionButtons;
        [SerializeField] private GameObject _beginGroup;
        [SerializeField] private GameObject _battleResult;
        private GameObject[] _battleResultItems;
        [SerializeField] private Animation _attackAni;
        [SerializeField] private Image _meArmImage;
        [SerializeField] private Image _targetArmImage;

        private GuessingGame _game = new GuessingGame();

        public void Init()
        {
            _optionToggles = _bottomBar.GetComponentsInChildren<Toggle>();
            for (int i = 0; i < _optionToggles.Length; i++)
            {
                // Copied per iteration so each listener captures its own option; capturing the
                // loop variable i would give every listener its final value.
                var type = (GuessingOptionType)i;
                Debug.Log(i);
                _optionToggles[i].onValueChanged.AddListener((isOn) => {
                    if (isOn)
                    {
                        Debug.Log(type);
                        OnSelectOption(type);
                    }
                }
                );
            }

            _battleResultItems = new GameObject[_battleResult.transform.childCount];
            for (int i = 0; i < _battleResult.transform.childCount; i++)
            {
                _battleResultItems[i] = _battleResult.transform.GetChild(i).gameObject;
            }
            
            // Must follow the toggle lookup, because Reset iterates _optionToggles.
            Reset();
        }

        public void StartNewGame(bool isWin)
        {
            UnityEngine.Debug.Log(string.Format("[GuessingGameView] StartNewGame {0}", isWin));
            // A fresh game per attack resets the draw chance and all round state; StartRound then
            // replaces the Idle state with RoundStarted.
            _game = new GuessingGame();
            _game.state = GuessingGameState.Idle;
            _game.finalResult = isWin;
            StartRound();
        }
        
        void StartRound()
        {
            UnityEngine.Debug.Log("[GuessingGameView] StartRound");
            Reset();
            _game.state = GuessingGameState.RoundStarted;
            _battleResult.SetActive(false);
            _beginGroup.SetActive(true);
            // The bottom bar needs a CanvasGroup here, or GetComponent returns null.
            _bottomBar.GetComponent<CanvasGroup>().interactable = true;
        }
        
        void OnSelectOption(GuessingOptionType option)
        {
            UnityEngine.Debug.Log(string.Format("[GuessingGameView] OnSelectedOption {0}", option));
            // Blocks further selections while a round plays out; StartRound clears the guard after
            // a draw, and a win or loss keeps it until StartNewGame.
            if (_game.state == GuessingGameState.OptionSelected) {
                return;
            }

            _game.meOption = option;
            _game.OnSelectOption();
                        
            _beginGroup.SetActive(false);
            _bottomBar.GetComponent<CanvasGroup>().interactable = false;
            _meArmImage.gameObject.SetActive(true);
            _targetArmImage.gameObject.SetActive(true);
            
            _meArmImage.sprite = _armSprites[(int)_game.meOption];
            _meArmImage.SetNativeSize();
            _targetArmImage.sprite = _armSprites[(int)_game.targetOption];
            _targetArmImage.SetNativeSize();
            StartCoroutine(ArmatureCoroutine());
        }

        IEnumerator ArmatureCoroutine()
        {
            _attackAni.Play ();

            // The result shows about 0.8 seconds after the animation starts; 1.5 seconds later a
            // draw replays and any other result ends the game.
            yield return new WaitForSeconds (0.8f);

            ShowResultText(_game.attackResultInt);

            yield return new WaitForSeconds (1.5f);

            if (_game.attackResult == GuessingResult.Draw)
            {
                StartRound();
            }
            else
            {
                Close();
                contextDispatcher.Dispatch (ArenaEventType.GuessingGameEnd);
            }
        }

        void ShowResultText(int resultType)
        {
            UnityEngine.Debug.Log(string.Format("[GuessingGameView] ShowResultText {0}", resultType));
            _battleResult.SetActive(true);
            for (int i = 0; i < _battleResultItems.Length; i++)
            {
                // Child i of the result group shows result i, so the children must be ordered like
                // the GuessingResult values.
                _battleResultItems[i].SetActive(resultType == i);
            }
        }

        void Reset()
        {
            foreach (var toggle in _optionToggles)
            {
                // Clears toggles without firing their listeners, so a reset never triggers a
                // selection.
                toggle.SetIsOnWithoutNotify(false);
            }

            // Rewind and then Stop leave the animation at its start and not playing.
            _attackAni.Rewind();
            _attackAni.Stop();
            
            _beginGroup.SetActive(true);
            _battleResult.SetActive(false);
            _meArmImage.gameObject.SetActive(false);
            _targetArmImage.gameObject.SetActive(false);
        }
    }
}
