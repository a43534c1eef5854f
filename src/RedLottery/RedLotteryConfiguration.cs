/*
 * Registers the lottery module with a StrangeIoC context. The view gets its mediator, the setup
 * event runs LotteryCommand, and the manager, the properties and four repositories become
 * singletons for injection. Definition repositories come from a factory that maps each definition
 * type to a key space in the same config file; user quest repositories come from the default
 * factory.
 */
using strange.extensions.command.api;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.mediation.api;
using strange.extensions.injector;
using strange.extensions.injector.api;
using strange.framework.api;

namespace RedLottery
{
	public class RedLotteryConfiguration
	{
		public void DoContextConfig(MVCSContext context)
		{
			IInjectionBinder injectionBinder = context.injectionBinder;
			IMediationBinder mediationBinder = context.mediationBinder;
			ICommandBinder commandBinder = context.commandBinder;

			mediationBinder.Bind<LotteryView>().To<LotteryMediator>();
			// Dispatching CommandSetup is what makes LotteryCommand subscribe to the lottery
			// request events.
			commandBinder.Bind(LotteryEventType.CommandSetup).To<LotteryCommand>();

			injectionBinder.Bind<LotteryManager>().ToSingleton();

			injectionBinder.Bind<LotteryProperties>().ToSingleton();

			// Setup repositories
			var defRepositoryFactory = GetGameDefRepositoryFactory();
			injectionBinder.Bind<NpcDefRepository>().ToValue(defRepositoryFactory.GetRepository<NpcDefRepository>()).ToSingleton();
			injectionBinder.Bind<RoundDefRepository>().ToValue(defRepositoryFactory.GetRepository<RoundDefRepository>()).ToSingleton();

			var factory = new Zalrevik.Data.DefaultRepositoryFactory();
			factory.GetRepository<UserQuestRepository>();
			injectionBinder.Bind<UserQuestRepository>().ToValue(factory.GetRepository<UserQuestRepository>()).ToSingleton();
			injectionBinder.Bind<UserQuestResultRepository>().ToValue(factory.GetRepository<UserQuestResultRepository>()).ToSingleton();
		}

		private Zalrevik.Data.IRepositoryFactory GetGameDefRepositoryFactory()
		{
			var factory = new GameDefRepositoryFactory();
			// These key spaces match the KeySpace attributes on NpcDef and RoundDef.
			factory.AddConfigTableMeta(typeof(NpcDef), "Config/metadata-lottery", "lotteryNpcs");
			factory.AddConfigTableMeta(typeof(RoundDef), "Config/metadata-lottery", "lotteryRounds");
			return factory;
		}
	}
}
