/*
 * Sets up the red gift module in a context. It builds and binds the properties, runs the network
 * setup, and binds the view, command and managers. It then creates the manager at once, attaches
 * an optional listener, and exposes that same manager as IGpvOptionManager. Properties come from
 * an injected environment when one is bound, plus device metadata and application data.
 */
using System;
using Zalrevik;
using strange.extensions.command.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using strange.framework.api;
using UnityEngine;


namespace RedGift
{
    public class RedGiftConfiguration
    {
        public void DoContextConfig(MVCSContext context)
        {
            ICrossContextInjectionBinder injectionBinder = context.injectionBinder;
            IMediationBinder mediationBinder = context.mediationBinder;
            ICommandBinder commandBinder = context.commandBinder;

            // Bound before the manager is created below, because the manager's PostConstruct reads
            // redGiftEnabled from it.
            RedGiftProperties redGiftProperties = BuildRedGiftProperties(injectionBinder);
            injectionBinder.Bind<RedGiftProperties>().ToValue(redGiftProperties);
        
            NetworkConfiguration networkConfiguration = new NetworkConfiguration();
            networkConfiguration.DoContextConfig(context);
        
            // bind view and mediator
            mediationBinder.Bind<RedGiftView>().To<RedGiftMediator>();
            commandBinder.Bind(RedGiftEvents.CommandSetup).To<RedGiftCommand>();
            injectionBinder.Bind<RedGiftManager>().ToSingleton();
            injectionBinder.Bind<RedGiftWechatManager>().ToSingleton();

            // Resolving here runs the manager's PostConstruct now, which registers its event
            // listeners when the module is enabled.
            RedGiftManager redGiftManager = injectionBinder.GetInstance<RedGiftManager>();
            // The listener is optional; without a binding the field stays null and the manager
            // skips or defaults its listener calls.
            if (injectionBinder.GetBinding<IRedGiftListener>() != null)
            {
                redGiftManager.redGiftListener = injectionBinder.GetInstance<IRedGiftListener>();
            }

            injectionBinder.Bind<IGpvOptionManager>().ToValue(redGiftManager);
        }

        private RedGiftProperties BuildRedGiftProperties(IInjectionBinder injectionBinder) {
            RedGiftProperties redGiftProperties = new RedGiftProperties();

            if (injectionBinder.GetBinding<IEnvironment>() != null)
            {
                IEnvironment environment = injectionBinder.GetInstance<IEnvironment>();
                redGiftProperties.hbType = environment.GetProperty<int>("red-gift.hb-type");
                redGiftProperties.providerAndroid = environment.GetProperty("red-gift.provider-android");
                redGiftProperties.providerIos = environment.GetProperty("red-gift.provider-ios");
                redGiftProperties.gpvOptionGameId = environment.GetProperty("red-gift.gpv-game-id");
                // Enabled only when the value is exactly 1; with no environment bound,
                // redGiftEnabled keeps its default of false.
                redGiftProperties.redGiftEnabled = environment.GetProperty<int>("red-gift.enabled") == 1;
            }

            // Overwrites any hbType read from the environment above with the metadata value, or
            // with 2 when none is found.
            redGiftProperties.hbType = GetMetaHbType();
            redGiftProperties.runtimePlatform = GetRuntimePlatform();
            
            redGiftProperties.versionName = Application.version;
            
            Debug.Log("[RedGift] redGiftProperties = " + ObjectUtils.ToStringReflection(redGiftProperties));
            return redGiftProperties;
        }

        private string GetRuntimePlatform() {
            if (Application.platform == RuntimePlatform.IPhonePlayer) {
                return "ios";
            } else if (Application.platform == RuntimePlatform.Android) {
                return "android";
            } else {
                // Every other platform, the editor included, reports as windows.
                return "windows";
            }
        }

        private static int GetMetaHbType() {
            string hbTypeStr = AndroidUtils.GetMetaDataValue("renrerio.hb-type");
            // Falls back to 2 when the metadata is missing, empty or not an integer: "3" gives 3,
            // and "x" gives 2 after the parse exception is swallowed.
            int result = 2;
            if (!string.IsNullOrEmpty(hbTypeStr)) {
                try {
                    result = int.Parse(hbTypeStr);
                } catch (Exception) {
                }
            }

            return result;
        }
    }
}
