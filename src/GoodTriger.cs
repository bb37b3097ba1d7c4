using UnityEngine;

/// <summary>The goods on board: a good leaving the trigger is lost.</summary>
public class GoodTriger : MonoBehaviour
{
    public GameObject[] goods;
    public int totleGoods;

    void Start()
    {
        totleGoods = goods.Length;
        NotificationCenter.DefaultCenter.PostNotification(this, "GoodChange");
    }

    void OnTriggerExit(Collider other)
    {
        if (System.Array.IndexOf(goods, other.gameObject) >= 0 && totleGoods > 0)
        {
            totleGoods--;
            NotificationCenter.DefaultCenter.PostNotification(this, "GoodChange");
        }
    }
}
