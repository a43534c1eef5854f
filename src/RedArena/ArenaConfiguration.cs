/*
 * Registers the arena module with a Strange MVCS context: the view-to-mediator binding, the setup
 * command, three singletons, and the message types the network layer pairs for each arena request.
 * The call at the end resolves ArenaManager once. That builds it, and runs its PostConstruct
 * listener registration, as soon as the context is configured rather than on first injection.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using strange.extensions.context.impl;
using strange.extensions.context.api;
using strange.extensions.mediation.api;

namespace RedArena
{
    public class ArenaConfiguration
    {
        public void DoContextConfig(MVCSContext context)
        {
            var injectionBinder = context.injectionBinder;
            var mediationBinder = context.mediationBinder;
            var commandBinder = context.commandBinder;
            
            // Mediators
            mediationBinder.Bind<ArenaView>().To<ArenaMediator>();

            // Commands
            commandBinder.Bind(ArenaEventType.CommandSetup).To<ArenaCommand>();

            // Model & Services
            injectionBinder.Bind<ArenaManager>().ToSingleton();
            injectionBinder.Bind<ArenaProperties>().ToSingleton();
            injectionBinder.Bind<ArenaDataStore>().ToSingleton();
            
            // Each mapping ties a message name to the request type ArenaManager sends and to the
            // reply type its handler casts evt.data to, so each pair must match those handlers.
            var twoWayMessageMapping = injectionBinder.GetInstance<RedGift.TwoWayMessageMapping>();
            twoWayMessageMapping.AddMapping(ArenaMessageType.redArena_getRedArena, typeof(CsArenaGetArena), typeof(ScArenaGetArena));
            twoWayMessageMapping.AddMapping(ArenaMessageType.redArena_addTicket, typeof(CsArenaAddTicket), typeof(ScArenaAddTicket));
            twoWayMessageMapping.AddMapping(ArenaMessageType.redArena_getTargetUsers, typeof(CsArenaGetTargetUsers), typeof(ScArenaGetTargetUsers));
            twoWayMessageMapping.AddMapping(ArenaMessageType.redArena_attackTarget, typeof(CsArenaAttackTarget), typeof(ScArenaAttackTarget));
            twoWayMessageMapping.AddMapping(ArenaMessageType.redArena_checkHeartBeat, typeof(CsArenaCheckHeartBeat), typeof(ScArenaCheckHeartBeat));
            
            // Initialize
            context.injectionBinder.GetInstance<ArenaManager>();
        }
    }
}
