/*
 * Registers the networking pieces in the injection context: the opcode-to-type mapping, a named
 * event dispatcher for messages, the HTTP service, and the message handler and sender singletons.
 * DoContextConfig binds everything first and then calls InstantiateBeans, which resolves the HTTP
 * service to set its address and creates the handler at once. InitMessageMapping builds the table
 * from the constants in MessageTypeEnum.
 */
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.injector.api;
using strange.framework.api;
using UnityEngine;


namespace RedGift {
    public class NetworkConfiguration {

        private static readonly string LOCAL_API_URL = "http://10.5.19.251/api/messages";
        private static readonly string TEST_API_URL = "https://api-test.example/api/messages";
        private static readonly string PRODUCTION_API_URL = "https://api.example/api/messages";

        public void DoContextConfig(MVCSContext context)
        {
            // The mapping is built once and bound as a value, so every injection receives this
            // same instance.
            TwoWayMessageMapping twoWayMessageMapping = InitMessageMapping();
            context.injectionBinder.Bind<TwoWayMessageMapping>().ToValue(twoWayMessageMapping);

            // This is a named binding, so this dispatcher is separate from the context's own
            // dispatcher and is injected only where the same name is asked for.
            context.injectionBinder.Bind<IEventDispatcher>().To<EventDispatcher>().ToSingleton()
                .ToName(RedGiftContextKeys.MESSAGE_DISPATCHER);
        
            context.injectionBinder.Bind<IGameHttpService>().To<GameHttpService>().ToSingleton();
        
            context.injectionBinder.Bind<RenrerioMessageHandler>().ToSingleton();
            context.injectionBinder.Bind<RenrerioMessageSender>().ToSingleton();
            // Must follow the bindings above, since InstantiateBeans resolves the HTTP service and
            // the handler from them.
            InstantiateBeans(context);
        }

        public void InstantiateBeans(MVCSContext context)
        {
            // Development builds, and the editor, use the test address; release builds use
            // production.
            string serviceUrl = PRODUCTION_API_URL;
            if (Debug.isDebugBuild) {
                serviceUrl = TEST_API_URL;
            } else {
                serviceUrl = PRODUCTION_API_URL;
            }
            // A service address set in the environment takes the place of the built-in ones.
            var configuredUrl = Zalrevik.Env.Get("red-gift.service-url");
            if (!string.IsNullOrEmpty(configuredUrl)) {
                serviceUrl = configuredUrl;
            }
            ((GameHttpService)context.injectionBinder.GetInstance<IGameHttpService>()).ServiceUrl = serviceUrl;

            // The result is discarded; resolving here makes the message handler singleton exist
            // now rather than on its first injection.
            context.injectionBinder.GetInstance<RenrerioMessageHandler>();
        }
    
        private TwoWayMessageMapping InitMessageMapping()
        {
            // Each call registers one opcode in both maps; a duplicate opcode or type is logged
            // and skipped separately in each map.
            TwoWayMessageMapping twoWayMessageMapping = new TwoWayMessageMapping();

            twoWayMessageMapping.AddMapping(MessageTypeEnum.account_signInSocial, typeof(CsAccountSignInSocial), typeof(ScAccountSignInSocial));
            
            twoWayMessageMapping.AddMapping(MessageTypeEnum.account_connectSocial, typeof(CsAccountConnectSocial), typeof(ScAccountConnectSocial));
            
            twoWayMessageMapping.AddMapping(MessageTypeEnum.account_getSocialConnections, typeof(CsAccountGetSocialConnections), typeof(ScAccountGetSocialConnections));

            twoWayMessageMapping.AddMapping(MessageTypeEnum.system_keepAlive, typeof(CsSystemKeepAlive), typeof(ScSystemKeepAlive));
            // system_error has no Cs type; MessageMapping drops the null, so only the Sc map gets
            // this opcode.
            twoWayMessageMapping.AddMapping(MessageTypeEnum.system_error, null, typeof(ScSystemError));
            twoWayMessageMapping.AddMapping(MessageTypeEnum.system_clientReport, typeof(CsSystemClientReport), typeof(ScSystemClientReport));
            
            twoWayMessageMapping.AddMapping(MessageTypeEnum.redQuest_getQuestBag, typeof(CsRedGiftBag), typeof(ScRedGiftBag));
            twoWayMessageMapping.AddMapping(MessageTypeEnum.redQuest_getQuestState, typeof(CsRedGiftQuestState), typeof(ScRedGiftQuestState));
            twoWayMessageMapping.AddMapping(MessageTypeEnum.redQuest_claimQuestReward, typeof(CsRedGiftOpenReward), typeof(ScRedGiftOpenReward));
            twoWayMessageMapping.AddMapping(MessageTypeEnum.redQuest_exchangeGem, typeof(CsRedGiftExchange), typeof(ScRedGiftExchange));
            twoWayMessageMapping.AddMapping(MessageTypeEnum.redQuest_getExchangeOrders, typeof(CsRedGiftExchangeHistory), typeof(ScRedGiftExchangeHistory));
            twoWayMessageMapping.AddMapping(MessageTypeEnum.system_getGameOptionValue, typeof(CsSystemOptionValue), typeof(ScSystemOptionValue));
            twoWayMessageMapping.AddMapping(MessageTypeEnum.system_getGpvGameOptions, typeof(CsSystemGetGpvGameOptions), typeof(ScSystemGetGpvGameOptions));
            
            return twoWayMessageMapping;
        }
    }
}
