/*
 * Loads the "gde_data" game data on Awake and exposes it as the raw dictionary, as keys per
 * schema, as level records by index and as the user record. A lazily created static instance, kept
 * across scene loads, backs the money helpers. These helpers read and change the user record's
 * money and can play the "Buy" sound.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
using DarkTonic.MasterAudio;

public class Main : MonoBehaviour
{

    public int nowLevel = 1;
    public int nowCoins = 0;
    /// <summary>
    /// Set only by Sington, which creates the instance on first use.
    /// </summary>
    private static Main mainSington;

    void Awake()
    {
        GDEDataManager.Init("gde_data", false);
    }

    public Dictionary<string,object> GetGameDate()
    {
        return GDEDataManager.DataDictionary;
    }
    
    public List<string> GetKeysBySchema(string schemaName)
    {
        List<string> keys;
        GDEDataManager.GetAllDataKeysBySchema(schemaName, out keys);
        return keys;
    }

    public GDELevelDataData GetNowLevelData(int levelIndex)
    {
        GDELevelDataData dataData;
        // Keys are "level" plus the index; for example, 3 looks up "level3".
        GetGameDate().TryGetCustom(string.Format("level{0}",levelIndex), out dataData);        
        return dataData;
    }
    
    public GDEUserDataData GetUserData()
    {
        GDEUserDataData dataData;
        GetGameDate().TryGetCustom("UserData", out dataData);
        return dataData;
    }
    void Update()
    {

    }

    /// <summary>
    /// Main的无脚本单例
    /// </summary>
    public static Main Sington()
    {
        // AddComponent runs Awake at once, so the data is loaded before the new instance is
        // returned.
        if (mainSington == null)
        {
            GameObject mainObj = new GameObject();
            mainObj.name = "Main";
            DontDestroyOnLoad(mainObj);
            mainSington = mainObj.AddComponent<Main>();
            return mainSington;
        }
        else
        {
            return mainSington;
        }
    }
    
    /// <summary>
    /// 检查余额
    /// </summary>
    public static bool CheckEnoughtMoney(int count)
    {
        // The check is inclusive: money 100 passes for count 100.
        return Sington().GetUserData().money >= count;
    }

    /// <summary>
    /// 增加财富
    /// </summary>
    public static void EarnMoney(int count, bool playSoundEffect = true)
    {
        // Forwards to AdjustMoney, with the sound on by default.
        AdjustMoney(count, playSoundEffect);
    }

    /// <summary>
    /// 调整余额
    /// </summary>
    public static void AdjustMoney(int countOffset, bool playSoundEffect)
    {
        // A negative offset spends money, and nothing here stops the balance from going below
        // zero. Callers check it with CheckEnoughtMoney first.
        Sington().GetUserData().money += countOffset;

        if(playSoundEffect)
        {
            MasterAudio.PlaySound("Buy");
        }
    }
    
}
