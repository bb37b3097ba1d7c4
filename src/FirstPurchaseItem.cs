/*
 * Shows one first-purchase offer. FillInfo fills its texts from an unlock item, OnBuy bills that
 * item's purchase id through the SDK with this component as receiver, and the SDK's success
 * callback records the purchase.
 */
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>One first purchase offer: shows the item and bills its purchase id.</summary>
public class FirstPurchaseItem : ZallalinComponent
{
    public GDEUnLockItemData item;
    public GDEUnLockItemData sellPromotionInfoItem;

    public Text nameText;
    public Text priceText;
    public Animator animator;

    public void FillInfo(GDEUnLockItemData item)
    {
        this.item = item;
        sellPromotionInfoItem = item;
        name = item.Key;
        nameText.text = item.Key;
        // CashPack items show their coin count; any other type shows its type key.
        priceText.text = item.itemType.Key == "CashPack" ? item.coin.ToString() : item.itemType.Key;
    }

    public void OnBuy()
    {
        ZallalinSDK.Instance().BillItem(this, item.purchaseId);
    }

    public override void BuySucceeded()
    {
        // Sets the PlayerPrefs flag that makes CheckButtonState return false from now on.
        FirstPurchaseSingleton.instance.SetPurchased();
        FindObjectOfType<FirstPurchaseControl>().FistPurchase(this);
        FirstPurchaseCheckButton.CheckAllButtonState();
    }

    public void ShowItemAniamtor()
    {
        animator.Play("Bought");
    }
}
