using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game through the host, as a player typing commands would.</summary>
public static class Play
{
    public static void Start() { Program.Start(); }

    /// <summary>
    /// Commands run in order in one shared game and shared PlayerPrefs, so test parallelization is
    /// turned off for this assembly.
    /// </summary>
    public static void Do(params string[] lines)
    {
        foreach (string line in lines) Program.Execute(line);
    }

    public static GameObject Find(string name) { return GameObject.Find(name); }

    /// <summary>A child by path under an active object, found even when the child is inactive.</summary>
    public static GameObject Child(string parent, string path) { return GameObject.Find(parent).transform.Find(path).gameObject; }

    public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

    public static string Text(string name) { return Get<Text>(name).text; }

    /// <summary>
    /// An object counts as hidden when it is absent or when it or any parent has zero scale.
    /// </summary>
    public static bool Shown(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) return false;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            if (t.localScale == Vector3.zero) return false;
        }
        return true;
    }

    public static GameDataEditor.GDEUserData User { get { return Main.Sington().GetUserData(); } }

    /// <summary>From the cover to the garage, as on every play after the first.</summary>
    public static void OpenGarage()
    {
        Start();
        // The first-time flag is set so that the cover leads straight to the garage.
        PlayerPrefs.SetInt("FristTime", 1);
        Do("Cover OnPlayer", "wait 1");
        Assert.Equal("Garage", Application.loadedLevelName);
    }

    /// <summary>From the garage to the level now chosen, in career mode.</summary>
    public static void StartLevel(int level)
    {
        OpenGarage();
        // The level must be chosen before OnPlay, which loads the level now set.
        Main.Sington().GetUserData().nowlevel = level;
        Do("Garage OnPlay", "wait 1");
    }

    /// <summary>From the cover to a free-mode level, the mode unlocked by a reward ad.</summary>
    public static void EnterFreeMode()
    {
        Start();
        // The mode must be unlocked by the ad before the cover's free-mode button is pressed.
        Do("Cover OnWatchAdUnlockMode", "Cover OnFreeMode", "wait 1", "Garage OnPlay", "wait 1");
    }
}
