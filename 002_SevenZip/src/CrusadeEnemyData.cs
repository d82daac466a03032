/*
 * Requests the enemy lineup for one crusade level and parses it into formation entries and the
 * states those enemies carry. Lookups by hero id return the formation entry, or null when absent.
 * A state lookup for an enemy with no state entry returns one marked as dead.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrusadeEnemyData : BaseData
{
    public int crusadeID;
    public int battlePoint;
    public CrusadePlayerData playerData;

    public List<CrusadeEnemyFormationData> enemies;
    public List<CrusadeHeroStateData> enemyStates;

    
    public static void requestCrusadeEnemyData(int pCrusadeID)
    {
        SimpleJSON.JSONClass tJsonNode = new SimpleJSON.JSONClass();
        // The level id goes out as levelId and is read back from the reply into crusadeID.
        tJsonNode["levelId"] = pCrusadeID;
        Singleton<NetworkManager>.Instance.sendData(CMDs.CRUSADE_ENEMY, tJsonNode);
    }
    
    public static CrusadeEnemyData parseCrusadeEnemyData(SimpleJSON.JSONNode pJsonNode)
    {
        CrusadeEnemyData tData = new CrusadeEnemyData();
        tData.crusadeID = pJsonNode["levelId"];
        tData.battlePoint = pJsonNode["battlePower"];
        tData.playerData = CrusadePlayerData.parseCrusadePlayerData(pJsonNode["playerData"]);

        tData.enemies = new List<CrusadeEnemyFormationData>();
        // lineupData and targetHeroStateList are both expected as JSON arrays; entries keep the
        // server order.
        SimpleJSON.JSONArray tEnermyArray = (SimpleJSON.JSONArray)pJsonNode["lineupData"];
        foreach (SimpleJSON.JSONNode tEnermyJson in tEnermyArray)
        {
            tData.enemies.Add(CrusadeEnemyFormationData.parseCrusadeEnemyFormationData(tEnermyJson));
        }

        tData.enemyStates = new List<CrusadeHeroStateData>();
        SimpleJSON.JSONArray tEnermyStateArray = pJsonNode["targetHeroStateList"] as SimpleJSON.JSONArray;
        foreach (SimpleJSON.JSONNode tEnermyJson in tEnermyStateArray)
        {
            tData.enemyStates.Add(CrusadeHeroStateData.parseCrusadeHeroData(tEnermyJson));
        }

        return tData;
    }

    public CrusadeEnemyFormationData getEnemy(int pEnemyID)
    {
        // Returns the first entry whose heroID matches, or null when there is none.
        CrusadeEnemyFormationData targetEntity = enemies.Find(obj => obj.heroID == pEnemyID);
        
        return targetEntity;
    }
    
    public CrusadeHeroStateData getEnemyState(int pEnemyID)
    {
        CrusadeHeroStateData targetEntity = enemyStates.Find(obj => obj.heroID == pEnemyID);

        // A missing state yields a new object with zero hp and mp and isDead set, the same default
        // as CrusadeStartData.getEnemyState; it is not added to enemyStates.
        if (targetEntity == null)
        {
            targetEntity = new CrusadeHeroStateData();
            targetEntity.heroID = pEnemyID;
            targetEntity.hpRatio = 0f;
            targetEntity.mpRatio = 0f;
            targetEntity.isDead = true;
        }

        return targetEntity;
    }
}
