/*
 * Holds one hero equipment slot's saved state, copied from EquipBaseData, plus display fields
 * copied from the item's metadata. Static helpers judge an equipment id against bag counts and a
 * hero's level. GetSeateState combines them: not in the bag and not composable gives EquipNOwned,
 * composable with none in the bag gives EquipCraftable, and otherwise the item level against the
 * hero level gives CanNotEquip or EquipOwned. GetEquipIdByPos maps hero, quality and slot to an
 * equipment id through the hero's equipment scheme.
 */
using UnityEngine;

public class HeroEquipData
{
    public int equipId;
    public int hasEquip;
    public int equipPos;
    public int sagecraftLevel;
    public int sagecraftExp;

    public string Icon;
    public string Name;
    public string Describle;
    public int color;
    public int level;
    public int[] UpAttrIdList;
    public int[] UpAttrValueList;

    public HeroEquipData(EquipBaseData data,int tEquipId)
    {
        this.equipId = tEquipId;
        this.hasEquip = data.hasEquip;
        this.equipPos = data.equipPos;
        this.sagecraftLevel = data.sagecraftLevel;
        this.sagecraftExp = data.sagecraftExp;

        ItemMetadata itemmeta = ItemDataStore.getItemData(tEquipId);
        Icon = itemmeta.itemIcon;
        Name = Localization.Get(itemmeta.itemNameID.ToString());
        Describle = Localization.Get(itemmeta.itemDescriptionID.ToString());
        color = itemmeta.colour;
        level = itemmeta.level;
        UpAttrIdList = new int[itemmeta.upAttributeID.Length];
        UpAttrIdList = itemmeta.upAttributeID;
        UpAttrValueList = new int[itemmeta.upAttributeNumber.Length];
        UpAttrValueList = itemmeta.upAttributeNumber;
    }

    /// <summary>
    /// True only when a recipe exists and every component count meets its need. For example,
    /// needing 2 of A and 1 of B while owning 3 A and 0 B gives false. compoundNumber is indexed
    /// alongside compoundIDs.
    /// </summary>
    private static bool CanBeCompose(int pEquipId)
    {
        bool result = true;
        ItemMetadata meta = ItemDataStore.getItemData(pEquipId);
        if (meta.compoundIDs.Length == 0)
        {
            result = false;
        }
        else
        {
            for (int j = 0; j < meta.compoundIDs.Length; ++j)
            {
                int ownNUm = BagData.GetItemCount(meta.compoundIDs[j]);
                int needNum = meta.compoundNumber[j];
                bool enough = ownNUm >= needNum;
                result = result && enough;
            }
        }
        return result;
        
    }

    public static bool IsBagHaveEquip(int pEquipId)
    {
        // Counts as owned if at least one is in the bag or it can be composed from bag contents.
        return BagData.GetItemCount(pEquipId) > 0 || CanBeCompose(pEquipId);
    }

    public static bool beNeedCompose(int pEquipId)
    {
        // True only when none is in the bag but a compose is possible, which is the EquipCraftable
        // case.
        return BagData.GetItemCount(pEquipId) == 0 && IsBagHaveEquip(pEquipId);
    }

    public static int GetEquipNeedLevel(int equipId)
    {
        return ItemDataStore.getItemData(equipId).level;
    }

    public static SeateState GetSeateState(int pEquipId,int heroLevel)
    {
        if (!IsBagHaveEquip(pEquipId))
        {
            return SeateState.EquipNOwned;
        }
        else
        {
            if (beNeedCompose(pEquipId))
            {
                return SeateState.EquipCraftable;
            }
            else
            {
                // Only a strictly higher item level blocks equipping, so equal levels can equip.
                if(GetEquipNeedLevel(pEquipId)>heroLevel)
                {
                    return SeateState.CanNotEquip;
                }
                return SeateState.EquipOwned;
            }
        }
    }

    /// <summary>
    /// Checks level alone and ignores the bag.
    /// </summary>
    public static AddState GetAddState(int pEquipId,int heroLevel)
    {
        if (GetEquipNeedLevel(pEquipId) > heroLevel)
        {
            return AddState.NoEquip;
        }
        else
        {
            return AddState.CanEquip;
        }
    }

    /// <summary>
    /// pos is a one-based slot from 1 to 6; any other value returns -1. quality indexes
    /// equipmentStrategyIDs directly.
    /// </summary>
    public static int GetEquipIdByPos(int pos,int heroId,int quality)
    {
        int result= -1;
        HeroMetadata heroMeta = HeroDataStore.getDataByHeroID(heroId);
        int equipStrategyId = heroMeta.equipmentStrategyIDs[quality];
        EquipSchemeMetadata equipStrateMeta = EquipSchemeDataStore.getData(equipStrategyId);
        switch(pos)
        {
            case 1:
                result = equipStrateMeta.equipment1ID;
                break;
            case 2:
                result = equipStrateMeta.equipment2ID;
                break;
            case 3:
                result = equipStrateMeta.equipment3ID;
                break;
            case 4:
                result = equipStrateMeta.equipment4ID;
                break;
            case 5:
                result = equipStrateMeta.equipment5ID;
                break;
            case 6:
                result = equipStrateMeta.equipment6ID;
                break;
        }
        return result;
    }

}
