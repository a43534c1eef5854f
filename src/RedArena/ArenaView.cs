/*
 * Holds inspector-assigned references to the five arena panels and exposes each through a
 * read-only property. The mediator receives this view by injection and reaches every panel through
 * these getters, so a panel left unassigned in the inspector comes back as null there.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace RedArena
{
    public class ArenaView : View
    {
        [SerializeField] private ArenaHomeView _homeView;
        public ArenaHomeView homeView{
            get { return _homeView; }
        }

        [SerializeField] private AttackHistoryView _attackHistoryView;
        public AttackHistoryView attackHistoryView {
            get { return _attackHistoryView; }
        }
        
        [SerializeField] private DefenseNoticeView _defenseNoticeView;
        public DefenseNoticeView defenseNoticeView
        {
            get { return _defenseNoticeView; }
        }
        
        [SerializeField] private BattleResultView _battleResultView;
        public BattleResultView battleResultView
        {
            get { return _battleResultView; }
        }
        
        [SerializeField] private GuessingGameView _guessingGameView;
        public GuessingGameView guessingGameView {
            get { return _guessingGameView; }
        }
    }
}
