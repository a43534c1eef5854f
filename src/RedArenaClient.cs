/*
 * Arena client created by injection. After construction it listens for SpiNotice events on the
 * context dispatcher and dispatches CommandSetup to start arena setup. Each notice's data, cast to
 * string, is forwarded as a "TopUI_Tips" event.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using RedArena;

public class RedArenaClient
{
	[Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher dispatcher { get; set; }

    [Inject]
    public ArenaManager arenaManager { get; set; }
    
    [PostConstruct]
    public void Initialize()
    {
		dispatcher.AddListener(ArenaEventType.SpiNotice, OnSpiNotice);
		dispatcher.Dispatch(ArenaEventType.CommandSetup);

		Debug.Log("[RedArenaClient] Initialized.");
    }

	private void OnSpiNotice(IEvent evt)
    {
        // The cast throws if evt.data is not a string.
        dispatcher.Dispatch("TopUI_Tips", (string)evt.data);
	}

}
