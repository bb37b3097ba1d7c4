// The host: plays the Unity player's part for the game. It registers the scenes and prefabs, loads
// "Cover", then runs one command a line from standard input (see README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>The store's callbacks and the rewards only a paid purchase hands out: no typed command forges them.</summary>
    static readonly string[] storeOnly = { "BuySucceeded", "OnRewardAdCompleted", "UnlockXMode", "OnXModeEnter", "FistPurchase", "CashReward", "CarReward", "RemoveAdReward" };

    public static void Main()
    {
        Start();
        string line;
        // Stops once the game asks to quit, or when standard input ends and ReadLine gives null.
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            // Each command is echoed, so every reply in the output follows the line that caused
            // it.
            Console.WriteLine("> " + line);
            Execute(line);
        }
    }

    /// <summary>A fresh engine with the game's scenes, at the "Cover" scene.</summary>
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene("Cover");
        Engine.Step(1f / 30);
    }

    public static void Execute(string line)
    {
        // Splits into at most three words, and the third keeps its inner spaces: "Label SetText
        // hello there" passes "hello there" as one argument.
        string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        if (words[0] == "wait" && words.Length > 1)
        {
            if (float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) Engine.Run(seconds);
            else Console.WriteLine("wait takes seconds, not " + words[1]);
            return;
        }
        if (words[0] == "look")
        {
            Look();
            return;
        }
        if (words[0] == "post" && words.Length > 1)
        {
            NotificationCenter.DefaultCenter.PostNotification(null, words[1]);
        }
        else if (words.Length > 1)
        {
            GameObject target = GameObject.Find(words[0]);
            if (target == null) Console.WriteLine("no active object " + words[0]);
            else if (storeOnly.Contains(words[1])) Console.WriteLine("only the store calls " + words[1]);
            else
            {
                // A method that throws prints its message, and the session goes on.
                try { target.SendMessage(words[1], words.Length > 2 ? Argument(words[2]) : null); }
                catch (Exception e) { Console.WriteLine(e.Message); }
            }
        }
        else Console.WriteLine("commands: wait S | look | post NAME | OBJECT METHOD [ARG]");
        // Every command except wait, look and an empty line advances one frame of 1/30 s,
        // including a mistyped one.
        Engine.Step(1f / 30);
    }

    static object Argument(string word)
    {
        // Tried in this order: "3" becomes int 3, "3.5" becomes float 3.5, "true" or "False"
        // becomes a bool, and anything else stays a string.
        if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
        if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
        if (bool.TryParse(word, out bool b)) return b;
        return word;
    }

    /// <summary>The scene's name, then every Text on screen: active and not scaled away.</summary>
    public static void Look()
    {
        Console.WriteLine("scene: " + Application.loadedLevelName);
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Where(Shown))
        {
            Console.WriteLine(text.name + ": " + text.text);
        }
    }

    static bool Shown(Component c)
    {
        for (Transform t = c.transform; t != null; t = t.parent)
        {
            // A zero scale on the text or on any parent hides it, and that is how Scenes hides its
            // panels.
            if (t.localScale == Vector3.zero) return false;
        }
        return true;
    }
}
