/*
 * Shows the exchange order history. SetOrders rebuilds one row per order under ItemGroup, or swaps
 * the list for an empty-history message. Init starts the view in the empty state.
 */
using Zalrevik;
using strange.extensions.context.api;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.UI;
namespace RedGift {
public class ExchangeHistoryView : RedGiftBaseView {
	public GameObject ItemPrefab;
    public Button CloseButton;
    public GameObject ItemGroup;
	public Text EmptyHistoryText;

	[Inject(ContextKeys.CONTEXT_DISPATCHER)]
	public IEventDispatcher contextDispatcher { get; set; }

	public void Init() {
        CloseButton.onClick.AddListener(OnCloseClick);
		SetOrders(new PsRedGiftGemOrder[0]);
    }

    void OnCloseClick() {
        Hide();
    }

	public void SetOrders(PsRedGiftGemOrder[] orders) {
		GuiUtils.DestroyChildren(ItemGroup);
		// Null and empty arrays are treated alike: rows are cleared, the list is hidden and only
		// the empty message shows.
		if (orders==null || orders.Length==0) {
			EmptyHistoryText.gameObject.SetActive(true);
			ItemGroup.SetActive(false);
			EmptyHistoryText.gameObject.SetActive(true);
			return;
		}

		EmptyHistoryText.gameObject.SetActive(false);
		ItemGroup.SetActive(true);
		for (int i = 0; i < orders.Length; i++)
		{
			PsRedGiftGemOrder redGiftGemOrder = orders[i];
			var itemGo = Instantiate(ItemPrefab, ItemGroup.transform);
			var historyItemView = itemGo.GetComponent<ExchangeHistoryItemView>();
			// Each new row is blanked first, then filled with the order's id, amount and creation
			// date.
			historyItemView.Clear();
			historyItemView.SetOrderNumber(redGiftGemOrder.id);
			historyItemView.SetAmount(redGiftGemOrder.amount);
			historyItemView.SetCreateDate(redGiftGemOrder.createdAt);
		}
	}
}
}
