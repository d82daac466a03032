using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 穿戴装备: the hero card after equipping and the bag items used up.
/// </summary>
public class HeroWearEquipmentData : BaseData
{
    public HeroCardUnitData CardUnitData;
    public List<BagItemData> ItemDataList;

    /// <summary>
    /// The 1-based slot of the last request, read when the wear effect plays.
    /// </summary>
    public static int EquipPos;

    /// <summary>
    /// The wait dialog opened here is closed by HeroWearEquipmentDataHandle.
    /// </summary>
    public static void requestWearEquipmentData(int pHeroId, int pEquipPos)
    {
        EquipPos = pEquipPos;

        JSONClass jsonNode = new JSONClass();
        jsonNode["heroId"] = pHeroId;
        jsonNode["equipPos"] = pEquipPos;
        Singleton<NetworkManager>.Instance.sendData(CMDs.WEAR_EQUIPMENT, jsonNode);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
    }

    public static HeroWearEquipmentData parseWearEquipmentData(JSONNode pJsonNode)
    {
        HeroWearEquipmentData data = new HeroWearEquipmentData();
        data.CardUnitData = HeroCardUnitData.parseHeroCardUnitData(pJsonNode["cardUnitData"]);
        data.ItemDataList = new List<BagItemData>();
        foreach (JSONNode node in pJsonNode["itemDataList"].AsArray)
        {
            data.ItemDataList.Add(BagItemData.ParseJson(node));
        }
        return data;
    }
}
