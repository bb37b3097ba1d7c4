/*
 * Each frame, shows only the children on the current page; page p holds children p*perPage up to
 * p*perPage+perPage-1.
 */
using UnityEngine;

/// <summary>Shows the items under it a page at a time.</summary>
public class PageSelect : MonoBehaviour
{
    public int page;
    public int pageCount;
    public int perPage = 1;

    public void SetMaxPage(int count, int perPage)
    {
        this.perPage = Mathf.Max(1, perPage);
        // Ceiling division: 7 items at 3 per page give (7+2)/3 = 3 pages.
        pageCount = (count + this.perPage - 1) / this.perPage;
        page = 0;
    }

    void LateUpdate()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject item = transform.GetChild(i).gameObject;
            bool show = i / perPage == page;
            if (item.activeSelf != show)
            {
                item.SetActive(show);
            }
        }
    }
}
