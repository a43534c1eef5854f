/*
 * Integer codes for two record kinds, target and defense, and for three member states: idle, win
 * and loss.
 */
using UnityEngine;
using UnityEngine.UI;
using Zalrevik;

namespace RedArena
{
    public class ArenaConsts
    {
        public const int RecordTypeTarget = 1;
        public const int RecordTypeDefense = 2;

        public const int MemberStateIdle = 0;
        public const int MemberStateWin = 1;
        public const int MemberStateLoss = 2;
    }
}
