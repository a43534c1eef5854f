/*
 * State of one guessing round. OnSelectOption picks Draw with probability drawChance and otherwise
 * the preset finalResult, then derives the opponent's option from the player's.
 */
using UnityEngine;

namespace RedArena
{
    public class GuessingGame
    {
        public GuessingGameState state;
        public GuessingOptionType meOption;
        public GuessingOptionType targetOption;
        public GuessingResult attackResult;
        public bool finalResult;
        public float drawChance = ArenaProperties.GuessingDrawChance;

        public int attackResultInt
        {
            get { return (int)attackResult; }
        }

        public void OnSelectOption()
        {
            state = GuessingGameState.OptionSelected;
            // With drawChance 0.2, a roll of 0.1 gives Draw and a roll of 0.5 gives Win or Loss
            // from finalResult.
            if (Random.Range(0f, 1f) < drawChance)
            {
                attackResult = GuessingResult.Draw;
            }
            else
            {
                attackResult = finalResult ? GuessingResult.Win : GuessingResult.Loss;
            }
            targetOption = GetOptionByResult(meOption, attackResult);
            Debug.Log("[GuessingGame] " + Zalrevik.ObjectUtils.ToStringReflection(this));
        }

        public GuessingOptionType GetOptionByResult(GuessingOptionType option, GuessingResult result)
        {
            int index = (int)option;
            if (result == GuessingResult.Win)
            {
                index--;
            }
            else if (result == GuessingResult.Loss)
            {
                index++;
            }
            // Adding 3 keeps the index non-negative before the modulo, because C# % keeps the
            // sign. Option 0 with Win gives -1, then 2; with Loss it gives 1; a draw keeps 0.
            index += 3;
            index %= 3;
            return (GuessingOptionType)index;
        }
    }
}
