using System.Collections.Generic;
using UnityEngine;

/// <summary>A minimap: the one enabled is the map in use; world x/z map to its local x/y.</summary>
public class MiniMap : MonoBehaviour
{
    public static MiniMap single;
    public List<MiniMapPoint> points = new List<MiniMapPoint>();
    public float scale = 1;

    void OnEnable()
    {
        single = this;
    }

    void OnDisable()
    {
        if (single == this)
        {
            single = null;
        }
    }

    public Vector3 WorldToMap(Vector3 position)
    {
        return new Vector3(position.x * scale, position.z * scale, 0);
    }

    /// <summary>A mark on the map at a world position.</summary>
    public GameObject AddMark(string markName, Vector3 position)
    {
        GameObject mark = new GameObject(markName);
        mark.transform.SetParent(transform, false);
        mark.transform.localPosition = WorldToMap(position);
        return mark;
    }
}
