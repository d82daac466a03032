/*
 * Holds the crusade state the server reports: the current level, chest, reset count, each hero's
 * HP and MP ratios, and an enemy avatar name per level. requestCrusadeCheckData sends code 11000
 * with no payload, and parseCrusadeCheckData builds the instance from the reply. The static
 * getters and resurgeHero all work on the instance that DataManager returns. As a result, changes
 * made by resurgeHero are what later getCrusadeHero calls see.
 */
using System.Collections.Generic;
using SimpleJSON;

/// 
/// 检查扫荡数据
/// 
public class CrusadeHeroStateData
{
    public int heroID;
    public int deadCount;
    public float hpRatio;
    public float mpRatio;
    public bool isDead;
    public CrusadeHeroStateData()
    {
    }

    public static CrusadeHeroStateData parseCrusadeHeroData(SimpleJSON.JSONNode pJsonNode)
    {
        CrusadeHeroStateData tData = new CrusadeHeroStateData();
        tData.heroID = (int)pJsonNode["heroId"];
        // Ratios arrive as integers scaled by 10000; for example, hp 5000 gives 0.5 and 10000
        // gives 1.0.
        tData.hpRatio = ((int)pJsonNode["hp"]) * 0.0001f;
        tData.mpRatio = ((int)pJsonNode["sp"]) * 0.0001f;
        // A hero counts as dead exactly when its HP ratio is zero or below; deadCount is not set
        // here and stays 0.
        tData.isDead = tData.hpRatio <= 0f;
        return tData;
    }
}

public class CrusadeEnemyIconData
{
    public int crusadeID;
    public string iconName;

    public CrusadeEnemyIconData()
    {
    }

    public static CrusadeEnemyIconData parseCrusadeEnemyIconData(SimpleJSON.JSONNode pJsonNode)
    {
        CrusadeEnemyIconData tData = new CrusadeEnemyIconData();
        tData.crusadeID = (int)pJsonNode["levelId"];
        tData.iconName = (string)pJsonNode["avatar"];

        return tData;
    }
}

public class CrusadeCheckData : BaseData
{
    public int crusadeID;
    public int chestID;
    public int resetCount;
    public List<CrusadeHeroStateData> crusadeHeroes;
    public List<CrusadeEnemyIconData> enemyIcons;

    public Dictionary<int, CrusadeEnemyData> crusadeEnemyDic = new Dictionary<int, CrusadeEnemyData>();

    public CrusadeCheckData()
    {
    }

    public static void requestCrusadeCheckData()
    {
        Singleton<NetworkManager>.Instance.sendData(11000, null);
    }

    public static CrusadeCheckData parseCrusadeCheckData(SimpleJSON.JSONNode pJsonNode)
    {
        CrusadeCheckData tData = new CrusadeCheckData();
        tData.crusadeID = (int)pJsonNode["levelId"];
        tData.chestID = (int)pJsonNode["rewardId"];
        tData.resetCount = (int)pJsonNode["expeditionResetCount"];
        tData.crusadeHeroes = new List<CrusadeHeroStateData>();
        JSONArray tArray = (JSONArray)pJsonNode["heroStateList"];
        foreach (JSONNode tNode in tArray)
        {
            tData.crusadeHeroes.Add(CrusadeHeroStateData.parseCrusadeHeroData(tNode));
        }
        tData.enemyIcons = new List<CrusadeEnemyIconData>();
        JSONArray tNameArray = (JSONArray)pJsonNode["avatarList"];
        foreach (JSONNode tNode in tNameArray)
        {
            tData.enemyIcons.Add(CrusadeEnemyIconData.parseCrusadeEnemyIconData(tNode));
        }
        return tData;
    }

    public static CrusadeCheckData getCurrent()
    {
        CrusadeCheckData result = Singleton<DataManager>.Instance.getData<CrusadeCheckData>();
        return result;
    }

    public static CrusadeHeroStateData getCrusadeHero(int pHeroID)
    {
        CrusadeCheckData tData = Singleton<DataManager>.Instance.getData<CrusadeCheckData>();
        // A hero missing from the list is returned as a new object at full HP, empty MP and alive,
        // and is not added to the list.
        CrusadeHeroStateData tHeroData = tData.crusadeHeroes.Find(pHero => pHero.heroID == pHeroID);
        if (tHeroData == null)
        {
            tHeroData = new CrusadeHeroStateData();
            tHeroData.heroID = pHeroID;
            tHeroData.hpRatio = 1f;
            tHeroData.mpRatio = 0f;
            tHeroData.isDead = false;
        }
        return tHeroData;
    }

    public static string getEnemyIcon(int pCrusadeID)
    {
        CrusadeCheckData tData = Singleton<DataManager>.Instance.getData<CrusadeCheckData>(); ;
        // Takes the icon of the first entry whose crusadeID matches.
        string tIcon = tData.enemyIcons.Find(pEnemy => pEnemy.crusadeID == pCrusadeID).iconName;
        return tIcon;
    }

    public static void resurgeHero(int pHeroID)
    {
        CrusadeCheckData tData = Singleton<DataManager>.Instance.getData<CrusadeCheckData>();
        // Every entry with the ID is reset to full HP, empty MP and alive, not only the first. An
        // ID with no entry changes nothing, and getCrusadeHero already reports that same state for
        // it.
        foreach (CrusadeHeroStateData tHero in tData.crusadeHeroes)
        {
            if (tHero.heroID == pHeroID)
            {
                tHero.hpRatio = 1f;
                tHero.mpRatio = 0f;
                tHero.isDead = false;
            }
        }
    }
}
