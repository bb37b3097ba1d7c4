/*
 * Shows one car in the buy-car scroller and, when clicked, scrolls that cell toward the center
 * before telling the garage which car was chosen. SetData stores the car and redraws it. The car's
 * index comes from the number that BuyCarControl assigns in GetCellView.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using GameDataEditor;
using eeGames.Widget;

public class BuyCarItemView : EnhancedScrollerCellView
{
    private GDECarData _data;

    public Image view;
    public GameObject lockObj;
    public GameObject giftImage;
    public Garage garage;
    public int number;
    public GameObject car9Sprite;
    public GameObject car9Sprite2;

    /// <summary>
    /// Copy of number taken at click time, which JumpOver reads after the tween.
    /// </summary>
    private int _number;
    /// <summary>
    /// Set the data
    /// </summary>
    /// <param name="data">Data.</param>
    public void SetData(GDECarData data)
    {
        _data = data;
        RefreshCellView();
    }

    public override void RefreshCellView()
    {
        SetLock(!_data.isunlcok);

        // Icon files are numbered from one, so car number 0 loads "Icon/CarIcons/1".
        view.overrideSprite = Resources.Load<Sprite>("Icon/CarIcons/" + (_data.number + 1));
        view.SetNativeSize();
        if ( _data.unLockItem.unlockType.Key == "Gift")
        {
            giftImage.SetActive(true);
        }
        else
        {
            giftImage.SetActive(false);
        }
        if (_data.unLockItem.unlockType.Key == "gold")
        {
            car9Sprite.SetActive(true);
            car9Sprite2.SetActive(true);
        }
        else
        {
            car9Sprite.SetActive(false);
            car9Sprite2.SetActive(false);
        }
    }
    public void SetLock(bool isLock = true)
    {
        lockObj.SetActive(isLock);
    }

    public void OnClick()
    {
        // Example: dataIndex 1, centerNumber 2 and 10 cells give -1, which wraps to 9.
        int set_dataIndex = dataIndex - parentEnhancedScroller.centerNumber;
        if (set_dataIndex < 0) {
            set_dataIndex = dataIndex - parentEnhancedScroller.centerNumber + parentEnhancedScroller.NumberOfCells;
        }

        _number = number;

        // JumpOver is passed as the callback for when the 0.2 second linear jump ends.
        parentEnhancedScroller.JumpToDataIndex(set_dataIndex, 0, 0, true, EnhancedScroller.TweenType.linear, 0.2f, JumpOver);
    }

    public void JumpOver()
    {
        garage.BuyCarDragEnd(_number);
    }
}
