/*
 * Sends the reset request with no body and reads the reply's wave and sweep wave.
 * InfiniteRoadCheckData.UpdateDataByResetData applies these values, adding one to the wave.
 */
using UnityEngine;

public class InfiniteRoadResetData : BaseData
{
    public int CurrentWave;
    public int SweepWave;

    public static void requestInfiniteRoadResetData()
    {
        Singleton<NetworkManager>.Instance.sendData(13007, null);
    }

    public static InfiniteRoadResetData ParseData(SimpleJSON.JSONNode pJsonNode)
    {
        InfiniteRoadResetData data = new InfiniteRoadResetData();
        data.CurrentWave = pJsonNode["wave"];
        data.SweepWave = pJsonNode["sweepWave"];

        return data;
    }
}
