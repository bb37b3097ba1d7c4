/*
 * Holds game-mode state as PlayerPrefs flags: whether free or X mode is current or unlocked,
 * first-run defaults, and a saved car position and angle. It is a lazily created singleton reached
 * through GetSington and kept across scene loads. Free mode can also be unlocked by the star total
 * over the first 40 levels, compared with the threshold in Main's user data.
 */
using UnityEngine;

public class ModeInfo : MonoBehaviour
{

    private static ModeInfo sington;
    public bool useStarUnlock=false;
    /// <summary>
    /// These strings are PlayerPrefs keys, not values; flags count as true only when stored as 1.
    /// </summary>
    public string IsFreeMode = "IsFreeMode";
    public string IsXMode = "IsXMode";
    public string FreeModeIsUnLock = "FreeModeIsUnLock";
    public string XModeIsUnLock="XModeIsUnLock";
    public string HaveEnteredFreeMode = "HaveEnteredFreeMode";
    public string HelicopterFreeModeIsUnlock = "HelicopterFreeModeIsUnlock";
    public string HelicopterLevelModeIsUnlock = "HelicopterLevelModeIsUnlock";

    public static ModeInfo GetSington()
    {
        // Only this method assigns the static field. The new GameObject survives scene loads, and
        // AddComponent runs Awake at once, which applies the first-run defaults.
        if(sington==null)
        {
            GameObject go = new GameObject();
            go.name = "ModeInfoSington";
            GameObject.DontDestroyOnLoad(go);
            sington = go.AddComponent<ModeInfo>();
        }

        return sington;
    }

    #region
    public string carPosition_X = "carPosition_X";
    public string carPosition_Y = "carPosition_Y";
    public string carPosition_Z = "carPosition_Z";

    public string carAngle_X = "carAngle_X";
    public string carAngle_Y = "carAngle_Y";
    public string carAngle_Z = "carAngle_Z";

    public void StoreCarPosition(Vector3 position,Vector3 angle)
    {
        // Each component is stored under its own float key. Missing keys read back as 0, so
        // oldCarPosition and oldCarAngle return a zero vector before anything is stored.
        PlayerPrefs.SetFloat(carPosition_X, position.x);
        PlayerPrefs.SetFloat(carPosition_Y, position.y);
        PlayerPrefs.SetFloat(carPosition_Z, position.z);

        PlayerPrefs.SetFloat(carAngle_X, angle.x);
        PlayerPrefs.SetFloat(carAngle_Y, angle.y);
        PlayerPrefs.SetFloat(carAngle_Z, angle.z);
    }

    public Vector3 oldCarPosition()
    {
        Vector3 position = new Vector3(PlayerPrefs.GetFloat(carPosition_X), PlayerPrefs.GetFloat(carPosition_Y), PlayerPrefs.GetFloat(carPosition_Z));
        return position;
    }

    public Vector3 oldCarAngle()
    {
        Vector3 angle = new Vector3(PlayerPrefs.GetFloat(carAngle_X), PlayerPrefs.GetFloat(carAngle_Y), PlayerPrefs.GetFloat(carAngle_Z));
        return angle;
    }
    #endregion

    // Use this for initialization
    void Awake()
    {
        GameStartSet();
    }

    public void GameStartSet()
    {
        // Runs only until "FristTime_Set" is written, so these defaults are applied once while
        // that key persists; the helicopter keys are not reset here.
        if (PlayerPrefs.GetInt("FristTime_Set", 0) == 0)
        {
            PlayerPrefs.SetInt(IsFreeMode, 0);
            PlayerPrefs.SetInt(IsXMode, 0);
            PlayerPrefs.SetInt(FreeModeIsUnLock, 0);
            PlayerPrefs.SetInt(XModeIsUnLock, 0);
            PlayerPrefs.SetInt(HaveEnteredFreeMode, 0);
            PlayerPrefs.SetInt("FristTime_Set", 1);
        }
    }

    public bool IsInFreeMode()
    {
        if (PlayerPrefs.GetInt(IsFreeMode) == 1)
        {
            return true;
        }

        return false;
    }

    public bool IsInXMode()
    {
        if(PlayerPrefs.GetInt(IsXMode)==1)
        {
            return true;
        }

        return false;
    }

    public bool UnlockFreeMode()
    {
        // With useStarUnlock on and, say, 30 stars required and 32 earned, the unlock is saved.
        // The saved flag keeps the mode unlocked even if useStarUnlock is later turned off.
        if (NowStarNumber() >= Main.Sington().GetUserData().FreeModeUnockStarNumber&&useStarUnlock)
        {
            PlayerPrefs.SetInt(FreeModeIsUnLock, 1);
            return true;
        }
        else
        {
            if (PlayerPrefs.GetInt(FreeModeIsUnLock) == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }


    public bool UnlockXMode()
    {
        if (PlayerPrefs.GetInt(XModeIsUnLock) == 1)
        {
            return true;
        }
        return false;
    }

    public bool UnlockHelicopterFreeMode()
    {
        if (PlayerPrefs.GetInt(HelicopterFreeModeIsUnlock)==1)
        {
            return true;
        }

        return false;
    }

    public bool UnlockHelicopterLevelMode()
    {
        if(PlayerPrefs.GetInt(HelicopterLevelModeIsUnlock)==1)
        {
            return true;
        }

        return false;
    }

    public bool ShowCanPlayFreeMode()
    {
        // True only while free mode has never been entered and the star threshold is met; a
        // missing HaveEnteredFreeMode key counts as 0.
        if (PlayerPrefs.GetInt(HaveEnteredFreeMode, 0) == 0 && NowStarNumber() >= Main.Sington().GetUserData().FreeModeUnockStarNumber)
        {
            return true;
        }

        return false;
    }

    public int NowStarNumber()
    {
        int number = 0;
        // Sums the stars of levels 1 through 40, so each call makes 40 level-data lookups in Main.
        for(int i = 0; i < 40; i++)
        {
            number += Main.Sington().GetNowLevelData(i + 1).nowStars;
        }

        return number;
    }
}
