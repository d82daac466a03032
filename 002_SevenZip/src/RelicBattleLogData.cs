/*
 * Requests one battle log by id and turns the reply's "messageDataList" into RelicMessageData
 * entries. The static helpers GetMaxLogID and SortById do not work on an instance passed to them.
 * They read the copy stored at DataManager's mRelicDefendData.mRelicBattleLogData, so they only
 * see a log after one has been parsed and stored there.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// 战斗日志
/// </summary>
public class RelicBattleLogData : BaseData
{
    public System.Collections.Generic.List<RelicMessageData> MsgDataList;

    public RelicBattleLogData()
    {
    }

    public static void RequestData(int pLogId)
    {
		JSONClass requestJson = new SimpleJSON.JSONClass();
        requestJson["id"] = pLogId;
		Singleton<NetworkManager>.Instance.sendData(16009, requestJson);
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
    }

    public static RelicBattleLogData ParseData(SimpleJSON.JSONNode pJsonNode)
    {
        RelicBattleLogData tRelicBattleLogData = new RelicBattleLogData();
        // The list is created before the array is read, so an empty "messageDataList" still yields
        // an empty, non-null MsgDataList.
        tRelicBattleLogData.MsgDataList = new System.Collections.Generic.List<RelicMessageData>();
        SimpleJSON.JSONArray tMsgDataListArray = pJsonNode["messageDataList"].AsArray;
        foreach (SimpleJSON.JSONNode tMsgDataNode in tMsgDataListArray)
        {
            tRelicBattleLogData.MsgDataList.Add(RelicMessageData.ParseData(tMsgDataNode));
        }
        return tRelicBattleLogData;
    }

    /// <summary>
    /// 获取战斗日志 中最大的Id
    /// </summary>
    /// <returns></returns>
    public static int GetMaxLogID()
    {
        if (Singleton<DataManager>.Instance.mRelicDefendData.mRelicBattleLogData==null)
        {
            return 0; 
        }
        System.Collections.Generic.List<RelicMessageData> msgList = Singleton<DataManager>.Instance.mRelicDefendData.mRelicBattleLogData.MsgDataList;
        // maxId starts at 0, so an empty list or a list of only negative ids returns 0, the same
        // result as no stored log. Example: ids 4, 9, 7 give 9.
        int maxId = 0;

        foreach (RelicMessageData tempRelicMsgData in msgList)
        {
            if (tempRelicMsgData.Id >= maxId)
            {
                maxId = tempRelicMsgData.Id;
            }
        }
        return maxId;
    }

    /// <summary>
    /// 降序排序
    /// </summary>
    public static void SortById()
    {
        // Expects the stored log to be present. The comparator puts the higher Id first, so ids 3,
        // 7, 5 become 7, 5, 3. Equal ids compare as 0, and List.Sort gives them no guaranteed
        // order.
        System.Collections.Generic.List<RelicMessageData> msgList = Singleton<DataManager>.Instance.mRelicDefendData.mRelicBattleLogData.MsgDataList;
        msgList.Sort(
            delegate (RelicMessageData left, RelicMessageData right)
            {
                if (left.Id < right.Id) return 1;
                else if (left.Id > right.Id) return -1;
                else return 0;
            }
            );
    }
}
