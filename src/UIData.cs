using System;
using UnityEngine;

/// <summary>
/// Names under which the main game's screens register in Model.UI_View_Dic.
/// </summary>
public enum UIName {
    LevleUPUI,
    TriangleUI,
    RedGiftAdUI,
    NewShopUI,
    FullLevelNowCoinUI,
}

/// <summary>
/// OpenState and GetState are the two faces of the red gift popup; RemoveBall and StayTime say how
/// the gift was earned (clearing balls or time spent playing).
/// </summary>
public enum RedGiftState {
    OpenState,
    GetState,
    RemoveBall,
    StayTime,
}

/// <summary>
/// Asks the UI controller to show or hide a screen.
/// </summary>
public class UICommandData {
    public UIName uiName;
    public bool visible;

    public UICommandData(UIName uiName, bool visible) {
        this.uiName = uiName;
        this.visible = visible;
    }
}

public enum FlyItemType {
    Coin,
}

/// <summary>
/// Items flying from startPos to the top bar; endCallBack runs when they arrive.
/// </summary>
public class FlyEffectData {
    public FlyItemType type;
    public Vector3 startPos;
    public string name;
    public float num;
    public float time;
    public string imgName;
    public string imgPath;
    public Action endCallBack;

    public FlyEffectData(FlyItemType type, Vector3 startPos, string name, float num, float time) {
        this.type = type;
        this.startPos = startPos;
        this.name = name;
        this.num = num;
        this.time = time;
    }

    public void SetImg(string imgName, string imgPath) {
        this.imgName = imgName;
        this.imgPath = imgPath;
    }
}
