/// <summary>
/// Switches and counters of the main game, one instance for all callers. isIosShowBox is on, so
/// the box and notice features it gates are shown.
/// </summary>
public class GameSignalManager {
    public static readonly GameSignalManager instance = new GameSignalManager();

    public static GameSignalManager getInstance() {
        return instance;
    }

    public bool isIosShowBox = true;
    public bool isShowWaitToTake;
    public int IsBoxFirstAd;
    // An interstitial may follow every this many given-up gifts.
    public int Box_GiveUp_Controller_Times = 3;
    public int Box_GiveUp_Controller_Times_Cur;
    public bool isCanShow_box_InsertAd_ios = true;
    public bool isCanShow_box_InsertAd_android = true;
}
