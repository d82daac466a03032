using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 装备圣器 (enchanting): the hero card after the enchant, the materials spent and the new gold
/// total.
/// </summary>
public class EquipmentSagecraftData : BaseData
{
    public HeroCardUnitData CardUnitData;
    public long Gold;
    public List<ItemData> ItemDataList;

    /// <summary>
    /// pEquipPos is the 1-based slot. The wait dialog opened here is closed by
    /// EquipmentSagecraftDataHandle.
    /// </summary>
    public static void requestEquipmentSagecraftData(int pHeroId, int pEquipPos, List<ItemData> pMaterials)
    {
        JSONClass jsonNode = new JSONClass();
        jsonNode["heroId"] = pHeroId;
        jsonNode["equipPos"] = pEquipPos;
        JSONArray itemList = new JSONArray();
        foreach (ItemData item in pMaterials)
        {
            itemList.Add(item.ToJosnClass());
        }
        jsonNode["itemList"] = itemList;
        Singleton<NetworkManager>.Instance.sendData(CMDs.EQUIPMENT_SAGECRAFT, jsonNode);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
    }

    public static EquipmentSagecraftData parseEquipmentSagecraftData(JSONNode pJsonNode)
    {
        EquipmentSagecraftData data = new EquipmentSagecraftData();
        data.CardUnitData = HeroCardUnitData.parseHeroCardUnitData(pJsonNode["cardUnitData"]);
        data.Gold = pJsonNode["gold"].AsLong;
        data.ItemDataList = new List<ItemData>();
        foreach (JSONNode node in pJsonNode["itemDataList"].AsArray)
        {
            data.ItemDataList.Add(ItemData.ParseJson(node));
        }
        return data;
    }
}
