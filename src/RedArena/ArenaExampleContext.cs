/*
 * Configures the arena's dependency bindings and then starts it up. mapBindings binds the
 * environment, ads service and model, lets two configuration objects add their own bindings, and
 * logs SpiNotice events; postBindings then dispatches CommandSetup.
 */
using strange.extensions.command.api;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace RedArena
{
    public class ArenaExampleContext : MVCSContext
    {
        public ArenaExampleContext(MonoBehaviour view) : base(view)
        {
        }

        protected override void mapBindings()
        {
            base.mapBindings();

            Zalrevik.LitJsonUtils.RegisterCustomImporter();
            
            var zalrevikEnv = Zalrevik.Env.sharedInstance;
            injectionBinder.Bind<Zalrevik.IEnvironment>().ToValue(zalrevikEnv);
            injectionBinder.Bind<IAdsService>().To<FreeAdsService>();
            // Resolving right away makes the ads service get constructed during setup; the
            // returned instance is discarded.
            injectionBinder.GetInstance<IAdsService>();
            injectionBinder.Bind<Model>().ToSingleton();
          
            new RedGift.RedGiftConfiguration().DoContextConfig(this);
            new ArenaConfiguration().DoContextConfig(this);
            injectionBinder.GetInstance<IEventDispatcher>(ContextKeys.CONTEXT_DISPATCHER).AddListener(ArenaEventType.SpiNotice, (IEvent e) =>
            {
                UnityEngine.Debug.Log("ArenaEventType.SpiNotice" + e.data);
            });

        }

        protected override void postBindings()
        {
            // Runs after mapBindings, so commands mapped by both configurations are registered
            // before CommandSetup fires.
            dispatcher.Dispatch(ArenaEventType.CommandSetup);
        }

    }

}
