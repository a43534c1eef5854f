/*
 * Holds a single float constant, GuessingDrawChance, set to 0.3.
 */
using UnityEngine;
using UnityEngine.UI;
using Zalrevik;

namespace RedArena
{
    public class ArenaProperties
    {
        public const float GuessingDrawChance = 0.3f;
    }
}
