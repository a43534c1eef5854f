// Stand-in for the ad SDK wrapper ToponAdManager (with its placements EventSource) and the analytics SDKManager: they print what they are asked.
using UnityEngine;

public enum EventSource { BallClosePacket, BallOpenCleanPacket, BallOpenOnlinePacket, BoxConNative, GetShopAdBtnCoin }

public class ToponAdManager
{
    public static readonly ToponAdManager Instance = new ToponAdManager();

    public void hideBannerAd() => Debug.Log("[Ads] hide banner");
    public void reshowBannerAd() => Debug.Log("[Ads] reshow banner");
    public void ShowNativeAd(EventSource source, Rect rect) => Debug.Log($"[Ads] native ad {source} at ({rect.x}, {rect.y}, {rect.width}, {rect.height})");
    public void CleanNativeAdView() => Debug.Log("[Ads] clean native ad");
    public void ShowInterstitialAd(EventSource source, bool flag) => Debug.Log($"[Ads] interstitial {source} {flag}");

    /// <summary>The video is watched at once; then callbackMethod is sent to target.</summary>
    public void ShowVideo(EventSource source, GameObject target, string callbackMethod)
    {
        Debug.Log($"[Ads] rewarded video {source}, then {target.name}.{callbackMethod}");
        target.SendMessage(callbackMethod);
    }
}

public class SDKManager
{
    public static readonly SDKManager Instance = new SDKManager();

    public void RedGiftReport(bool isNormalRed) => Debug.Log("[SDK] red gift report " + isNormalRed);
}
