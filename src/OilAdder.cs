/*
 * Keeps the user's oil level through a singleton made on first use that survives scene loads.
 * Inside a scene whose name holds ingame, in free or X mode, Update drains the oil unless endless
 * oil was bought. Elsewhere it refills a share of the tank every addOilInterval while the tank
 * isn't full. WatchADsdPlayerLife adds a percent of maxOil, capped at maxOil.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The oil tank: used while driving a free- or X-mode level, refills a share every interval outside a level.</summary>
public class OilAdder : MonoBehaviour
{
    private static OilAdder sington;
    public float maxOil = 100;
    public float addOilNumber = 10;
    public float addOilInterval = 300;
    public float useOilPerSecond = 0.2f;
    public float remainAddoilTime;
    public string realMoneyBuy_Oil = "realMoneyBuy_Oil";

    public static OilAdder GetSington()
    {
        if (sington == null)
        {
            GameObject go = new GameObject();
            go.name = "OilAdderSington";
            GameObject.DontDestroyOnLoad(go);
            sington = go.AddComponent<OilAdder>();
        }
        return sington;
    }

    void Awake()
    {
        remainAddoilTime = addOilInterval;
    }

    void Update()
    {
        if (!CanUpdateOil() && (ModeInfo.GetSington().IsInFreeMode() || ModeInfo.GetSington().IsInXMode()) && !OilAddCanvas.isForEverOil())
        {
            // Scaled time, so a paused game drains nothing; the level never falls below zero.
            Main.Sington().GetUserData().gameOil = Mathf.Max(0, Main.Sington().GetUserData().gameOil - useOilPerSecond * Time.deltaTime);
        }
        // A full tank returns here before the countdown, which then keeps its remaining time
        // instead of resetting.
        if (!CanUpdateOil() || Main.Sington().GetUserData().gameOil >= maxOil)
        {
            return;
        }
        // Unscaled time, so the refill clock runs during pauses; by default 10 / 100 * 100 gives
        // 10 percent every 300 seconds.
        remainAddoilTime -= Time.unscaledDeltaTime;
        if (remainAddoilTime <= 0)
        {
            remainAddoilTime = addOilInterval;
            WatchADsdPlayerLife(addOilNumber / maxOil * 100);
        }
    }

    /// <summary>The tank refills outside a level only.</summary>
    public bool CanUpdateOil()
    {
        return !Application.loadedLevelName.Contains("ingame");
    }

    public float OilPesent()
    {
        return Main.Sington().GetUserData().gameOil / maxOil * 100;
    }

    public void SetTime(Text text, float seconds)
    {
        int minutes = (int)(seconds / 60);
        // For example, 125 seconds gives 2 minutes and 5 seconds, shown as "02:05".
        text.text = minutes.ToString("00") + ":" + ((int)(seconds - minutes * 60)).ToString("00");
    }

    /// <summary>Adds that percent of a tank.</summary>
    public void WatchADsdPlayerLife(float percent)
    {
        Main.Sington().GetUserData().gameOil = Mathf.Min(maxOil, Main.Sington().GetUserData().gameOil + maxOil * percent / 100);
    }
}
