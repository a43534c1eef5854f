/*
 * Connects the lottery module to the game through the context dispatcher. Lottery notices go to
 * the top UI tips, user-id requests are answered with Model.UserId, and Box_SuccBackSingle is
 * passed on as a red-gift reward notice. Initialize runs after injection and registers its
 * listeners before dispatching CommandSetup, so they are in place before any reply arrives.
 */
using Zalrevik;
using RedLottery;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class RedLotteryClient
{
    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher dispatcher { get; set; }

    [Inject]
    public Model Model { get; set; }

    [PostConstruct]
    public void Initialize()
    {
        dispatcher.AddListener(LotteryEventType.SpiNotice, OnLotteryNotice);
        dispatcher.AddListener(LotteryEventType.SpiUserIdRequest, OnLotteryUserIdRequest);
        dispatcher.AddListener("Box_SuccBackSingle", OnRedGiftQuestRewarded);

        // Send command so that the server can find the handler that fulfills the request.
        dispatcher.Dispatch(LotteryEventType.CommandSetup);

        Debug.Log("[RedLotteryClient] Initialized.");
    }

    private void OnLotteryNotice(IEvent evt)
    {
        Debug.Log("[RedLotteryClient] LotteryEventType.SpiNotice");
        // evt.data is cast to string, so a notice that carries any other type throws here.
        dispatcher.Dispatch("TopUI_Tips", (string)evt.data);
    }

    private void OnLotteryUserIdRequest(IEvent evt)
    {
        Debug.Log("[RedLotteryClient] LotteryEventType.SpiUserIdRequest");

        dispatcher.Dispatch(LotteryEventType.SpiUserId, Model.UserId);
    }

    private void OnRedGiftQuestRewarded(IEvent evt)
    {
        Debug.Log("[RedLotteryClient] RedGiftEvents.QuestRewarded");
        dispatcher.Dispatch(LotteryEventType.SpiRedGiftRewardReceived);
    }
}
