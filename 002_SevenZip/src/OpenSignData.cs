/*
 * Holds the monthly sign-in state. ParseOpenSignData reads it from the signData object nested in a
 * reply, and the sign and retroactive replies reuse that parser. UpdateOpenSignData changes the
 * instance DataManager holds in place, and bShowTips reads that instance to decide whether a
 * sign-in is available.
 */
using UnityEngine;
using SimpleJSON;

public class OpenSignData : BaseData
{
    public int Month;
    public int CanSign;
    public int SignedDays;
    public int RetroactiveDays;
    
    public static void RequestOpenSignData()
    {
        NetworkManager.Instance.sendData(9001, null);
    }

    public static OpenSignData ParseOpenSignData(JSONNode tJsonNode)
    {
        // The fields sit one level down, under signData, not at the root of the reply.
        JSONNode signData = tJsonNode["signData"];
        return new OpenSignData
        {
            SignedDays = signData["monthDays"].AsInt,
            RetroactiveDays = signData["repairDays"].AsInt,
            CanSign = signData["canSign"].AsInt,
            Month = signData["month"].AsInt,
        };
    }

    /// <summary>
    /// Month is left unchanged. The stored object itself is modified and returned, so every holder
    /// of it sees the new values.
    /// </summary>
    public static OpenSignData UpdateOpenSignData(int canSign, int signedDays, int retroactiveDays)
    {
       OpenSignData data = DataManager.Instance.getData<OpenSignData>();
        data.CanSign = canSign;
        data.SignedDays = signedDays;
        data.RetroactiveDays = retroactiveDays;
        return data;
    }

    /// <summary>
    /// Returns false when no data is stored yet, or when CanSign is anything other than 1.
    /// </summary>
    public static bool bShowTips()
    {
        OpenSignData data=DataManager.Instance.getData<OpenSignData>();
        if(data!=null)
        {
            if(data.CanSign==1)
            {
                return true;
            }
        }
        return false;
    }

   
}
