/*
 * Sends a lock-state change for one rune and parses the reply's full "runeDataList" into
 * RelicRuneData entries. Unlike most relic RequestData methods here, it opens no wait dialog. The
 * parsed list has the type that ViewRelicBattleInfoData.UpdateRuneList accepts to replace the
 * stored runes.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// 符文加锁解锁
/// </summary>
public class RelicRuneLockData : BaseData
{
    /// <summary>
    ///符文 数据
    /// </summary>
    public System.Collections.Generic.List<RelicRuneData> runeDataList;

    public RelicRuneLockData()
    {
    }

    public static void RequestData(long pId, int pLockState)
    {
		JSONClass requestJson = new SimpleJSON.JSONClass();
        // pId is a long, the same type that GetRuneState and GetRuneIdByID match against
        // RelicRuneData.Id. pLockState is sent as given.
        requestJson["id"] = pId;
        requestJson["lockState"] = pLockState;
        Singleton<NetworkManager>.Instance.sendData(16017, requestJson);
    }

    public static RelicRuneLockData ParseData(SimpleJSON.JSONNode pJsonNode)
    {
        RelicRuneLockData tRelicRuneLockData = new RelicRuneLockData();

        // The list is created before the array is read, so an empty "runeDataList" yields an
        // empty, non-null list.
        tRelicRuneLockData.runeDataList = new System.Collections.Generic.List<RelicRuneData>();
        SimpleJSON.JSONArray tRuneDataListArray = pJsonNode["runeDataList"].AsArray;
        foreach (SimpleJSON.JSONNode tRuneDataNode in tRuneDataListArray)
        {
            tRelicRuneLockData.runeDataList.Add(RelicRuneData.ParseData(tRuneDataNode));
        }
        return tRelicRuneLockData;
    }
}
