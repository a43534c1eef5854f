/*
 * Sets up the StrangeIoC context for running the lottery: it binds the environment and a message
 * source built from a strings config table, applies RedLotteryConfiguration, and answers user-id
 * requests with a fixed value. Once all bindings exist, postBindings fires CommandSetup.
 */
using LitJson;
using Zalrevik;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace RedLottery
{
    public class LotteryExampleContext : MVCSContext
    {
		public LotteryExampleContext(MonoBehaviour view) : base(view){
		}

		protected override void addCoreComponents() {
			base.addCoreComponents();

			// Custom LitJson importers are registered before anything later in setup could parse
			// JSON.
			LitJsonUtils.RegisterCustomImporter();


			var env = Zalrevik.Env.sharedInstance;

			this.injectionBinder.Bind<IEnvironment>().ToValue(env);

			// 资源服务
			var messageSourceAccessor = MessageSource();

			// Bound as one shared value. RuleView later resolves it by type to look up its texts.
			this.injectionBinder.Bind<MessageSourceAccessor>()
			.ToValue(messageSourceAccessor)
			.ToSingleton();

			// Runs after the environment and message source are bound, so the configuration can
			// rely on both.
			new RedLotteryConfiguration().DoContextConfig(this);

			// Each SpiUserIdRequest is answered synchronously with a fixed id string.
			// LotteryMediator.OnSpiUserId then turns that string into an int and shows it in hex.
			var dispatcher = this.injectionBinder.GetInstance<IEventDispatcher>(ContextKeys.CONTEXT_DISPATCHER);
			dispatcher.AddListener(LotteryEventType.SpiUserIdRequest, delegate () {
				dispatcher.Dispatch(LotteryEventType.SpiUserId, "666888");
			});
		}

		protected override void postBindings(){
			base.postBindings();
			// Dispatched only after every binding exists, so listeners added during configuration
			// receive it.
			dispatcher.Dispatch(LotteryEventType.CommandSetup);
		}

		// 字符串定义表格 资源处理
		private MessageSourceAccessor MessageSource()
		{
			// Loads every StringDef row from the strings table and registers its simplified
			// Chinese and English values under its code. A null result yields an empty message
			// source.
			var repoFactory = new GameDefRepositoryFactory();
			repoFactory.AddConfigTableMeta(typeof(StringDef), "Config/metadata", "strings");

			var repo = repoFactory.GetRepository<StringDefRepo>();
			StaticMessageSource staticMessageSource = new StaticMessageSource();
			var resources = repo.FindAll();
			if (resources != null)
			{
				foreach (StringDef stringDef in resources)
				{
					this.AddStaticMessage(staticMessageSource, stringDef.code, Locale.SIMPLIFIED_CHINESE, stringDef.zhcnValue);
					this.AddStaticMessage(staticMessageSource, stringDef.code, Locale.ENGLISH, stringDef.enValue);
				}
			}

			return new MessageSourceAccessor(staticMessageSource, null);
		}

		private void AddStaticMessage(StaticMessageSource source, string key ,string locale, string message)
		{
			// Rows with a blank code or a blank value for a locale are skipped, so that locale has
			// no message for the key.
			if (StringUtils.HasText(key) && StringUtils.HasText(message))
			{
				source.AddMessage(key, locale, message);
			}
		}
	}
}
