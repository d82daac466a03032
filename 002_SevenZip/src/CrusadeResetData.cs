/*
 * Sends CRUSADE_RESET with no payload; no reply is parsed here.
 */
using UnityEngine;

public class CrusadeResetData : BaseData
{
    public static void requestCrusadeResetData()
    {
        Singleton<NetworkManager>.Instance.sendData(CMDs.CRUSADE_RESET, null);
    } 
}
