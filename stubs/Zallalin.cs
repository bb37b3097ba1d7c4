// Stand-in for ZallalinSDK, the maker's ad and billing SDK: interstitials log, a reward ad is always ready
// and completes at once, and billing answers unpaid (BuySucceeded is never called unless a test's own call
// sets billingPaysForTest). Not the SDK's code.
using UnityEngine;

public class ZallalinComponent : MonoBehaviour
{
    public virtual void OnRewardAdCompleted() { }
    public virtual void BuySucceeded() { }
}

public class ZallalinSDK : MonoBehaviour
{
    public enum InterstitialAdsType { InterstitialHeyzapAds, InterstitialHouseAd }

    static ZallalinSDK instance;
    public bool billingPaysForTest;
    public bool interstitialClosed, bannerClosed, houseAdClosed;

    public static ZallalinSDK Instance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject("ZallalinSDK");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<ZallalinSDK>();
        }
        return instance;
    }

    public void ShowInterstitialAds(InterstitialAdsType type)
    {
        bool closed = type == InterstitialAdsType.InterstitialHouseAd ? houseAdClosed : interstitialClosed;
        if (!closed) Debug.Log("[Ads] interstitial " + type);
    }

    public bool IsRewardAdReady() { return true; }

    public void WatchRewardAd(ZallalinComponent component)
    {
        Debug.Log("[Ads] reward ad watched");
        component.OnRewardAdCompleted();
    }

    public void BillItem(ZallalinComponent component, string key)
    {
        Debug.Log("[Billing] " + key + (billingPaysForTest ? ": paid" : ": unpaid"));
        if (billingPaysForTest) component.BuySucceeded();
    }

    public void CloseAdMobeInterstitialAllTheTime() { interstitialClosed = true; }
    public void CloseAdMobeBannerAllTheTime() { bannerClosed = true; }
    public void CloseHouseAdAllTheTime() { houseAdClosed = true; }
    public void FreashZallalinComponents() { Debug.Log("[Ads] removed: banner " + bannerClosed + ", interstitial " + interstitialClosed); }
}
