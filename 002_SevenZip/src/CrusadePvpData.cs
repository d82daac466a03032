/*
 * Parses two kinds of crusade opponent data from JSON nodes. One is the opposing player's ID,
 * name, avatar and level. The other is a formation entry per enemy hero, with ID, level, quality
 * and star. Neither class sends a request; each only copies fields from a node the caller
 * supplies.
 */
using SimpleJSON;

//战斗对手
public class CrusadePlayerData
{
    public long playerID;
    public string playerName;
    public string playerIcon;
    public int playerLevel;

    public CrusadePlayerData()
    {
    }

    public static CrusadePlayerData parseCrusadePlayerData(SimpleJSON.JSONNode pJsonNode)
    {
        CrusadePlayerData tData = new CrusadePlayerData();
        tData.playerID = (long)pJsonNode["playerId"];
        tData.playerName = (string)pJsonNode["playerName"];
        // The icon comes from the avatar key.
        tData.playerIcon = (string)pJsonNode["avatar"];
        tData.playerLevel = (int)pJsonNode["level"];
        return tData;
    }
}

public class CrusadeEnemyFormationData
{
    public int heroID;
    public int heroLevel;
    public int heroQuality;
    public int heroStar;

    public CrusadeEnemyFormationData()
    {
    }

    public static CrusadeEnemyFormationData parseCrusadeEnemyFormationData(SimpleJSON.JSONNode pJsonNode)
    {
        CrusadeEnemyFormationData result = new CrusadeEnemyFormationData();
        result.heroID = (int)pJsonNode["heroId"];
        result.heroLevel = (int)pJsonNode["heroLevel"];
        result.heroQuality = (int)pJsonNode["quality"];
        result.heroStar = (int)pJsonNode["star"];
        return result;
    }
}
