/*
 * Sells free mode for real money through ZallalinSDK and, on a successful purchase, hides the
 * panel, invokes the UnlockMode event and logs analytics.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeModePopPanel : ZallalinComponent
{
    public bool isuseAnalytics = false;
    public string analyticsKey;

    public Text destStar;
    public Text nowStar;

    public Text destStar2;
    public Text nowStar2;
    public Image ProsessSliderImage;

    public Text destStar3;
    public Text freeModeFriceText;
    public GameObject LockFreemodeImage;
    public GameObject nomalFreemodeImage;

    public Text priceText;
    public string freeModePrice = "$3.99";
    public string freeModeKey = "FreeModeKey_6";

    public UnityEngine.Events.UnityEvent UnlockMode = new UnityEngine.Events.UnityEvent();

    private void Awake()
    {
      
        // Makes sure the first-run PlayerPrefs defaults exist before anything reads the mode
        // flags; the call does nothing once "FristTime_Set" is stored.
        ModeInfo.GetSington().GameStartSet();
   
    }

    // Use this for initialization
    void Start()
    {
      
        FreshStarNumber();
    }

    public void HideFreePanel()
    {
      
    }

    public void FreshStarNumber()
    {
        
    }

    public void OnRealMoneyBuy()
    {
        // freeModeKey identifies the item billed; BuySucceeded below is the success handler.
        ZallalinSDK.Instance().BillItem(this, freeModeKey);
        AnalyticsEvent.CheckLogEvent(isuseAnalytics, () => { AnalyticsEvent.LogUnlockItemClickEvent(analyticsKey,"ByDollar"); });//analytics
    }

    public override void BuySucceeded()
    {
        // The panel is hidden before the UnlockMode listeners run.
        HideFreePanel();
        UnlockMode.Invoke();
        // Analytics go through isuseAnalytics and analyticsKey, with "ByDollar" as the purchase
        // route.
        AnalyticsEvent.CheckLogEvent(isuseAnalytics, () => { AnalyticsEvent.LogUnlockItemSuccessEvent(analyticsKey, "ByDollar"); });//analytics
    }
}
