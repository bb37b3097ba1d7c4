using UnityEngine;

/// <summary>The oil canvas opened by buy oil: closing it resumes time.</summary>
public class OilAddCanvas : MonoBehaviour
{
    /// <summary>Endless oil is a purchase; the store here never sells it.</summary>
    public static bool isForEverOil()
    {
        return PlayerPrefs.GetInt("ForEverOil", 0) == 1;
    }

    public void Close()
    {
        TimeManager.scale = 1;
        Destroy(gameObject);
    }
}
