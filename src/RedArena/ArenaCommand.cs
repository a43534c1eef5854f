/*
 * Wires the arena's request events to ArenaManager calls, putting ticket and target-refresh
 * requests behind a rewarded ad. Execute runs on the setup event, keeps the command alive and
 * registers five listeners on the dispatcher. Each handler then forwards to the injected manager,
 * which sends the server message.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using Zalrevik;

namespace RedArena
{
    public class ArenaCommand : EventCommand
    {
        [Inject]
        public ArenaManager arenaManager { get; set; }

        [Inject]
        public IAdsService adsService { get; set; }

        public override void Execute()
        {
            // Retain keeps the command from being released when Execute returns, so the listeners
            // below keep a live target.
            Retain();
            
            dispatcher.AddListener(ArenaEventType.ArenaInfoReq, OnArenaInfoReq);
            dispatcher.AddListener(ArenaEventType.AttackReq, OnAttackReq);
            dispatcher.AddListener(ArenaEventType.RefreshTargetReq, OnRefreshTargetReq);
            dispatcher.AddListener(ArenaEventType.AddTicketReq, OnAddTicketReq);
            dispatcher.AddListener(ArenaEventType.CheckHeartBeatReq, OnCheckHeartBeatReq);
            
            Debug.LogFormat("[RedArena] ArenaCommand Initialized.");
        }

        private void OnAddTicketReq()
        {
            Debug.LogFormat("[RedArena] OnAddTicketReq.");
            // The add-ticket request is sent only from the callback handed to ShowRewarded, not
            // right after the ad is shown.
            adsService.ShowRewarded("RedArena.AddTicket", () =>
            {
                arenaManager.RequestAddTicket();
            });
        }

        private void OnRefreshTargetReq()
        {
            Debug.LogFormat("[RedArena] OnRefreshTargetReq.");
            adsService.ShowRewarded("RedArena.RefreshTarget", () =>
            {
                arenaManager.RequestRefreshTarget();
            });
        }

        private void OnAttackReq(IEvent evt)
        {
            Debug.LogFormat("[RedArena] OnAttackReq.");
            // The event data must be an object array with the record type as an int at index 0 and
            // the record id as a string at index 1, or the casts fail.
            object[] datas = (object[]) evt.data;
            arenaManager.RequestAttack((int)datas[0], (string)datas[1]);
        }

        private void OnArenaInfoReq()
        {
            Debug.LogFormat("[RedArena] OnArenaInfoReq.");
            arenaManager.RequestArena();
        }

        private void OnCheckHeartBeatReq()
        {
            arenaManager.RequestCheckHeartBeat();
        }
    }
}
