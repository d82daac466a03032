using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// One hero card: base data, skill levels, the six equipment slots and the avatars the player has
/// bought for it. The checks below decide the red dots of the hero screens.
/// </summary>
public class HeroCardUnitData
{
    public HeroBaseData heroBaseData;
    public SkillLevelData skillLevelData;
    public List<EquipBaseData> equipBaseDataList;
    /// <summary>
    /// Bought avatar indexes; index 0, the base look, is owned without being listed.
    /// </summary>
    public List<int> ownedAvatarList;

    public HeroCardUnitData()
    {
    }

    /// <summary>
    /// A fresh card of the hero: level 1, quality 0, no star, base avatar and only the first skill
    /// learned. bEquipAll fills all six slots (with no sagecraft); otherwise they are empty.
    /// </summary>
    public HeroCardUnitData(int pHeroId, bool bEquipAll)
    {
        heroBaseData = new HeroBaseData();
        heroBaseData.heroId = pHeroId;
        heroBaseData.heroLevel = 1;

        skillLevelData = new SkillLevelData();
        skillLevelData.skill1Level = 1;

        equipBaseDataList = new List<EquipBaseData>();
        for (int i = 1; i <= 6; ++i)
        {
            EquipBaseData tEquip = new EquipBaseData();
            tEquip.equipPos = i;
            tEquip.hasEquip = bEquipAll ? 1 : 0;
            equipBaseDataList.Add(tEquip);
        }
        ownedAvatarList = new List<int>();
    }

    public static HeroCardUnitData parseHeroCardUnitData(JSONNode pJsonNode)
    {
        HeroCardUnitData tData = new HeroCardUnitData();
        tData.heroBaseData = HeroBaseData.ParseJson(pJsonNode["heroBaseData"]);
        tData.skillLevelData = SkillLevelData.ParseJson(pJsonNode["skillLevelData"]);

        tData.equipBaseDataList = new List<EquipBaseData>();
        JSONArray tEquipArray = pJsonNode["equipBaseDataList"].AsArray;
        if (tEquipArray != null)
        {
            foreach (JSONNode tNode in tEquipArray)
            {
                tData.equipBaseDataList.Add(EquipBaseData.ParseJson(tNode));
            }
        }

        tData.ownedAvatarList = new List<int>();
        JSONArray tAvatarArray = pJsonNode["ownedAvatarList"].AsArray;
        if (tAvatarArray != null)
        {
            foreach (JSONNode tNode in tAvatarArray)
            {
                tData.ownedAvatarList.Add(tNode.AsInt);
            }
        }
        return tData;
    }

    /// <summary>
    /// Ascending by the hero's heroNumber, the order HeroDataStore.compareHero gives hero ids.
    /// </summary>
    public static int compareHeroCard(HeroCardUnitData pCardX, HeroCardUnitData pCardY)
    {
        return HeroDataStore.compareHero(pCardX.heroBaseData.heroId, pCardY.heroBaseData.heroId);
    }

    private EquipBaseData getEquipByPos(int pPos)
    {
        if (equipBaseDataList == null)
        {
            return null;
        }
        return equipBaseDataList.Find(p => p.equipPos == pPos);
    }

    public bool bEquipedByPos(int pPos)
    {
        EquipBaseData tEquip = getEquipByPos(pPos);
        return tEquip != null && tEquip.hasEquip != 0;
    }

    /// <summary>
    /// 0 when the card has no slot at that position.
    /// </summary>
    public int getEquipSagecraftLevelByPos(int pPos)
    {
        EquipBaseData tEquip = getEquipByPos(pPos);
        return tEquip == null ? 0 : tEquip.sagecraftLevel;
    }

    private int getSkillLevelByPos(int pPos)
    {
        switch (pPos)
        {
            case 1:
                return skillLevelData.skill1Level;
            case 2:
                return skillLevelData.skill2Level;
            case 3:
                return skillLevelData.skill3Level;
            case 4:
                return skillLevelData.skill4Level;
        }
        return 0;
    }

    private static bool bPlayerHasGold(long pGold)
    {
        PlayerDetailData tPlayer = PlayerDetailData.getCurrent();
        return tPlayer != null && tPlayer.gold >= pGold;
    }

