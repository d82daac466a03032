using SimpleJSON;

/// <summary>
/// One hero's state at the end of a battle, as HeroManager.getHeroBattlePoints measures it:
/// topBattlePoint is the HP ratio and bottomBattlePoint the MP ratio, both out of 10000.
/// </summary>
public class HeroBattlePointData
{
    public int heroID;
    public int topBattlePoint;
    public int bottomBattlePoint;

    /// <summary>
    /// Written with the keys heroId, hp and sp, the same keys the server's heroStateList entries
    /// are read with (RelicHeroState, CrusadeHeroStateData).
    /// </summary>
    public JSONClass toJsonClass()
    {
        JSONClass tJc = new JSONClass();
        tJc["heroId"] = heroID;
        tJc["hp"] = topBattlePoint;
        tJc["sp"] = bottomBattlePoint;
        return tJc;
    }

    /// <summary>
    /// The JSON text of toJsonClass; HeroManager.generateBpStr joins these with commas.
    /// </summary>
    public string toJsonString()
    {
        return toJsonClass().ToString();
    }
}
