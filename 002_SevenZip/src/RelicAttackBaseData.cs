/*
 * Shared shape for relic attack replies, whose fields the subclass parsers fill. MonsterId is used
 * when Mode is 0, and mEmeryData and the Target lists are used otherwise. Each subclass supplies
 * lookups by hero ID for enemy HP and MP ratios and for hero card data.
 */
using System.Collections.Generic;

public abstract class RelicAttackBaseData : BaseData
{
    public int TeamID;
    public int RandSeed;
    public int Mode;
    public int MonsterId;
    public RelicEmeryInfoData mEmeryData;
    public List<HeroCardUnitData> TargetHeroList;
    public List<RelicHeroState> TargetHeroStateList;
    public List<TechData> TargetTechDataList;
    public List<RelicHeroState> HeroStateList;
    public List<TechData> TechDataList;
    public List<ResourceData> DropItemDataList;
    public int WinContinuous; //连胜次数
    public List<RelicRuneData> RuneDataList;

    protected RelicAttackBaseData() { }

    public abstract float EmeryHPRatio(int pHeroId);

    public abstract float EmeryMPRatio(int pHeroId);

    public abstract HeroCardUnitData GetEmeryHeroCardData(int pHeroId);

    public abstract HeroCardUnitData GetFriendHeroCardData(int pHeroId);
}
