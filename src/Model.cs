using System.Collections.Generic;
using strange.extensions.mediation.impl;

/// <summary>
/// State of the main game that its screens share: the registered views by name, the red gift bag
/// and last reward, the pending gift tokens, the social connections and the coin balance.
/// </summary>
public class Model {
    public Dictionary<UIName, View> UI_View_Dic = new Dictionary<UIName, View>();
    public BaseInfo baseInfo = new BaseInfo();
    public string UserId;

    public RedGift.ScRedGiftBag myEat;
    public RedGift.ScRedGiftOpenReward TriangleInfo;
    public RedGiftState redGiftState = RedGiftState.StayTime;
    public RedGiftState redGiftUI_OpenState = RedGiftState.OpenState;
    public string redGiftToke_StayTime = "";
    public string redGiftToke_RemoveBall = "";
    public bool isNormalRed;
    public bool isCanFirstGetMyEatInfo;

    public IDictionary<string, PsSocialUserConnection> socialUserConnections = new Dictionary<string, PsSocialUserConnection>();

    /// <summary>
    /// The WeChat connection is the one under provider id "7", the id the connect flow sends; null
    /// while the account is not bound.
    /// </summary>
    public PsSocialUserConnection wechatUserConnection {
        get {
            PsSocialUserConnection conn;
            return socialUserConnections.TryGetValue("7", out conn) ? conn : null;
        }
    }

    public void AddCoin(int amount, string reason) {
        baseInfo.Coin += amount;
    }

    public class BaseInfo {
        public int Coin;
    }
}
