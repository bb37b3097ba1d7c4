/*
 * Gives access to the game data through a singleton made on first use that survives scene loads.
 * The getters read User and Level records by key and list keys by schema, and EarnMoney adds to
 * the user's gold or money on the User record.
 */
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;

public class Main : MonoBehaviour
{
    private static Main sington;
    public bool isfirstgame = true;

    public static Main Sington()
    {
        if (sington == null)
        {
            GameObject go = new GameObject();
            go.name = "MainSington";
            GameObject.DontDestroyOnLoad(go);
            // AddComponent runs Awake at once, so gde_data is loaded before the first Sington call
            // returns.
            sington = go.AddComponent<Main>();
        }

        return sington;
    }

    void Awake()
    {
        GDEDataManager.Init("gde_data");
    }

    public GDEUserData GetUserData()
    {
        GDEUserData data;
        GDEDataManager.DataDictionary.TryGetCustom("User", out data);
        return data;
    }

    public GDELevelData GetNowLevelData(int level)
    {
        GDELevelData data;
        // Level 3 reads the record keyed "Level3".
        GDEDataManager.DataDictionary.TryGetCustom("Level" + level, out data);
        return data;
    }

    public List<string> GetKeysBySchema(string schema)
    {
        List<string> keys;
        GDEDataManager.GetAllDataKeysBySchema(schema, out keys);
        return keys;
    }

    public static void EarnMoney(int number, bool isGold)
    {
        if (isGold)
        {
            Sington().GetUserData().gold += number;
        }
        else
        {
            Sington().GetUserData().money += number;
        }
    }
}
