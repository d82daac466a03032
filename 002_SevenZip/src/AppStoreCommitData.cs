/*
 * Parses the server's reply to an App Store purchase commit into an AppStoreCommitData. The
 * diamond, first-present, bonus-diamond and VIP-experience amounts are read only when
 * rechargeState is 1; otherwise they keep their default of 0.
 */
using UnityEngine;
using SimpleJSON;

public class AppStoreCommitData : BaseData
{		
    public string orderID;
    public int rechargeState;
    public int validState;
    public int diamond;
    public int firstPresent;
    public int presentDiamond;
    public int vipEXP;
	public AppStoreCommitData(){
	}
	
	public static AppStoreCommitData parseAppStoreCommitData(JSONNode pNode){
		AppStoreCommitData tAppStoreCommitData = new AppStoreCommitData();
		
		tAppStoreCommitData.orderID = pNode["orderId"];
		tAppStoreCommitData.rechargeState = pNode["rechargeState"];
		tAppStoreCommitData.validState = pNode["validState"];
		
		if (tAppStoreCommitData.rechargeState == 1){
			tAppStoreCommitData.diamond = pNode["diamond"];
			tAppStoreCommitData.firstPresent = pNode["firstPresent"];
			tAppStoreCommitData.presentDiamond = pNode["presentDiamond"];
			tAppStoreCommitData.vipEXP = pNode["vipExp"];
		}
		return tAppStoreCommitData;
	}
}
