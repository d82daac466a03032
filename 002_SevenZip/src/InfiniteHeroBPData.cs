/// <summary>
/// One hero's saved state in the infinite road: HP and SP ratios out of 10000, and IsFight 1 for a
/// hero in the squad, 0 for one on the bench (or fallen, with HPRatio 0).
/// </summary>
public class InfiniteHeroBPData
{
    public int heroID;
    public int HPRatio;
    public int SPRatio;
    public int IsFight;

    /// <summary>
    /// Reads one entry of the comma separated heroListState, written as toJsonString writes it:
    /// "heroID_HPRatio_SPRatio_IsFight". An empty or malformed entry gives null.
    /// </summary>
    public static InfiniteHeroBPData ParseData(string pStr)
    {
        if (string.IsNullOrEmpty(pStr))
        {
            return null;
        }

        string[] tSplit = pStr.Split('_');
        if (tSplit.Length < 4)
        {
            return null;
        }

        InfiniteHeroBPData tData = new InfiniteHeroBPData();
        if (!int.TryParse(tSplit[0], out tData.heroID)
            || !int.TryParse(tSplit[1], out tData.HPRatio)
            || !int.TryParse(tSplit[2], out tData.SPRatio)
            || !int.TryParse(tSplit[3], out tData.IsFight))
        {
            return null;
        }
        return tData;
    }

    /// <summary>
    /// HeroManager.generateInfiniteBpStr joins these with commas, so the entry itself holds none.
    /// </summary>
    public string toJsonString()
    {
        return heroID + "_" + HPRatio + "_" + SPRatio + "_" + IsFight;
    }
}
