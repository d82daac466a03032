/*
 * Sends request 19001 with an empty JSON body and reads the reply's "tiLi" value into energy.
 */
using UnityEngine;
using SimpleJSON;

public class ShareData : BaseData
{
    public int energy;

    public static void requestShareData()
    {
        JSONClass jsonObj = new JSONClass();
        Singleton<NetworkManager>.Instance.sendData(19001, jsonObj);
    }

    public static ShareData parseShareData(JSONNode pNode)
    {
        ShareData data = new ShareData();
        data.energy = pNode["tiLi"];
        return data;
    }

}
