using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>Schema "User": the player's purse and progress.</summary>
    public class GDEUserData : IGDEData
    {
        public string Key { get; set; }
        public int money;
        public int gold;
        public int nowlevel;
        public int nowcar;
        public float gameOil;
        public int FreeModeUnockStarNumber;
    }

    /// <summary>Schema "Level": time allowed, star thresholds (seconds left), stars won, rewards.</summary>
    public class GDELevelData : IGDEData
    {
        public string Key { get; set; }
        public float Time;
        public float g1st;
        public float g2st;
        public float g3st;
        public int nowStars;
        public int money;
        public int exmoney;
        public bool isunlcok;
    }

    /// <summary>Schema "Car": a bus with its paints, wheels and images.</summary>
    public class GDECarData : IGDEData
    {
        public string Key { get; set; }
        public int number;
        public bool isunlcok;
        public GDEUnLockItemData unLockItem;
        public List<GDEItemData> paint_list;
        public List<GDEItemData> wheel_list;
        public List<GDEItemData> image_list;
    }

    /// <summary>Schema "Item": a paint, wheel or image of a car.</summary>
    public class GDEItemData : IGDEData
    {
        public string Key { get; set; }
        public bool isunlcok;
        public Color paintcolor;
        public string icon;
        public int money;
    }

    /// <summary>Schema "UnLockItem": how a car or pack is had, and its place in the purchase lists (-1: not listed).</summary>
    public class GDEUnLockItemData : IGDEData
    {
        public string Key { get; set; }
        public GDEUnlockTypeData unlockType;
        public GDEItemTypeData itemType;
        public int coin;
        public string purchaseId;
        public int firstPurchaseListOrder;
        public int outletsPurchaseListOrder;
    }

    /// <summary>Schema "UnlockType": key only ("gold", "Gift", "money", "purchase").</summary>
    public class GDEUnlockTypeData : IGDEData
    {
        public string Key { get; set; }
    }

    /// <summary>Schema "ItemType": key only ("Vehicle", "CashPack", "RemoveAd").</summary>
    public class GDEItemTypeData : IGDEData
    {
        public string Key { get; set; }
    }
}
