/*
 * Reads and writes Unity's global time scale; 0 pauses scaled time.
 */
using UnityEngine;

public static class TimeManager
{
    public static float scale
    {
        get { return Time.timeScale; }
        set { Time.timeScale = value; }
    }
}
