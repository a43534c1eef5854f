/*
 * Connects the arena view to context events and the arena manager. On registration it initializes
 * the five panels, lists them in viewList, closes them all and subscribes its handlers; later,
 * handlers open panels through TryOpenView and fill them from event data. An attack result starts
 * the guessing game, whose end event brings up the battle result from the manager's
 * lastAttackResult. A repeating tick forwards to the manager every ten seconds.
 */
using System.Collections.Generic;
using RedLottery;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace RedArena
{
    public class ArenaMediator : EventMediator
    {
        private ArenaView arenaView_;
        [Inject]
        public ArenaView arenaView
        {
            get { return arenaView_; }
            set
            {
                arenaView_ = value;
            }
        }

        private ArenaManager arenaManager_;
        [Inject]
        public ArenaManager arenaManager
        {
            get { return arenaManager_; }
            set
            {
                arenaManager_ = value;
            }
        }
        
        private Model model_;
        [Inject]
        public Model model
        {
            get { return model_; }
            set
            {
                model_ = value;
            }
        }
        
        public LotteryView lotteryView;


        public override void OnRegister()
        {
            // Each Init adds button listeners, so it must run only once per panel.
            arenaView.homeView.Init();
            arenaView.attackHistoryView.Init();
            arenaView.battleResultView.Init();
            arenaView.defenseNoticeView.Init();
            arenaView.guessingGameView.Init();

            viewList.Add(arenaView.homeView);
            viewList.Add(arenaView.attackHistoryView);
            viewList.Add (arenaView.battleResultView);
            viewList.Add(arenaView.defenseNoticeView);
            viewList.Add(arenaView.guessingGameView);

            arenaView.homeView.eventDispatcher.AddListener (ArenaBaseView.ViewOpen, () => {});

            // With no exception passed, every registered panel starts closed.
            TryCloseAllView ();

            dispatcher.AddListener(ArenaEventType.HomeOpenReq, OnHomeOpenReq);
            dispatcher.AddListener(ArenaEventType.DefenseRecordOpenReq, OnDefenseRecordOpenReq);
            dispatcher.AddListener(ArenaEventType.HistoryOpenReq, OnHistoryOpenReq);
            dispatcher.AddListener(ArenaEventType.OpenGuessingGame, OnOpenGuessingGame);
            dispatcher.AddListener(ArenaEventType.ArenaInfo, OnArenaInfo);
            dispatcher.AddListener(ArenaEventType.DefenseRecordNotice, OnDefenseRecordNotice);
            dispatcher.AddListener(ArenaEventType.AttackResult, OnAttackResult);
            dispatcher.AddListener(ArenaEventType.GuessingGameEnd, OnGuessingGameEnd);
            dispatcher.AddListener(ArenaEventType.SetArenaScale, SetScale);
            dispatcher.AddListener(ArenaEventType.SetRevangeActive, SetRevangeActive);
        }

        void Start()
        {
            // Called by method name: the first tick runs at once, then every ten seconds; the
            // null-conditional skips the call while no manager is set.
            InvokeRepeating("OnTick", 0f, 10f);
        }

        void OnTick()
        {
            arenaManager?.OnTick();
        }
        
        void OnHomeOpenReq() {
            Debug.LogFormat("[RedArena] OnHomeOpenReq.");
            TryOpenView(arenaView.homeView);
            ToponAdManager.Instance.hideBannerAd();
            // Home is opened and every other panel closed, and the banner is hidden, before fresh
            // arena data is requested.
            dispatcher.Dispatch(ArenaEventType.ArenaInfoReq);
        }
        
        void OnDefenseRecordOpenReq() {
            Debug.LogFormat("[RedArena] OnHomeOpenReq.");
            TryOpenView(arenaView.homeView);
            // Selected directly as well as through the tab toggle, because the toggle listener
            // fires only when the toggle actually changes.
            arenaView.homeView.SetViewStackSelectedIndex(1);
            arenaView.homeView.SetToggleIsEnemyToggle();
            dispatcher.Dispatch(ArenaEventType.ArenaInfoReq);
        }

        void OnHistoryOpenReq () {
            ToponAdManager.Instance.hideBannerAd();
            Debug.LogFormat("[RedArena] OnHistoryOpenReq.");
            TryOpenView (arenaView.attackHistoryView);
        }

        void OnArenaInfo(IEvent evt) {

            Debug.LogFormat("[RedArena] OnArenaInfo.");
            
            // The payload must be an ArenaInfo, otherwise the cast throws; one event fills both
            // the home panel and the attack history.
            var arenaInfo = (ArenaInfo)evt.data;

            arenaView.homeView.SetTicketNumber(arenaInfo.source.tickets);
            arenaView.homeView.SetAddTicketReady(arenaInfo.addTicketReadyDate);
            arenaView.homeView.SetTargetUsers(arenaInfo.targetUsers);
            arenaView.homeView.SetDefenseRecords(arenaInfo.defenseRecords);

            arenaView.attackHistoryView.SetAttackRecords(arenaInfo.attackRecords);
            arenaView.attackHistoryView.SetTotalAttacks(arenaInfo.source.totalAttacks);
        }

        void OnDefenseRecordNotice(IEvent evt) {
            Debug.LogFormat("[RedArena] OnDefenseRecordNotice.");

            var notice = (ArenaMemberInfo)evt.data;
            
            if (lotteryView == null)
            {
                // Searched for once, then cached in the public field.
                lotteryView = Object.FindObjectOfType<LotteryView>();
            }

            // Nothing happens unless the signal manager's isIosShowBox flag is set. The notice
            // opens over other panels, and only while neither the guessing game nor any lottery
            // panel is active.
            if (GameSignalManager.getInstance ().isIosShowBox) 
            {
                model.isCanFirstGetMyEatInfo = true;
                dispatcher.Dispatch ("UIController_Send_BallGetMyEat");
                if (!arenaView.guessingGameView.gameObject.activeInHierarchy && !lotteryView.ReturnAnyViewGameObjectActive())
                {
                    TryOpenView (arenaView.defenseNoticeView, false);
                    arenaView.defenseNoticeView.SetNotice (notice.displayUsername, notice.source.loss);
                }
            }
        }

        void OnAttackResult(IEvent evt) {
            Debug.LogFormat("[RedArena] OnAttackResult.");

            var result = ((ArenaMemberInfo)evt.data).source;
            
            // Any state other than a win is a loss.
            var isWin = result.state == ArenaConsts.MemberStateWin;

            // Opened over the current panels; StartNewGame fixes whether the coming rounds end in
            // a win or a loss.
            TryOpenView (arenaView.guessingGameView, false);
            arenaView.guessingGameView.StartNewGame (isWin);
        }

        void OnOpenGuessingGame () {
            TryOpenView (arenaView.guessingGameView, false);
        }

        void OnGuessingGameEnd (IEvent evt) {
            // Returns early when the manager holds no attack result; otherwise the battle result
            // opens over the current panels with the stored state and bonus.
            var result = arenaManager.lastAttackResult;
            if (result == null) {
                return;
            }

            TryOpenView (arenaView.battleResultView, false);
            arenaView.battleResultView.SetAmount (result.source.state, result.source.bonus);

            model.isCanFirstGetMyEatInfo = true;
            dispatcher.Dispatch ("UIController_Send_BallGetMyEat");
        }

        void TryOpenView(ArenaBaseView view, bool closeAll = true) {
            // The target opens before the others close, and the close loop skips it by reference.
            view.Open();
            if (closeAll) {
                TryCloseAllView(view);
            }
        }

        void TryCloseAllView(UnityEngine.Component exceptView = null) {
            foreach (var view in viewList) {
                // Null entries are skipped, including destroyed panels under Unity's object
                // equality.
                if (view != exceptView && view != null) {
                    view.Close();
                }
            }
        }

        List<ArenaBaseView> viewList = new List<ArenaBaseView>();

        public void SetScale(IEvent evt) {
            int i = (int)evt.data;
            // The payload must be a boxed int; a value of 2 doubles the notice's size on all three
            // axes.
            arenaView.defenseNoticeView.transform.localScale = new Vector3(i, i, i);
        }

        public void SetRevangeActive() {
            arenaView.homeView.SetRevengeActive();
        }
    }
}
