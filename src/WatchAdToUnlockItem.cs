/*
 * Keeps at most one unlock dialog open, built from a Resources prefab and held in a static field;
 * opening a new one closes the old one. Buy, or a completed reward ad started by Watch, closes the
 * dialog and then calls buyMethod or watchMethod on the target through SendMessage.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The unlock dialog: buy for the price, or watch a reward ad.</summary>
public class WatchAdToUnlockItem : ZallalinComponent
{
    public Text messageText;
    public Text priceText;

    private static WatchAdToUnlockItem open;
    private GameObject target;
    private string buyMethod;
    private string watchMethod;

    public static void AddInfo(GameObject target, string message, string price, string buyMethod, string watchMethod)
    {
        CloseInfo();
        open = Instantiate(Resources.Load<WatchAdToUnlockItem>("WatchAdToUnlockItem"));
        open.name = "WatchAdToUnlockItem";
        open.target = target;
        open.buyMethod = buyMethod;
        open.watchMethod = watchMethod;
        open.messageText.text = message;
        open.priceText.text = price;
    }

    public static void CloseInfo()
    {
        if (open != null)
        {
            // Hidden at once, because Destroy only takes effect at frame end.
            open.gameObject.SetActive(false);
            Destroy(open.gameObject);
        }
        open = null;
    }

    public void Buy()
    {
        CloseInfo();
        if (target != null)
        {
            target.SendMessage(buyMethod);
        }
    }

    public void Watch()
    {
        ZallalinSDK.Instance().WatchRewardAd(this);
    }

    public override void OnRewardAdCompleted()
    {
        // This instance's fields stay readable after CloseInfo, since only the static reference is
        // cleared and destruction waits for frame end.
        CloseInfo();
        if (target != null)
        {
            target.SendMessage(watchMethod);
        }
    }

    public void Close()
    {
        CloseInfo();
    }
}
