/*
 * Starts a crusade fight with the chosen heroes and parses the enemy cards, both sides' hero
 * states and the random seed. The static getters read the CrusadeStartData stored in DataManager,
 * so a parsed reply must be stored there before they are called. Missing states default by side: a
 * friendly hero without an entry starts at full hp and alive, and an enemy without one counts as
 * dead.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrusadeStartData : BaseData
{
    public List<HeroCardUnitData> enemyCardList;
    public List<CrusadeHeroStateData> friendStates;
    public List<CrusadeHeroStateData> enemyStates;
    public int randomSeed;
    
    public static void requestCrusadeStartData(List<int> pHeros)
    {
        SimpleJSON.JSONClass tJsonNode = new SimpleJSON.JSONClass();
        SimpleJSON.JSONArray tJsonArry = new SimpleJSON.JSONArray();
        // Hero ids are sent under heroIds in the order given.
        foreach (int tID in pHeros)
        {
            SimpleJSON.JSONData tHeroData = new SimpleJSON.JSONData(tID);
            tJsonArry.Add(tHeroData);
        }
        tJsonNode["heroIds"] = tJsonArry;
        Singleton<NetworkManager>.Instance.sendData(CMDs.CRUSADE_START, tJsonNode);
    }
    
    public static CrusadeStartData parseCrusadeStartData(SimpleJSON.JSONNode pJsonNode)
    {
        CrusadeStartData tData = new CrusadeStartData();

        tData.enemyCardList = new List<HeroCardUnitData>();
        SimpleJSON.JSONArray tEnermyArray = pJsonNode["heroDataList"] as SimpleJSON.JSONArray;
        foreach (SimpleJSON.JSONNode tEnermyJson in tEnermyArray)
        {
            tData.enemyCardList.Add(HeroCardUnitData.parseHeroCardUnitData(tEnermyJson));
        }

        tData.friendStates = new List<CrusadeHeroStateData>();
        SimpleJSON.JSONArray tFriendStateArray = pJsonNode["heroStateList"] as SimpleJSON.JSONArray;
        foreach (SimpleJSON.JSONNode tHeroJson in tFriendStateArray)
        {
            tData.friendStates.Add(CrusadeHeroStateData.parseCrusadeHeroData(tHeroJson));
        }

        tData.enemyStates = new List<CrusadeHeroStateData>();
        SimpleJSON.JSONArray tEnemyStateArray = pJsonNode["targetHeroStateList"] as SimpleJSON.JSONArray;
        foreach (SimpleJSON.JSONNode tHeroJson in tEnemyStateArray)
        {
            tData.enemyStates.Add(CrusadeHeroStateData.parseCrusadeHeroData(tHeroJson));
        }

        // All three lists keep server order; randSeed is read as an int.
        tData.randomSeed = pJsonNode["randSeed"];
        return tData;
    }
    
    public static List<HeroCardUnitData> getEnemyList()
    {
        CrusadeStartData tData = Singleton<DataManager>.Instance.getData<CrusadeStartData>();

        return tData.enemyCardList;
    }

    public static HeroCardUnitData getCardByID(int pHeroID)
    {
        CrusadeStartData tData = Singleton<DataManager>.Instance.getData<CrusadeStartData>();
        // Matches on heroBaseData.heroId and returns null when no card has that id.
        HeroCardUnitData tEntity = tData.enemyCardList.Find(obj => obj.heroBaseData.heroId == pHeroID);

        return tEntity;
    }
    
    public static CrusadeHeroStateData getFriendState(int pHeroID)
    {
        CrusadeStartData tData = Singleton<DataManager>.Instance.getData<CrusadeStartData>();
        CrusadeHeroStateData tEntity = tData.friendStates.Find(obj => obj.heroID == pHeroID);

        // The friendly default is hpRatio 1, mpRatio 0 and alive; the object is returned but not
        // stored in friendStates.
        if (tEntity == null)
        {
            tEntity = new CrusadeHeroStateData();
            tEntity.heroID = pHeroID;
            tEntity.hpRatio = 1f;
            tEntity.mpRatio = 0f;
            tEntity.isDead = false;
        }

        return tEntity;
    }
    
    public static CrusadeHeroStateData getEnemyState(int pHeroID)
    {
        CrusadeStartData tData = Singleton<DataManager>.Instance.getData<CrusadeStartData>();
        CrusadeHeroStateData tEntity = tData.enemyStates.Find(obj => obj.heroID == pHeroID);

        // The enemy default matches CrusadeEnemyData.getEnemyState: zero hp, zero mp, dead, not
        // stored.
        if (tEntity == null)
        {
            tEntity = new CrusadeHeroStateData();
            tEntity.heroID = pHeroID;
            tEntity.hpRatio = 0f;
            tEntity.mpRatio = 0f;
            tEntity.isDead = true;
        }

        return tEntity;
    }
}
