using UnityEngine;

/// <summary>A point of the world shown on the map in use, and again on another map.</summary>
public class MiniMapPoint : MonoBehaviour
{
    public GameObject inMiniMapUI;

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "AddToAnotherMap");
        AddToMap();
    }

    void AddToAnotherMap(NotificationCenter.Notification note)
    {
        AddToMap();
    }

    void AddToMap()
    {
        if (MiniMap.single == null)
        {
            return;
        }
        if (inMiniMapUI != null)
        {
            Destroy(inMiniMapUI);
        }
        inMiniMapUI = MiniMap.single.AddMark("MapPoint_" + name, transform.position);
        MiniMap.single.points.Add(this);
    }

    void OnDestroy()
    {
        if (inMiniMapUI != null)
        {
            Destroy(inMiniMapUI);
        }
    }
}
