/*
 * Drives the first-purchase menu. On start it builds the item buttons through FirstPurchaseFill
 * and syncs the page arrows with SelectType1. FistPurchase takes a bought item, grants its reward
 * by item type (a car unlock, cash or ad removal), logs analytics and then plays the item's
 * animation. Car unlocks post "FreashPage" and ad removal posts "SetButtonState" so other
 * listeners can redraw.
 */
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class FirstPurchaseControl : MonoBehaviour
{
    public SelectType1 selectType1;
    public Button leftButton;
    public Button rightButton;
    public FirstPurchaseFill purchaseFill;

    public string analyticsKeyWord = "first purchase menu";

    // Start is called before the first frame update
    void Start()
    {
        // init all items
        purchaseFill.CreateItems();
        FreshButtonState();
    }

    private void OnEnable()
    {
        AnalyticsEvent.LogItemShowMenuEvent(analyticsKeyWord);

        // Listeners are added on enable and removed on disable, so re-enabling the menu never
        // leaves a button with two handlers.
        leftButton.onClick.AddListener(OnLeft);
        rightButton.onClick.AddListener(OnRight);
    }

    void OnDisable()
    {
        leftButton.onClick.RemoveListener(OnLeft);
        rightButton.onClick.RemoveListener(OnRight);
    }

    public void FistPurchase(FirstPurchaseItem evt)
    {
        // notify item promotion
        AnalyticsEvent.LogItemSuccessEvent(analyticsKeyWord + " -> " + evt.item.purchaseId + " promotion: " + evt.sellPromotionInfoItem.purchaseId + " - purchased");
        Debug.Log("has analytics error");
        GDEUnLockItemData item = evt.item;
        // The reward is chosen from itemType.Key; an unknown key grants nothing, but the animation
        // at the end still plays.
        if (item.itemType.Key == "Vehicle")
        {
            /// reward car
            Garage garage = FindObjectOfType<Garage>();
            List<GDECarData> carDatas = null;
            if (garage != null)
            {
                carDatas = garage.cars;
            }
            else
            {
                // With no Garage in the scene, car records are read from the data dictionary for
                // every key of the "Car" schema.
                List<string> json_data = Main.Sington().GetKeysBySchema("Car");

                carDatas = new List<GDECarData>();
                for (int i = 0; i < json_data.Count; i++)
                {
                    GDECarData data;
                    GDEDataManager.DataDictionary.TryGetCustom(json_data[i], out data);
                    carDatas.Add(data);
                }
            }

            for (int i = 0; i < carDatas.Count; ++i)
            {
                // A car matches when its unlock item key equals the purchased item's key; only the
                // first match is unlocked.
                if (carDatas[i].unLockItem.Key == item.Key)
                {
                    CarReward(carDatas[i]);


                    Debug.Log("car reward");
                    AnalyticsEvent.LogItemSuccessEvent("First Purchase Vehicle Index " + i);
                    break;
                }
            }
        }
        else if (item.itemType.Key == "CashPack")
        {
            // reward money
            CashReward(item.coin);
            AnalyticsEvent.LogItemSuccessEvent("First Purchase Coin Package " + item.coin);
        }
        else if (item.itemType.Key == "RemoveAd")
        {
            // reward remove ad
            RemoveAdReward();
            AnalyticsEvent.LogItemSuccessEvent("First Purchase RemoveAd " + item.coin);
        }

        evt.ShowItemAniamtor();
    }

    public void CashReward(int number)
    {
        Main.EarnMoney(number, false);
    }

    public void RemoveAdReward()
    {
        // Calls the SDK's close methods for interstitial, banner and house ads, then refreshes its
        // components.
        ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
        ZallalinSDK.Instance().CloseAdMobeBannerAllTheTime();
        ZallalinSDK.Instance().CloseHouseAdAllTheTime();
        ZallalinSDK.Instance().FreashZallalinComponents();

        NotificationCenter.DefaultCenter.PostNotification(this, "SetButtonState");
    }
    /// <summary>
    /// Unlocks the matching Garage car in place when a Garage exists, then loads the record for
    /// carkey from the data dictionary and unlocks it through the private overload, which posts
    /// "FreashPage" again.
    /// </summary>
    public void CarReward(string carkey)
    {
        Garage garage = FindObjectOfType<Garage>();
        if (garage != null)
        {
            #region 解锁车
            for (int i = 0; i < garage.cars.Count; i++)
            {
                if (garage.cars[i].Key == carkey)
                {
                    garage.cars[i].isunlcok = true;
                    NotificationCenter.DefaultCenter.PostNotification(this, "FreashPage");
                    break;
                }
            }
            #endregion
        }

        GDECarData carData;
        GDEDataManager.DataDictionary.TryGetCustom(carkey, out carData);

        CarReward(carData);
    }

    /// <summary>
    /// 奖励
    /// </summary>
    /// <param name="cardata"></param>
    private void CarReward(GDECarData cardata)
    {
        cardata.isunlcok = true;
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPage");
    }

    #region Resolve buttons

    public void OnLeft()
    {
        selectType1.PageStep(-1);
        FreshButtonState();
    }

    public void OnRight()
    {
        selectType1.PageStep(1);
        FreshButtonState();
    }

    /// <summary>
    /// Each arrow is enabled only while SelectType1 reports a page in that direction; OnLeft and
    /// OnRight call this after every step.
    /// </summary>
    public void FreshButtonState()
    {
        leftButton.interactable = selectType1.IsPrePageActionAble;
        rightButton.interactable = selectType1.IsNextPageActionAble;
    }

    #endregion
}
