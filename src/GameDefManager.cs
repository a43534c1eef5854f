using System.Collections.Generic;

/// <summary>
/// Definitions of the main game: game options by id, shop items by id (type * 1000 + slot, type 2
/// skins and 3 stamps) and draw prices by type and draw number.
/// </summary>
public class GameDefManager {
    public static readonly GameDefManager INSTANCE = new GameDefManager();

    // 1061: coins per shop ad; 1406: above 0, given-up gifts count towards an interstitial.
    private readonly Dictionary<int, string> gameOptions = new Dictionary<int, string> { { 1061, "100" }, { 1406, "1" } };
    private readonly Dictionary<int, ShopItemDef> shopItems = new Dictionary<int, ShopItemDef>();
    private readonly List<ShopPriceDef> shopPrices = new List<ShopPriceDef>();

    public GameDefManager() {
        // Six slots per type with the first one free, and five draws per type.
        foreach (int type in new[] { 2, 3 }) {
            for (int slot = 1; slot <= 6; slot++) {
                int id = type * 1000 + slot;
                shopItems[id] = new ShopItemDef { Id = id, Type = type, SkinId = slot, freeUnlock = slot == 1 ? 1 : 0 };
            }
            for (int buy = 1; buy <= 5; buy++) {
                shopPrices.Add(new ShopPriceDef { Type = type, Buy = buy, Price = buy * 500 });
            }
        }
    }

    public string GetGameOptionString(int id) {
        string value;
        return gameOptions.TryGetValue(id, out value) ? value : null;
    }

    public int GetGameOptionInt(int id) {
        int value;
        return int.TryParse(GetGameOptionString(id), out value) ? value : 0;
    }

    public ShopItemDef GetShopItemDefById(int id) {
        ShopItemDef def;
        return shopItems.TryGetValue(id, out def) ? def : null;
    }

    public ShopPriceDef GetShopPriceDefByTypeAndBuy(int type, int buy) {
        return shopPrices.Find(p => p.Type == type && p.Buy == buy);
    }
}

public class ShopItemDef {
    public int Id;
    public int Type;
    public int SkinId;
    public int freeUnlock;
}

public class ShopPriceDef {
    public int Type;
    public int Buy;
    public int Price;
}

public class GameOptions {
    public int ShopAdBtnGetCoin = 100;
}
