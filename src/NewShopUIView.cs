/*
 * A Unity shop panel with two pages of collectible items: a skins grid (type 2) and a stamps grid
 * (type 3). Each grid fills up to six slots from shop definitions with ids type*1000+1 to
 * type*1000+6. Unlock and selection state is kept both in the TemporaryItem lists and in
 * PlayerPrefs keys, and a red-frame child marks the selected slot. Init must run before
 * ShowVisible, which builds each grid the first time the panel is shown. The draw and ad buttons
 * only dispatch events; turnGrid is not called inside this class and starts a coroutine that
 * unlocks and selects a random locked item, saves the draw count and refreshes the buttons.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;
using Random = UnityEngine.Random;

public class NewShopUIView : View
{
	[Inject]
	public IEventDispatcher dispatcher { get; set; }

	[Inject]
	public GameOptions GameOptions { get; set; }

	[Inject]
	public Model model { get; set; }

	/// <summary>
	/// Fetched from the container in Init instead of being injected like the properties above.
	/// </summary>
	private GameDefManager defManager;
	private GameObject ExitBtn;
	private GameObject chouJiangBtn;
	private GameObject kanGuangGaoBtn;
	private GameObject pageLeft;
	private GameObject pageRight;
	private GameObject SkinUiGrid;
	private GameObject StampUiGrid;
	private GameObject UI_Btn;
	private GameObject Stamp_Btn;
	/// <summary>
	/// Slot whose red frame is shown on the skins page; null until some skin is selected.
	/// currentStampSelect plays the same role for stamps.
	/// </summary>
	private Transform currentUISelect;
	private Transform currentStampSelect;
	private int adRewardCoins;
	/// <summary>
	/// Number of draws done on the currentPageType page, read from PlayerPrefs by
	/// loadChouJiangCount.
	/// </summary>
	internal int chouJiangCount;
	/// <summary>
	/// Price of the next draw; 999999999 is the marker SetPageButton checks to hide the draw
	/// button.
	/// </summary>
	internal int chouJiangCost;

	/// <summary>
	/// Built once per grid by ShowItem; each entry is the object captured by that slot's click
	/// handler.
	/// </summary>
	private List<TemporaryItem> uiItemList = new List<TemporaryItem>();
	private List<TemporaryItem> stampItemList = new List<TemporaryItem>();

	/// <summary>
	/// Every later method uses the objects found here, so this must run first.
	/// </summary>
	internal void Init()
	{
		defManager = StrangeIocUtils.GetInstance<GameDefManager>();
		ExitBtn = transform.Find("Bg").Find("title/exit").gameObject;
		chouJiangBtn = transform.Find("Bg").Find("bottom/choujang").gameObject;
		kanGuangGaoBtn = transform.Find("Bg").Find("bottom/kanguanggao").gameObject;
		pageLeft = transform.Find("Bg").Find("center/pageChange/left").gameObject;
		pageRight = transform.Find("Bg").Find("center/pageChange/right").gameObject;
		SkinUiGrid = transform.Find("Bg").Find("center/itemSelect").gameObject;
		StampUiGrid = transform.Find("Bg").Find("center/itemSelect3").gameObject;
		UI_Btn = transform.Find("Bg").Find("title/typeSelect/skin").gameObject;
		Stamp_Btn = transform.Find("Bg").Find("title/typeSelect/stamp").gameObject;
		UI_Btn.GetComponent<Button>().onClick.AddListener(SwitchUi);
		Stamp_Btn.GetComponent<Button>().onClick.AddListener(SwitchStamp);
		ExitBtn.GetComponent<Button>().onClick.AddListener(OnExitBtn);
		// int.Parse throws if game option 1061 is not an integer string.
		adRewardCoins = int.Parse(defManager.GetGameOptionString(1061));
		kanGuangGaoBtn.transform.Find("Text").GetComponent<Text>().text = "+" + adRewardCoins.ToString();
		// currentPageType still has its default of 2 here, so the first cost shown is the skins
		// price.
		loadChouJiangCount();
		chouJiangBtn.GetComponent<Button>().onClick.AddListener(OnChouJiangButton);
		kanGuangGaoBtn.GetComponent<Button>().onClick.AddListener(WatchAd);
		// Runs after loadChouJiangCount because it reads the chouJiangCost set there.
		SetPageButton();
	}

	public override void ShowVisible(bool visible)
	{
		base.ShowVisible(visible);
		if (visible)
		{
			// A grid with no matching definitions leaves its list empty, so it is rebuilt on every
			// show.
			if (uiItemList.Count == 0) InitItems(2);
			if (stampItemList.Count == 0) InitItems(3);
			dispatcher.Dispatch(NewShopUIEvent.ArenaStateChange, false);
		}
	}

	/// <summary>
	/// Child 0 of the grid is never hidden or filled; slots start at child 1.
	/// </summary>
	private void InitItems(int type)
	{
		Transform grid = type == 2 ? SkinUiGrid.transform : StampUiGrid.transform;
		for (int i = 1; i < grid.transform.childCount; i++)
		{
			grid.transform.GetChild(i).gameObject.SetActive(false);
			// Clearing listeners keeps a rebuild from stacking a second click handler on each
			// slot.
			grid.transform.GetChild(i).GetChild(0).GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();
		}

		List<ShopItemDef> shopItemDefs = new List<ShopItemDef>();
		for (int i = 1; i < 7; i++)
		{
			var itemId = type * 1000 + i;
			ShopItemDef item = defManager.GetShopItemDefById(itemId);
			if (item != null)
			{
				shopItemDefs.Add(item);
			}
		}

		for (int i = 1; i < 7; i++)
		{
			// Slot i shows the i-th definition found, so gaps close up: if 2002 is missing, 2003
			// fills slot 2. Slots past the found count stay hidden.
			if (i > shopItemDefs.Count) break;
			ResetItem(grid.transform.GetChild(i));
			ShowItem(grid.transform.GetChild(i), shopItemDefs[i - 1]);
		}
	}

	/// <summary>
	/// Under item/0/0, child 0 is the icon, child 1 the red frame and child 2 the lock.
	/// </summary>
	private void ResetItem(Transform item)
	{
		//红框
		item.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
		//锁
		item.GetChild(0).GetChild(0).GetChild(2).gameObject.SetActive(false);
	}


	private void ShowItem(Transform item, ShopItemDef def)
	{
		var tI = ConvertToItem(def);
		item.GetChild(0).GetChild(0).GetChild(0).GetComponent<Image>().sprite =
			Resources.Load("NewSkin/shop/" + def.Type + "/" + def.SkinId, typeof(Sprite)) as Sprite;
		item.gameObject.SetActive(true);
		// A lock shows unless the item is free; an earlier draw removes it below. Only the key's
		// presence counts, not its stored value.
		item.GetChild(0).GetChild(0).GetChild(2).gameObject.SetActive(def.freeUnlock != 1);
		if (PlayerPrefs.HasKey("NewShopUIView_Item_AlreadyGet_" + def.Id))
		{
			item.GetChild(0).GetChild(0).GetChild(2).gameObject.SetActive(false);
			tI.isLock = false;
		}

		item.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(def.freeUnlock == 1);
		// With a saved selection, only the item with that id shows a frame. Example: with two free
		// skins and no key, the first writes its id at 147, and the second then finds the key and
		// has its frame turned off at 141.
		if (PlayerPrefs.HasKey("NewShopUIView_Item_totalSelect_Type" + def.Type))
		{
			if (PlayerPrefs.GetInt("NewShopUIView_Item_totalSelect_Type" + def.Type) == def.Id)
			{
				item.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(true);
				tI.isSelect = true;
				if (def.Type == 2)
					currentUISelect = item;
				else
					currentStampSelect = item;
			}
			else
			{
				item.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
				tI.isSelect = false;
			}
		}
		else if (def.freeUnlock == 1)
		{
			PlayerPrefs.SetInt("NewShopUIView_Item_totalSelect_Type" + def.Type, def.Id);
			if (def.Type == 2)
				currentUISelect = item;
			else
				currentStampSelect = item;
			
			tI.isSelect = true;
		}


		// The lambda captures tI, the same object held in the list, so later flag changes show up
		// here.
		item.GetChild(0).GetChild(0).GetComponent<Button>().onClick.AddListener(() => changeHongKuang(tI));
		// Disabling the Button stops clicks on locked slots; PlayDrawAnimation enables it again on
		// unlock.
		item.GetChild(0).GetChild(0).GetComponent<Button>().enabled = !tI.isLock;
		tI.item = item;
		if (def.Type == 2)
			uiItemList.Add(tI);
		else
			stampItemList.Add(tI);
	}

	/// <summary>
	/// Moves the frame to the clicked item, marks it as the only selected entry, saves its id and
	/// tells listeners which page changed.
	/// </summary>
	private void changeHongKuang(TemporaryItem tI)
	{
		tI.isSelect = true;
		if (tI.type == 2)
		{
			if (currentUISelect != null) currentUISelect.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
			// Clears every selection, the clicked item's too; the next line selects it again.
			uiItemList.Where(i => i.isSelect).ToList().ForEach(i => i.isSelect = false);
			// tI is itself in the list, so this lookup finds an entry.
			uiItemList.Where(i => i.id == tI.id).FirstOrDefault().isSelect = true;
			currentUISelect = tI.item;
			currentUISelect.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(true);
		}
		else
		{
			if (currentStampSelect != null)
				currentStampSelect.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
			stampItemList.Where(i => i.isSelect).ToList().ForEach(i => i.isSelect = false);
			stampItemList.Where(i => i.id == tI.id).FirstOrDefault().isSelect = true;
			currentStampSelect = tI.item;
			currentStampSelect.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(true);
		}

		PlayerPrefs.SetInt("NewShopUIView_Item_totalSelect_Type" + tI.type, tI.id);
		if (tI.type == 2)
			dispatcher.Dispatch(NewShopUIEvent.ChangeUI);
		else
			dispatcher.Dispatch(NewShopUIEvent.ChangeStamp);
	}

	private void UpdateChouJiangCost(int type)
	{
		// After five draws no further price is looked up; the marker cost hides the draw button.
		if (chouJiangCount >= 5)
		{
			chouJiangCost = 999999999;
			return;
		}

		// Looks up the price for draw number count+1; with two draws done, this is the price of
		// the third.
		chouJiangCost = defManager.GetShopPriceDefByTypeAndBuy(type, chouJiangCount + 1).Price;
	}

	private void OnChouJiangButton()
	{
		dispatcher.Dispatch(NewShopUIEvent.buyItem);
	}

	private void WatchAd()
	{
		dispatcher.Dispatch(NewShopUIEvent.watchAd);
	}

	internal int currentPageType = 2;

	internal void turnGrid(int type)
	{
		// Turned off for the whole animation; SetPageButton at the end of the coroutine sets it
		// again.
		chouJiangBtn.GetComponent<Button>().interactable = false;
		List<TemporaryItem> allItem = new List<TemporaryItem>();
		if (type == 2)
		{
			foreach (var i in uiItemList)
			{
				if (i.isLock) allItem.Add(i);
			}
		}
		else
		{
			foreach (var i in stampItemList)
			{
				if (i.isLock) allItem.Add(i);
			}
		}

		StartCoroutine(PlayDrawAnimation(allItem));
	}

    /// <summary>
    /// Flashes the frame over the locked items and lands on one, then unlocks and selects it.
    /// </summary>
    IEnumerator PlayDrawAnimation(List<TemporaryItem> allItem)
    {
		yield return null;
		var temporaryI = allItem[Random.Range(0, allItem.Count)];
		Transform lastHongKuang = (temporaryI.type == 2) ? currentUISelect : currentStampSelect;
		if (temporaryI.type == 2)
		{
			if (currentUISelect != null)
			{
				currentUISelect.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
			}
		}
		else
		{
			if (currentStampSelect != null)
			{
				currentStampSelect.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
			}

		}
		if (allItem.Count == 1)
		{
			temporaryI = allItem[0];
		}
		else
		{
			// Runs 2*count steps of 0.1 s: three locked items give six steps, about 0.6 s. Each
			// step retries up to five times to pick a slot other than the previous one, and the
			// last slot flashed is the one awarded.
			for (int k = 0; k < allItem.Count * 2; k++)
			{
				if (lastHongKuang != null) lastHongKuang?.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
				int j = 0;
				while (lastHongKuang == temporaryI.item && j < 5)
				{
					j++;
					temporaryI = allItem[Random.Range(0, allItem.Count)];
				}
				Debug.LogFormat("当前显示的红框id为{0}",temporaryI.id);
				lastHongKuang = temporaryI.item;
				temporaryI.item.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(true);
				yield return new WaitForSeconds(0.1f);
			}
		}

		// Makes the awarded slot clickable and visible, with its frame on and its lock off.
		temporaryI.item.GetChild(0).GetChild(0).GetComponent<Button>().enabled = true;
		temporaryI.item.GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(true);
		temporaryI.item.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(true);
		temporaryI.item.GetChild(0).GetChild(0).GetChild(2).gameObject.SetActive(false);
		if (temporaryI.type == 2)
		{
			currentUISelect = temporaryI.item;
			uiItemList.Where(i => i.isSelect).FirstOrDefault().isSelect = false;
			uiItemList.Where(i => i.id == temporaryI.id).FirstOrDefault().isSelect = true;
			uiItemList.Where(i => i.id == temporaryI.id).FirstOrDefault().isLock = false;
		}
		else
		{
			currentStampSelect = temporaryI.item;
			if (stampItemList.Where(i => i.isSelect).FirstOrDefault() != null) stampItemList.Where(i => i.isSelect).FirstOrDefault().isSelect = false;
			stampItemList.Where(i => i.id == temporaryI.id).FirstOrDefault().isSelect = true;
			stampItemList.Where(i => i.id == temporaryI.id).FirstOrDefault().isLock = false;
		}

		// Only the presence of this key is read later, so the stored 0 carries no meaning.
		PlayerPrefs.SetInt("NewShopUIView_Item_AlreadyGet_" + temporaryI.id, 0);
		PlayerPrefs.SetInt("NewShopUIView_Item_totalSelect_Type" + temporaryI.type, temporaryI.id);

		chouJiangCount += 1;
		// The count is saved under the drawn item's type, but chouJiangCount holds the count of
		// the currentPageType page, so a draw must only start on the page being shown.
		PlayerPrefs.SetInt("NewShopUIView_ChouJiangCoutType" + temporaryI.type, chouJiangCount);
		if (temporaryI.type == 2)
			dispatcher.Dispatch(NewShopUIEvent.ChangeUI);
		else
			dispatcher.Dispatch(NewShopUIEvent.ChangeStamp);

		// Reloads the count and cost, then sets the draw button's interactable state and layout
		// again.
		loadChouJiangCount();
		SetPageButton();
	}

	internal void SetPageButton()
	{
		// Interactable only when the player's coins cover the cost. The marker cost is too high
		// for this test to pass, and the button is also hidden below.
		chouJiangBtn.GetComponent<Button>().interactable = model.baseInfo.Coin >= chouJiangCost;
		if (chouJiangCost == 999999999)
		{
			chouJiangBtn.gameObject.SetActive(false);
			// With the draw button hidden, the ad button moves to x 0; otherwise it sits at x 150.
			kanGuangGaoBtn.transform.localPosition = new Vector3(0f, -249f, 0f);
			return;
		}

		chouJiangBtn.gameObject.SetActive(true);
		kanGuangGaoBtn.transform.localPosition = new Vector3(150f, -249f, 0f);
	}

	internal Vector3 GetGoldPosition()
	{
		// World position of the ad button's gold child.
		return kanGuangGaoBtn.transform.Find("gold").position;
	}

	private TemporaryItem ConvertToItem(ShopItemDef def)
	{
		TemporaryItem item = new TemporaryItem();
		item.id = def.Id;
		// The item Transform is set later by ShowItem.
		item.isLock = def.freeUnlock != 1;
		item.type = def.Type;
		return item;
	}

	/// <summary>
	/// Any type other than "UI" or "Stamp" hides both grids and leaves currentPageType unchanged;
	/// the click handlers pass only those two.
	/// </summary>
	private void SwitchPage(string type)
	{
		SkinUiGrid.gameObject.SetActive(false);
		StampUiGrid.gameObject.SetActive(false);
		switch (type)
		{
			case "UI":
				SkinUiGrid.gameObject.SetActive(true);
				UI_Btn.transform.Find("selected").gameObject.SetActive(true);
				UI_Btn.transform.Find("y").gameObject.SetActive(true);
				UI_Btn.transform.Find("g").gameObject.SetActive(false);
				Stamp_Btn.transform.Find("selected").gameObject.SetActive(false);
				Stamp_Btn.transform.Find("y").gameObject.SetActive(false);
				Stamp_Btn.transform.Find("g").gameObject.SetActive(true);
				currentPageType = 2;
				break;
			case "Stamp":
				StampUiGrid.gameObject.SetActive(true);
				UI_Btn.transform.Find("selected").gameObject.SetActive(false);
				UI_Btn.transform.Find("y").gameObject.SetActive(false);
				UI_Btn.transform.Find("g").gameObject.SetActive(true);
				Stamp_Btn.transform.Find("selected").gameObject.SetActive(true);
				Stamp_Btn.transform.Find("y").gameObject.SetActive(true);
				Stamp_Btn.transform.Find("g").gameObject.SetActive(false);
				currentPageType = 3;
				break;
		}

		loadChouJiangCount();
		SetPageButton();
	}

	/// <summary>
	/// Reads the saved draw count for the current page. A missing key is set to 0 and written, so
	/// it exists after the first call.
	/// </summary>
	private void loadChouJiangCount()
	{
		switch (currentPageType)
		{
			case 2:
				if (PlayerPrefs.HasKey("NewShopUIView_ChouJiangCoutType2"))
				{
					chouJiangCount = PlayerPrefs.GetInt("NewShopUIView_ChouJiangCoutType2");
				}
				else
				{
					chouJiangCount = 0;
					PlayerPrefs.SetInt("NewShopUIView_ChouJiangCoutType2", chouJiangCount);
				}

				break;
			case 3:
				if (PlayerPrefs.HasKey("NewShopUIView_ChouJiangCoutType3"))
				{
					chouJiangCount = PlayerPrefs.GetInt("NewShopUIView_ChouJiangCoutType3");
				}
				else
				{
					chouJiangCount = 0;
					PlayerPrefs.SetInt("NewShopUIView_ChouJiangCoutType3", chouJiangCount);
				}

				break;
		}

		// The cost is always worked out from currentPageType, whichever branch ran above.
		UpdateChouJiangCost(currentPageType);
		chouJiangBtn.transform.Find("Text").GetComponent<Text>().text = chouJiangCost.ToString();
	}

	private void SwitchUi()
	{
		SwitchPage("UI");
	}

	private void SwitchStamp()
	{
		SwitchPage("Stamp");
	}

	private void OnExitBtn()
	{
		// Sends true, the opposite of the false that ShowVisible sends when the panel opens.
		dispatcher.Dispatch(NewShopUIEvent.ArenaStateChange, true);
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Per-slot state that mirrors the PlayerPrefs keys while the panel is built.
	/// </summary>
	private class TemporaryItem
	{
		public int id;
		public bool isLock;
		public bool isSelect;
		public Transform item;
		public int type;
	}

	/// <summary>
	/// Events this view sends through the dispatcher.
	/// </summary>
	public enum NewShopUIEvent
	{
		watchAd = 0,
		buyItem = 1,
		ChangeUI = 2,
		ChangeStamp = 3,
		ArenaStateChange = 4,
	}
}