    /// <summary>
    /// Equipment tip: an empty slot whose item is in the bag or can be crafted (the slot's own tip
    /// in EquipIcon), or all six slots worn and the quality upgrade allowed and affordable (the
    /// checks of EquipmentGroup.UpdateQuality).
    /// </summary>
    public bool IsShowTips()
    {
        int tHeroId = heroBaseData.heroId;
        int tQuality = heroBaseData.quality;
        bool bEquipAll = true;
        for (int i = 1; i <= 6; ++i)
        {
            if (bEquipedByPos(i))
            {
                continue;
            }
            bEquipAll = false;
            int tEquipId = HeroEquipData.GetEquipIdByPos(i, tHeroId, tQuality);
            SeateState tState = HeroEquipData.GetSeateState(tEquipId, heroBaseData.heroLevel);
            if (tState == SeateState.EquipOwned || tState == SeateState.EquipCraftable)
            {
                return true;
            }
        }

        if (!bEquipAll || tQuality >= 9)
        {
            return false;
        }
        // Qualities 3 and 6 end a colour and need full stars before the next colour.
        if ((tQuality == 3 || tQuality == 6) && heroBaseData.star != 3)
        {
            return false;
        }
        HeroQualityUpCostMetadata tCost = HeroQualityUpCostDataStore.getMetadata(tQuality);
        return tCost != null && bPlayerHasGold(tCost.goldCost);
    }

    /// <summary>
    /// Star tip: the star can go up (quality above 0, below 3 stars) and the gold, the materials and
    /// the shards are there. Substitute shards (item 20000207) cover at most half the shards, as in
    /// StarMatGroup.
    /// </summary>
    public bool IsShowStarTips()
    {
        if (heroBaseData.quality == 0 || heroBaseData.star >= 3)
        {
            return false;
        }
        int tColor;
        int tBorder;
        Tools.getColorAndBorder(heroBaseData.quality, out tColor, out tBorder);
        HeroStarUpCostMetadata tCost = HeroStarUpCostDataStore.getMetadata(tColor, heroBaseData.star);
        if (tCost == null || !bPlayerHasGold(tCost.goldCost))
        {
            return false;
        }
        for (int i = 0; i < tCost.itemIDs.Length; ++i)
        {
            if (BagData.GetItemCount(tCost.itemIDs[i]) < tCost.itemNumber[i])
            {
                return false;
            }
        }
        HeroMetadata tHeroMeta = HeroDataStore.getDataByHeroID(heroBaseData.heroId);
        int tDebrisCount = BagData.GetItemCount(tHeroMeta.heroDebrisID) + Mathf.Min(BagData.GetItemCount(20000207), tCost.debrisCost / 2);
        return tDebrisCount >= tCost.debrisCost;
    }

    /// <summary>
    /// Skill tip of slot pPos (1 to 4): the skill is learned and below level 10, the hero reaches
    /// the level the next skill level needs, and the gold and materials are there (the checks of
    /// UpdateSkillPanel).
    /// </summary>
    public bool IsShowSkillTips(int pPos)
    {
        int tLevel = getSkillLevelByPos(pPos);
        if (tLevel <= 0 || tLevel >= 10)
        {
            return false;
        }
        HeroMetadata tHeroMeta = HeroDataStore.getDataByHeroID(heroBaseData.heroId);
        int[] tNeedLevels = null;
        switch (pPos)
        {
            case 1:
                tNeedLevels = tHeroMeta.skill1Up;
                break;
            case 2:
                tNeedLevels = tHeroMeta.skill2Up;
                break;
            case 3:
                tNeedLevels = tHeroMeta.skill3Up;
                break;
            case 4:
                tNeedLevels = tHeroMeta.skill4Up;
                break;
        }
        if (tNeedLevels != null && tLevel < tNeedLevels.Length && tNeedLevels[tLevel] > heroBaseData.heroLevel)
        {
            return false;
        }
        SkillUpCostMetadata tCost = SkillUpCostDataStore.getSkillUpCostMetadata(tLevel);
        if (tCost == null || !bPlayerHasGold(tCost.goldCost))
        {
            return false;
        }
        int tCount = Mathf.Min(tCost.costItemID.Length, tCost.costItemNumber.Length);
        for (int i = 0; i < tCount; ++i)
        {
            if (BagData.GetItemCount(tCost.costItemID[i]) < tCost.costItemNumber[i])
            {
                return false;
            }
        }
        return true;
    }

    public bool IsShowSkillTipsTotal()
    {
        for (int i = 1; i <= 4; ++i)
        {
            if (IsShowSkillTips(i))
            {
                return true;
            }
        }
        return false;
    }
}
