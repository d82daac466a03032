/*
 * Ends the relic battle. RequestData sends message 16006 with no body and opens a wait dialog, and
 * ParseData reads the winning camp, the honour figures and each side's MVP.
 */
using SimpleJSON;
using UnityEngine;

public class RelicBattleEndData:BaseData {

    public int WinCamp;
    public long PlayerHonour;
    public int WinHonourRate;
    public int MVPHonourRate;
    public long BattleTotalHonour;
    public RelicMVPInfo SentinelMVP;
    public RelicMVPInfo ScourgeMVP;

    public RelicBattleEndData() { }

    public static void RequestData()
    {
        NetworkManager.Instance.sendData(16006, null);
        //等待
        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
    }

    public static RelicBattleEndData ParseData(JSONNode pJsonNode)
    {
        RelicBattleEndData tData = new RelicBattleEndData();

        tData.WinCamp = pJsonNode["winCamp"];

        tData.PlayerHonour = pJsonNode["honor"];
        tData.BattleTotalHonour = pJsonNode["totalHonor"];
        tData.WinHonourRate = pJsonNode["winHonorRate"];
        tData.MVPHonourRate = pJsonNode["mvpHonorRate"];
        // Parsing also writes the player's honour into the current PlayerDetailData, cast from
        // long to int.
        PlayerDetailData.getCurrent().honour = (int)tData.PlayerHonour;
        // A side without an MVP arrives as a node whose string form is "null", and its field is
        // then set to null; the red entry maps to SentinelMVP and the blue entry to ScourgeMVP.
        if ((string)pJsonNode["redMvpInfo"] == "null")
        {
            tData.SentinelMVP = null;
        }
        else
        {
            tData.SentinelMVP = RelicMVPInfo.ParseData(pJsonNode["redMvpInfo"]);            
        }

        if ((string)pJsonNode["blueMvpInfo"] == "null")
        {
            tData.ScourgeMVP = null;
        }
        else
        {
            tData.ScourgeMVP = RelicMVPInfo.ParseData(pJsonNode["blueMvpInfo"]);            
        }

        return tData;
    }
}
