/*
 * Builds the first-purchase item buttons from every "UnLockItem" record. CreateItems drops records
 * with a negative order and sorts the rest by the order field that useOutLetsOrder selects. It
 * puts the first targetSpecialItemCount items into the special parent and the rest into the paged
 * parent, and reuses buttons kept in itemButtons from earlier calls.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using GameDataEditor;
using UnityEngine;

public class FirstPurchaseFill : MonoBehaviour
{
    public FirstPurchaseItem itemPrefab;
    public Transform itemParent;
    public PageSelect pageSelect;
	/// <summary>
	/// Picks outletsPurchaseListOrder over firstPurchaseListOrder for both filtering and sorting.
	/// </summary>
	public bool useOutLetsOrder;

    [Header("wider first purchase menu config (optional)")]
    public FirstPurchaseItem specialItemPrefab;
    public Transform specialItemParent;
    public int targetSpecialItemCount;

    public int elementCountPerPage = 4;

    public List<GDEUnLockItemData> items = new List<GDEUnLockItemData>();
    public List<FirstPurchaseItem> itemButtons = new List<FirstPurchaseItem>();

    public void CreateItems()
    {
        
        items.Clear();

        List<string> allDataKeys = Main.Sington().GetKeysBySchema("UnLockItem");
        for (int i = 0; i < allDataKeys.Count; i++)
        {
			GDEUnLockItemData data;
            GDEDataManager.DataDictionary.TryGetCustom(allDataKeys[i], out data);
            items.Add(data);
        }

        for(int i = 0; i < items.Count; ++i)
        {
            GDEUnLockItemData data = items[i];
			// A negative order hides the record; i is stepped back after RemoveAt so the item
			// shifted into slot i is still checked.
			if (GetPurchaseSortOrder(data, useOutLetsOrder) < 0)
            {
                items.RemoveAt(i);
                --i;
            }
        }

		// Sorts ascending by order value, so lower numbers come first and fill the special slots.
		items.Sort((GDEUnLockItemData a, GDEUnLockItemData b) =>
		{
			return GetPurchaseSortOrder(a, useOutLetsOrder) - GetPurchaseSortOrder(b, useOutLetsOrder);
		});

        if (specialItemParent == null)
        {
            targetSpecialItemCount = 0;
        }
        else
        {
            // Without a special parent no item is special; otherwise the count stays between 0 and
            // the number of items.
            targetSpecialItemCount = Mathf.Clamp(targetSpecialItemCount, 0, items.Count);
        }

        // disable shadow items
        if (itemPrefab.transform.parent == itemParent || itemPrefab.transform.parent == specialItemParent)
        {
            // A prefab placed under either parent is a template in the scene and is hidden so it
            // does not show as an extra item.
            itemPrefab.gameObject.SetActive(false);
        }

        if(specialItemPrefab!=null)
        {
            if (specialItemPrefab.transform.parent == itemParent || specialItemPrefab.transform.parent == specialItemParent)
            {
                specialItemPrefab.gameObject.SetActive(false);
            }
        }

        if (specialItemPrefab == null)
        {
            specialItemPrefab = itemPrefab;
        }


        // Only the non-special items are paged; for example, 6 items with 2 special pass 4 items
        // with 4 per page.
        pageSelect.SetMaxPage(items.Count - targetSpecialItemCount, elementCountPerPage);
        for (int i = 0; i < items.Count; i++)
        {
            FirstPurchaseItem itemButton = null;
            FirstPurchaseItem prefabItem = i < targetSpecialItemCount ? specialItemPrefab : itemPrefab;
            Transform parent = i < targetSpecialItemCount ? specialItemParent : itemParent;
            // Sibling index counts within each parent: with 2 special items, item 3 becomes child
            // 1 of itemParent.
            int siblingIndex = i < targetSpecialItemCount ? i : i - targetSpecialItemCount;

            // A slot is rebuilt when it is missing or its button has been destroyed; existing
            // buttons keep their parent and order and only get new info.
            if (itemButtons.Count <= i || itemButtons[i] == null)
            {
                itemButton = Instantiate(prefabItem);

                itemButton.gameObject.SetActive(true);

                itemButton.transform.SetParent(parent);
                itemButton.transform.localPosition = prefabItem.transform.localPosition;
                itemButton.transform.localScale = prefabItem.transform.localScale;

                if (itemButtons.Count <= i)
                {
                    itemButtons.Add(itemButton);
                }
                else
                {
                    itemButtons[i] = itemButton;
                }

                itemButton.transform.SetSiblingIndex(siblingIndex);
            }
            else
            {
                itemButton = itemButtons[i];
            }

            itemButton.FillInfo(items[i]);
        }
    }

	private static int GetPurchaseSortOrder(GDEUnLockItemData itemData, bool useOutLetsOrder)
	{
		return useOutLetsOrder ? itemData.outletsPurchaseListOrder : itemData.firstPurchaseListOrder;
	}
}
