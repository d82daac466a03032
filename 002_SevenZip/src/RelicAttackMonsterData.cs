/*
 * Starts a relic attack and parses the server's reply into the fields of RelicAttackBaseData.
 * RequestData sends the team and opens the wait dialog. ParseData reads the team, random seed,
 * mode, drops, own hero states, tech and runes, then reads either a monster ID or an enemy
 * player's data, heroes, states and tech, depending on Mode. The lookup overrides do not read the
 * instance they are called on but the copy held at
 * DataManager.mRelicDefendData.mRelicAttackMonsterData, so that copy must be set before they are
 * called.
 */
using SimpleJSON;
using System.Collections.Generic;

public class RelicAttackMonsterData : RelicAttackBaseData
    //注意:此数据是Json解析后真正客服端使用的数据
{
    public RelicAttackMonsterData() { }

    //挑战神器
    public static void RequestData(int pTeam)
    {
        JSONClass json = new JSONClass();
        json["team"] = pTeam;
        Singleton<NetworkManager>.Instance.sendData(16012, json);
        // The wait dialog opens right after sending; nothing here closes it.
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
    }

    public static RelicAttackMonsterData ParseData(JSONNode pJsonNode)
    {
        RelicAttackMonsterData data = new RelicAttackMonsterData();
        // Every list is created up front, so in mode 0 the target lists stay empty rather than
        // null.
        data.TargetHeroList = new List<HeroCardUnitData>();
        data.TargetHeroStateList = new List<RelicHeroState>();
        data.TargetTechDataList = new List<TechData>();
        data.HeroStateList = new List<RelicHeroState>();
        data.TechDataList = new List<TechData>();
        data.DropItemDataList = new List<ResourceData>();
        data.RuneDataList = new List<RelicRuneData>();

        data.TeamID = (int)pJsonNode["team"];
        data.RandSeed = (int)pJsonNode["randSeed"];
        data.Mode = (int)pJsonNode["mode"];

        JSONArray dropItemList = pJsonNode["dropResourceList"].AsArray;
        foreach (JSONNode item in dropItemList)
        {
            data.DropItemDataList.Add(ResourceData.ParseJson(item));
        }

        JSONArray heroStatsList = pJsonNode["heroStateList"].AsArray;
        foreach (JSONNode hero in heroStatsList)
        {
            data.HeroStateList.Add(RelicHeroState.ParseData(hero));
        }

        JSONArray techList = pJsonNode["techDataList"].AsArray;
        foreach (JSONNode tech in techList)
        {
            data.TechDataList.Add(TechData.ParseData(tech));
        }

        JSONArray runeList = pJsonNode["runeDataList"].AsArray;
        foreach (JSONNode rune in runeList)
        {
            data.RuneDataList.Add(RelicRuneData.ParseData(rune));
        }

        // Mode 0 reads only monsterId. Any other value, for example 1, reads the target player's
        // block instead and leaves MonsterId at 0.
        if (data.Mode == 0)
        {
            data.MonsterId = (int)pJsonNode["monsterId"];
        }
        else
        {
            data.mEmeryData = RelicEmeryInfoData.ParseData(pJsonNode["targetPlayerData"]);

            JSONArray targetHeroList = pJsonNode["targetHeroDataList"].AsArray;
            foreach (JSONNode hero in targetHeroList)
            {
                data.TargetHeroList.Add(HeroCardUnitData.parseHeroCardUnitData(hero));
            }

            JSONArray targetStatsList = pJsonNode["targetHeroStateList"].AsArray;
            foreach (JSONNode hero in targetStatsList)
            {
                data.TargetHeroStateList.Add(RelicHeroState.ParseData(hero));
            }

            JSONArray targetTechList = pJsonNode["targetTechDataList"].AsArray;
            foreach (JSONNode tech in targetTechList)
            {
                data.TargetTechDataList.Add(TechData.ParseData(tech));
            }
        }

        return data;
    }

    public override float EmeryHPRatio(int pHeroId)
    {
        // Linear search by HeroId in which the first match wins; an unknown ID gives 0 rather than
        // an error.
        List<RelicHeroState> heroList = Singleton<DataManager>.Instance.mRelicDefendData.mRelicAttackMonsterData.TargetHeroStateList;
        foreach (RelicHeroState heroData in heroList)
        {
            if (heroData.HeroId == pHeroId)
            {
                return heroData.HPRatio;
            }
        }
        return 0f;
    }

    /// <summary>
    /// Same search as EmeryHPRatio but returns MPRatio, with 0 when the hero is absent.
    /// </summary>
    public override float EmeryMPRatio(int pHeroId)
    {
        List<RelicHeroState> heroList = Singleton<DataManager>.Instance.mRelicDefendData.mRelicAttackMonsterData.TargetHeroStateList;
        foreach (RelicHeroState heroData in heroList)
        {
            if (heroData.HeroId == pHeroId)
            {
                return heroData.MPRatio;
            }
        }
        return 0f;
    }

    public override HeroCardUnitData GetEmeryHeroCardData(int pHeroId)
    {
        // Matches on heroBaseData.heroId. The null check covers a cached instance whose list was
        // never set, and no match gives null.
        List<HeroCardUnitData> heroList = Singleton<DataManager>.Instance.mRelicDefendData.mRelicAttackMonsterData.TargetHeroList;
        if (heroList != null)
        {
            foreach (HeroCardUnitData heroData in heroList)
            {
                if (heroData.heroBaseData.heroId == pHeroId)
                {
                    return heroData;
                }
            }
        }
        return null;  
    }

    public override HeroCardUnitData GetFriendHeroCardData(int pHeroId)
    {
        // Searches the cached TargetHeroList by heroBaseData.heroId and returns null when nothing
        // matches.
        List<HeroCardUnitData> heroList = Singleton<DataManager>.Instance.mRelicDefendData.mRelicAttackMonsterData.TargetHeroList;
        if (heroList != null)
        {
            foreach (HeroCardUnitData heroData in heroList)
            {
                if (heroData.heroBaseData.heroId == pHeroId)
                {
                    return heroData;
                }
            }
        }
        return null;  
    }
}
