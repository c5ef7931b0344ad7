// Stand-in for the ad service: each call prints which ad it would show. No network, no ad.
using UnityEngine;

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    public void ShowBannerAtBottom() { Debug.Log("Ad: banner at bottom"); }

    public void ShowInterstitial() { Debug.Log("Ad: interstitial"); }

    public void ShowUnityAdd() { Debug.Log("Ad: video"); }

    public void ShowUnityAdmob() { Debug.Log("Ad: admob interstitial"); }
}
