/*
 * Starts a shaman-side relic attack and parses the reply into RelicAttackBaseData fields. It
 * parses the same way as RelicAttackMonsterData, but also reads the win streak into WinContinuous.
 * RequestData sends the team under the RELIC_ATTACK_MONSTER command and opens the wait dialog with
 * localized text. ParseData fills drops, own hero states, tech and runes, then branches on Mode
 * between a monster ID and an enemy player's data, heroes, states and tech. All four lookup
 * overrides read the same cached object named in EmeryHPRatio's comment, so that object must be
 * set before they are called.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;

public class RelicAttackShamanData : RelicAttackBaseData
    //注意:此数据是Json解析后真正客服端使用的数据
{
    public RelicAttackShamanData() { }

    //挑战神器
    public static void RequestData(int pTeam)
    {
        JSONClass json = new JSONClass();
        json["team"] = pTeam;
        Singleton<NetworkManager>.Instance.sendData(CMDs.RELIC_ATTACK_MONSTER, json);
        // The dialog text is looked up through Localization by the key general1; nothing here
        // closes the dialog.
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait, Localization.Get("general1"));
    }

    public static RelicAttackShamanData ParseData(JSONNode pJsonNode)
    {
        RelicAttackShamanData data = new RelicAttackShamanData();
        // All lists are created before parsing, so mode 0 leaves the target lists empty instead of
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
        // winStreak is the only field this parser reads that RelicAttackMonsterData's parser does
        // not.
        data.WinContinuous = (int)pJsonNode["winStreak"];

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

        // Mode 0 sets MonsterId; any other value skips it and fills mEmeryData and the three
        // target lists.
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

    /// <summary>
    /// Reads from DataManager's cached monster attack data (its request goes out as a monster attack), not
    /// from this instance. A hero that is not found gives 0.
    /// </summary>
    public override float EmeryHPRatio(int pHeroId)
    {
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

    public override float EmeryMPRatio(int pHeroId)
    {
        // Same search as EmeryHPRatio but returns MPRatio, with 0 when the hero is absent.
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
        // Matches on heroBaseData.heroId and the first hit wins; the result is null when the
        // cached list is null or has no match.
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
