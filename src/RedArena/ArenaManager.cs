using System;
using System.Linq;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace RedArena
{
    /// <summary>
    /// Keeps the current arena snapshot, polls the server until the first reply and then sends
    /// periodic heartbeats to find new raids.
    /// </summary>
    public class ArenaManager
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher eventDispatcher { get; set; }
        
        [Inject]
        public RenrerioMessageSender messageSender { get; set; }

        [Inject(RedGiftContextKeys.MESSAGE_DISPATCHER)]
        public IEventDispatcher messageDispatcher { get; set; }
        
        [Inject]
        public ArenaDataStore arenaDataStore { get; set; }
        
        [PostConstruct]
        public void Initialize()
        {
            messageDispatcher.AddListener(ArenaMessageType.redArena_getRedArena, redArena_getRedArena);
            messageDispatcher.AddListener(ArenaMessageType.redArena_attackTarget, redArena_attackTarget);
            messageDispatcher.AddListener(ArenaMessageType.redArena_checkHeartBeat, redArena_checkHeartBeat);
            messageDispatcher.AddListener(ArenaMessageType.redArena_addTicket, redArena_addTicket);
            messageDispatcher.AddListener(ArenaMessageType.redArena_getTargetUsers, redArena_getTargetUsers);
        }

        public bool isInitialized
        {
            // Becomes true after the first non-null arena reply and is never reset here.
            get { return _state > RunningState.Idle; }
        }

        /// <summary>
        /// Seconds between arena requests until the first reply arrives.
        /// </summary>
        private float _normalTime = 10;

        /// <summary>
        /// Seconds between heartbeats once initialized.
        /// </summary>
        private float _heartbeatTime = 600;
        
        private RunningState _state;

        private float _normalTickTime = 0;

        private float _heartbeatTickTime = 0;

        private ArenaInfo _curArena;

        private ArenaMemberInfo _lastAttackResult;

        public ArenaMemberInfo lastAttackResult
        {
            get { return _lastAttackResult; }
        }

        public void RequestArena()
        {
            messageSender.SendMessage(new CsArenaGetArena());
        }

        public void RequestAttack(int type, string recordId)
        {
            // Checked against the last snapshot, so requests with no arena loaded yet or no
            // tickets left are refused locally with a notice.
            if (_curArena == null || _curArena.source.tickets <= 0)
            {
                eventDispatcher.Dispatch(ArenaEventType.SpiNotice, "抢夺次数已用尽");
                return;
            }
            var cs = new CsArenaAttackTarget();
            cs.recordId = recordId;
            cs.recordType = type;
            messageSender.SendMessage(cs);
        }

        public void RequestAddTicket()
        {
            messageSender.SendMessage(new CsArenaAddTicket());
        }

        public void RequestRefreshTarget()
        {
            messageSender.SendMessage(new CsArenaGetTargetUsers {refreshFlag = 1});
        }

        public void RequestCheckHeartBeat()
        {
            messageSender.SendMessage(new CsArenaCheckHeartBeat());
        }


        #region protocol callback

        private void redArena_getRedArena(IEvent evt)
        {
            Debug.LogFormat("[RedArena] redArena_getRedArena {0}", evt.data);
            ScArenaGetArena sc = (ScArenaGetArena) evt.data;
            // Every reply carries a full arena snapshot, and all of them go through setupArena so
            // _curArena stays current.
            setupArena(sc.redArena);
        }

        private void redArena_attackTarget(IEvent evt)
        {
            Debug.LogFormat("[RedArena] redArena_attackTarget {0}", evt.data);
            ScArenaAttackTarget sc = (ScArenaAttackTarget) evt.data;
            setupArena(sc.redArena);

            var attackResult =  new ArenaMemberInfo(sc.attackTarget);
            _lastAttackResult = attackResult;
            eventDispatcher.Dispatch(ArenaEventType.AttackResult, attackResult);
        }

        private void redArena_checkHeartBeat(IEvent evt)
        {
            Debug.LogFormat("[RedArena] redArena_checkHeartBeat {0}", evt.data);
            ScArenaCheckHeartBeat sc = (ScArenaCheckHeartBeat) evt.data;
            setupArena(sc.redArena);

            // Only the last defense record is compared, so several raids between heartbeats
            // produce one notice.
            if (_curArena?.defenseRecords?.Count > 0)
            {
                var lastAttack = _curArena.defenseRecords.Last();
                if (!string.Equals(arenaDataStore.lastNoticeRecordId, lastAttack.id))
                {
                    // Stored before dispatching so the same record is not announced again even
                    // after a restart.
                    arenaDataStore.lastNoticeRecordId = lastAttack.id;
                    eventDispatcher.Dispatch(ArenaEventType.DefenseRecordNotice, lastAttack);
                }
            }
        }

        private void redArena_addTicket(IEvent evt)
        {
            Debug.LogFormat("[RedArena] redArena_addTicket {0}", evt.data);
            ScArenaAddTicket sc = (ScArenaAddTicket) evt.data;
            setupArena(sc.redArena);
        }

        private void redArena_getTargetUsers(IEvent evt)
        {
            Debug.LogFormat("[RedArena] redArena_getTargetUsers {0}", evt.data);
            ScArenaGetTargetUsers sc = (ScArenaGetTargetUsers)evt.data;
            setupArena(sc.redArena);
        }

        private void setupArena(PsArena arena)
        {
            // A reply with no arena keeps the previous snapshot and does not mark the manager
            // initialized.
            if (arena == null)
            {
                return;
            }

            _state = RunningState.Initialized;
            _curArena = new ArenaInfo(arena);
            eventDispatcher.Dispatch(ArenaEventType.ArenaInfo, _curArena);
        }

        #endregion

        /// <summary>
        /// Has to be called every frame by its owner; nothing is polled otherwise.
        /// </summary>
        public void OnTick()
        {
            tickNormal();
            tickHeartbeat();
        }

        private void tickNormal()
        {
            // Retries every 10 seconds until initialized, then stops for good.
            if (Time.time >= _normalTickTime && !isInitialized)
            {
                _normalTickTime = Time.time + _normalTime;
                RequestArena();
            }
        }

        private void tickHeartbeat()
        {
            // The first heartbeat goes out on the first tick after initialization, since
            // _heartbeatTickTime starts at 0.
            if (Time.time >= _heartbeatTickTime && isInitialized)
            {
                _heartbeatTickTime = Time.time + _heartbeatTime;
                RequestCheckHeartBeat();
            }
        }
    }
}
