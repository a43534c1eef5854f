/*
 * StrangeIoC context for RedGift. It binds the listener and environment, applies the shared
 * configuration, and signals setup once bindings are complete.
 */
using Zalrevik;
using strange.extensions.context.impl;
using UnityEngine;

namespace RedGift
{
    public class RedGiftContext : MVCSContext
    {
        public RedGiftContext(MonoBehaviour contextView) : base(contextView)
        {
        }

        protected override void mapBindings()
        {
            // Registers LitJson custom importers ahead of the configuration step, which may parse
            // data.
            LitJsonUtils.RegisterCustomImporter();
            injectionBinder.Bind<IRedGiftListener>().To<ExampleRedGiftListener>();
            IEnvironment env = Env.sharedInstance;
            injectionBinder.Bind<IEnvironment>().ToValue(env);
            new RedGiftConfiguration().DoContextConfig(this);
        }

        protected override void postBindings()
        {
            base.postBindings();
            // Sent after the base post-binding work, so command handlers see a fully bound
            // container.
            dispatcher.Dispatch(RedGiftEvents.CommandSetup);
        }

        private void MapBundlesAndLocales()
        {
        }
    }
}
