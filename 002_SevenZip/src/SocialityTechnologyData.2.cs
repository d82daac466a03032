using System;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 科技信息: the guild's learned technologies, one SocialityTechnologyMetadata techID per
/// prototype. Level n of prototype P has the techID P + n.
/// (SocialityTechnologyData.cs holds the older copy of SocialityTechnologyDataStore, which stays
/// out.)
/// </summary>
public class SocialityTechnologyData : BaseData
{
    public List<int> mAllianceTechList;

    public static void RequestTechnology()
    {
        NetworkManager.Instance.sendData(15020, new JSONClass());
    }

    public static SocialityTechnologyData parseData(JSONNode pNode)
    {
        SocialityTechnologyData data = new SocialityTechnologyData();
        data.mAllianceTechList = new List<int>();
        if (pNode["allianceTechList"] is JSONArray)
        {
            foreach (JSONNode techNode in (JSONArray)pNode["allianceTechList"])
            {
                data.mAllianceTechList.Add((int)techNode);
            }
        }
        return data;
    }

    /// <summary>
    /// Buffs of the player's guild technologies for that kind of battle; none without a guild.
    /// </summary>
    public static List<int> GetBuffList(TechnologyBuffBattleType pType)
    {
        SocialityTechnologyData data = DataManager.Instance.getData<SocialityTechnologyData>();
        if (data == null)
        {
            return new List<int>();
        }
        return getBuffListOfTechs(data.mAllianceTechList, pType);
    }

    /// <summary>
    /// Buffs that the enemy guild's technologies give its score battle defenders.
    /// </summary>
    public static List<int> GetEmeryScoreDefendBuffListByTechList(List<int> pTechList)
    {
        return getBuffListOfTechs(pTechList, TechnologyBuffBattleType.GuildDefend);
    }

    private static List<int> getBuffListOfTechs(List<int> pTechList, TechnologyBuffBattleType pType)
    {
        List<int> buffList = new List<int>();
        foreach (int techId in pTechList)
        {
            SocialityTechnologyMetadata tech = SocialityTechnologyDataStore.getDataById(techId);
            if (tech == null)
            {
                continue;
            }
            SocialityTechPrototypeMetadata proto = SocialityTechPrototypeDataStore.getDataById(tech.techPrototype);
            // techArea lists the battle types the technology works in.
            if (proto != null && proto.techArea != null && tech.buffList != null && Array.IndexOf(proto.techArea, (int)pType) >= 0)
            {
                buffList.AddRange(tech.buffList);
            }
        }
        return buffList;
    }

    /// <summary>
    /// Raises the prototype one level: its techID goes up by one, and an unlearned prototype gets
    /// level one (pPrototype + 1). Returns the new techID.
    /// </summary>
    public int upgradeTech(int pPrototype)
    {
        int index = mAllianceTechList.FindIndex(techId =>
        {
            SocialityTechnologyMetadata tech = SocialityTechnologyDataStore.getDataById(techId);
            return tech != null && tech.techPrototype == pPrototype;
        });
        if (index < 0)
        {
            mAllianceTechList.Add(pPrototype + 1);
            return pPrototype + 1;
        }
        mAllianceTechList[index] += 1;
        return mAllianceTechList[index];
    }
}
