using UnityEngine;

/// <summary>The oil canvas opened by buy oil: a reward ad adds a share of the tank, buying oil fills it;
/// closing it resumes time.</summary>
public class OilAddCanvas : ZallalinComponent
{
    public float adOilPercent = 30;
    public string oilKey = "OilKey_6";

    /// <summary>Endless oil is a purchase; the store here never sells it.</summary>
    public static bool isForEverOil()
    {
        return PlayerPrefs.GetInt("ForEverOil", 0) == 1;
    }

    public void OnWatchAd()
    {
        ZallalinSDK.Instance().WatchRewardAd(this);
    }

    public override void OnRewardAdCompleted()
    {
        OilAdder.GetSington().WatchADsdPlayerLife(adOilPercent);
    }

    public void OnRealMoneyBuy()
    {
        ZallalinSDK.Instance().BillItem(this, oilKey);
    }

    public override void BuySucceeded()
    {
        OilAdder.GetSington().WatchADsdPlayerLife(100);
        PlayerPrefs.SetInt(OilAdder.GetSington().realMoneyBuy_Oil, 1);
    }

    public void Close()
    {
        TimeManager.scale = 1;
        Destroy(gameObject);
    }
}
