// Stand-ins for small outside services the game calls: RCCCarControllerV2 (the vehicle physics asset),
// AnalyticsEvent (analytics: each event logs), eeGames.Widget (the widget manager: logs the widget it
// opens), VascoGames.Rateme (records completed levels; no rating dialog), MobileScreenshot and
// WelbeVel.MoreGames (log), and the namespaces the scripts name only in `using` lines. Not their makers' code.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only the canControl flag exists here and this stub drives no car, so clearing it stops nothing;
/// in RCC, setting canControl to false makes the car ignore player input.
/// </summary>
public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl = true;
}

public static class AnalyticsEvent
{
    public static void LogEvent(string name) { Debug.Log("[Analytics] " + name); }
    public static void LogUnlockGameModeShowMenu(string mode) { LogEvent("unlock menu " + mode); }
    public static void LogUnlockGameModeClick(string mode, string way) { LogEvent("unlock click " + mode + " " + way); }
    public static void LogUnlockGameModeSuccess(string mode, string way) { LogEvent("unlock success " + mode + " " + way); }
    public static void LogItemShowMenuEvent(string menu) { LogEvent("menu " + menu); }
    public static void LogItemSuccessEvent(string item) { LogEvent("success " + item); }
    public static void LogUnlockItemClickEvent(string item, string way) { LogEvent("item click " + item + " " + way); }
    public static void LogUnlockItemSuccessEvent(string item, string way) { LogEvent("item success " + item + " " + way); }
    public static void CheckLogEvent(bool use, Action log) { if (use) log(); }
}

namespace eeGames.Widget
{
    public enum WidgetName { ShopPanle }

    public class WidgetManager
    {
        public static readonly WidgetManager Instance = new WidgetManager();
        public void Push(WidgetName widget, bool a, bool b, bool c, bool d) { Debug.Log("[Widget] open " + widget); }
    }
}

namespace VascoGames.Rateme
{
    public class RatemeLevelHandler : MonoBehaviour
    {
        static RatemeLevelHandler instance;
        public List<string> completedLevels = new List<string>();

        public static RatemeLevelHandler GetInstance()
        {
            if (instance == null)
            {
                GameObject go = new GameObject("RatemeLevelHandler");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<RatemeLevelHandler>();
            }
            return instance;
        }

        public void CompleteLevel(string levelId, Action done)
        {
            completedLevels.Add(levelId);
            if (done != null) done();
        }
    }
}

namespace MobileScreenshot
{
    public class MobileScreenshotManager
    {
        static readonly MobileScreenshotManager instance = new MobileScreenshotManager();
        public static MobileScreenshotManager Instance() { return instance; }
        public void GetScreenshot(Camera camera, UnityEngine.UI.Button button) { Debug.Log("[Screenshot] from " + camera.name); }
    }
}

namespace WelbeVel.MoreGames
{
    public class MoreGamesManager
    {
        static readonly MoreGamesManager instance = new MoreGamesManager();
        public static MoreGamesManager GetInstance() { return instance; }
        public void Show() { Debug.Log("[MoreGames] show"); }
    }
}

namespace Facebook.Unity { internal static class Placeholder { } }
namespace GaldeNor.Runtime { internal static class Placeholder { } }
namespace WelbeVel.TMS { internal static class Placeholder { } }
namespace WelbeVel.Common { internal static class Placeholder { } }
namespace VT.GoogleAnalytics { internal static class Placeholder { } }
namespace FluffyUnderware.Curvy.Examples { internal static class Placeholder { } }
