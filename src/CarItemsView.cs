/*
 * Draws one wheel, paint or image item in a garage scroller and handles unlocking and selecting
 * it. A click on an unlocked item closes the unlock prompt. A click on a locked item opens a
 * prompt whose string arguments name this object's handlers: BuyYes or BuyYesByGole for paying,
 * and WatchBuyOk for the other choice. Every click and every successful unlock posts a change
 * notification for the item type, so the car preview follows the selection even before purchase.
 * OnClick_Jump scrolls the cell toward the center, and JumpOver then passes the cached index to
 * the matching garage handler.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using GameDataEditor;
using eeGames.Widget;
using DarkTonic.MasterAudio;

public class CarItemsView : EnhancedScrollerCellView
{
    public enum ItemType
    {
        wheel,
        paint,
        image,
    }

    public GDEItemData _data;

    public Image view;
    public GameObject lockObj;

    public ItemType type;
    public Garage garage;
    /// <summary>
    /// Index of the item within one copy of the list, set by the owning scroller control.
    /// </summary>
    public int number;

    private int _number;
    /// <summary>
    /// Set the data
    /// </summary>
    /// <param name="data">Data.</param>
    public void SetData(GDEItemData data)
    {
        _data = data;
        RefreshCellView();
    }

    public override void RefreshCellView()
    {
        SetLock(!_data.isunlcok);

        // Paint items tint the image with the stored color, while wheel and image items load a
        // sprite from "Icon/" plus the icon name.
        if (type == ItemType.paint)
        {
            view.color = _data.paintcolor;
        }
        else if (type == ItemType.wheel)
        {
            view.overrideSprite = Resources.Load<Sprite>("Icon/" + _data.icon);
            view.SetNativeSize();
        }
        else
        {
            view.overrideSprite = Resources.Load<Sprite>("Icon/" + _data.icon);
            view.SetNativeSize();
        }
    }
    public void SetLock(bool isLock = true)
    {
        lockObj.SetActive(isLock);
    }

    public void OnClick()
    {
        if (_data.isunlcok)
        {
            WatchAdToUnlockItem.CloseInfo();
        }
        else
        {
            if (type == ItemType.paint)
            {
                WatchAdToUnlockItem.AddInfo(this.gameObject, "Do you wanna unlock this paint?", _data.money.ToString(), "BuyYes","WatchBuyOk");
            }
            if (type == ItemType.wheel)
            {
                WatchAdToUnlockItem.AddInfo(this.gameObject, "Do you wanna unlock this tyre?", _data.money.ToString(), "BuyYes", "WatchBuyOk");
            }
            if (type == ItemType.image)
            {
                WatchAdToUnlockItem.AddInfo(this.gameObject, "Do you wanna unlock this image?", _data.money.ToString(), "BuyYesByGole", "WatchBuyOk");
            }
        }
        // Runs whether or not the item is locked, so a locked item is still previewed.
        ChangeData();
    }

    private void ChangeData()
    {
        if (type == ItemType.paint)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeColor");
        }
        if (type == ItemType.wheel)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeWheel");
        }
        if (type == ItemType.image)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeImage");
        }
    }

    private void WatchBuyOk()
    {
        _data.isunlcok = true;
        SetLock(false);
        ChangeData();
        MasterAudio.PlaySound("Buy");
    }
    private void BuyYes()
    {
        // Paint and wheel prices are paid from money, while BuyYesByGole charges the same price
        // value in gold instead.
        if (Main.Sington().GetUserData().money >= _data.money)
        {
            Main.Sington().GetUserData().money -= _data.money;

            _data.isunlcok = true;

            SetLock(false);
            ChangeData();
            MasterAudio.PlaySound("Buy");
        }
        else
        {
            // The info window gets "GoShop" and "OnClick" as handler names on this object.
            InfoWindowsCtrl.AddInfo(this.gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop", false, "OnClick");
        }
    }

    private void BuyYesByGole()
    {
        if (Main.Sington().GetUserData().gold >= _data.money)
        {
            Main.Sington().GetUserData().gold -= _data.money;

            _data.isunlcok = true;

            SetLock(false);
            ChangeData();
            MasterAudio.PlaySound("Buy");
        }
        else
        {
            InfoWindowsCtrl.AddInfo(this.gameObject, "Not enough gold!", string.Empty,true,"FreashPage");
        }
    }

    private void GoShop()
    {
        WidgetManager.Instance.Push(WidgetName.ShopPanle, true, false, false, false);
    }

    /// <summary>
    /// Handler named by the not-enough-gold window; it reselects the cached item through JumpOver.
    /// </summary>
    private void FreashPage()
    {
        JumpOver();
    }

    public void OnClick_Jump()
    {
        int set_dataIndex = dataIndex - parentEnhancedScroller.centerNumber;
        if (set_dataIndex < 0)
        {
            set_dataIndex = dataIndex - parentEnhancedScroller.centerNumber + parentEnhancedScroller.NumberOfCells;
        }

        // Cached so that the garage call after the tween uses the index from click time, even if
        // the cell is recycled in the meantime.
        _number = number;

        parentEnhancedScroller.JumpToDataIndex(set_dataIndex, 0, 0, true, EnhancedScroller.TweenType.linear, 0.2f, JumpOver);
    }

    public void JumpOver()
    {
        if (type == ItemType.paint)
        {
            garage.PaintDragEnd(_number);
        }
        if (type == ItemType.wheel)
        {
            garage.WheelDragEnd(_number);
        }
        if (type == ItemType.image)
        {
            garage.ImageDragEnd(_number);
        }
    }
}
