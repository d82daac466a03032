/*
 * Holds the player's full profile and keeps the copy stored in DataManager current. Token-refresh
 * and full-profile requests go out as JSON messages. parsePlayerDetailData builds a new profile
 * from a reply and updatePlayerDetailData stores it, while the attribute update methods patch the
 * stored copy in place. Both update paths compare the incoming level with the stored one before
 * writing it. A rise opens the upgrade dialog, requests activities, refreshes energy and
 * experience, and reports the role upgrade to the SDK.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class PlayerDetailData : BaseData
{
	public long playerID;
	
	public string playerName;
	
	public string playerIcon;

	public long guildID;
	
	public int nameChangeCount;
	
	public int iconChangeCount;
	
	public int level;

	public int vipLevel;
	
	public long exp;
	
	public int vipExp;
	
	public long gold;
	
	public long diamond;
	
	public int energy;

	public int honour;

	public long contribution;
	
	/// <summary>
	/// The full-profile reply does not carry this value; parsePlayerDetailData derives it from the
	/// energy limit of the player's VIP level.
	/// </summary>
	public int maxEnergy;
	
	public long leftRecoverTime;

	public bool hasCommented;
	
	public bool hasShared;


	/// <summary>
	/// Takes the player id from the account data and the user, session and push ids from
	/// DataManager, and adds the current language as an int.
	/// </summary>
	public static void refreshPlayerToken()
	{
		var jsonData = new JSONClass();
		jsonData["playerId"] = DataManager.Instance.accountPlayerData.playerID;
		jsonData["userId"] = DataManager.Instance.userId;
		jsonData["channelSession"] = DataManager.Instance.gameSession;
		jsonData["pushId"] = DataManager.Instance.registerID;
		jsonData["locale"] = (int)GameCore.singleTon().mCurrentLanguage;
		NetworkManager.Instance.sendData(1006, jsonData);
	}

	public static void refreshPlayerDetailData()
	{
		var jsonData = new JSONClass();
		jsonData["playerId"] = DataManager.Instance.accountPlayerData.playerID;
		NetworkManager.Instance.sendData(1001, jsonData);
	}
	
	public static PlayerDetailData parsePlayerDetailData(JSONNode pJsonNode)
	{
		PlayerDetailData tDetailData = new PlayerDetailData();
		// Wire keys often differ from the field names: "allianceId" fills guildID, and further
		// down "golden" fills gold and "tiLi" fills energy.
		tDetailData.playerID = (long)pJsonNode["playerId"];
		tDetailData.guildID = (long)pJsonNode["allianceId"];
		tDetailData.playerName = (string)pJsonNode["playerName"];
		tDetailData.playerIcon = (string)pJsonNode["avatar"];
		tDetailData.nameChangeCount = (int)pJsonNode["changeName"];
		tDetailData.iconChangeCount = (int)pJsonNode["changeAvatar"];
		tDetailData.level = (int)pJsonNode["level"];
		tDetailData.vipLevel = (int)pJsonNode["vipLevel"];
		tDetailData.vipExp = (int)pJsonNode["vipExp"];
		tDetailData.exp = (long)pJsonNode["exp"];
		tDetailData.diamond = (long)pJsonNode["diamond"];
		tDetailData.gold = (long)pJsonNode["golden"];
		tDetailData.energy = (int)pJsonNode["tiLi"];
		tDetailData.leftRecoverTime = (long)pJsonNode["leftTime"];
		tDetailData.honour = (int)pJsonNode["honor"];
		// Each flag is true only when the reply value is exactly 1. Any other number gives false.
		tDetailData.hasCommented = (int)pJsonNode["commendStar"] == 1;
		tDetailData.hasShared = (int)pJsonNode["firstShare"] == 1;
		// Keeps level within 1 to 100, so a reply of 0 becomes 1 and a reply of 150 becomes 100.
		tDetailData.level = Mathf.Clamp(tDetailData.level, 1, 100);

		// Without VIP metadata for this level, maxEnergy keeps its default of 0.
		if (VIPDataStore.getVIPMetadata(tDetailData.vipLevel) != null)
		{
			tDetailData.maxEnergy = VIPDataStore.getVIPMetadata(tDetailData.vipLevel).energyLimit;
		}
		return tDetailData;
	}

	/// <summary>
	/// Compares the int cost with the stored long balance. With no stored profile the answer is
	/// false, even for a cost of 0.
	/// </summary>
	public static bool hasEnoughGold(int pGold)
	{
		PlayerDetailData tDetailData = DataManager.Instance.getData<PlayerDetailData>();
		if (tDetailData == null)
		{
			return false;
		}
		return tDetailData.gold >= pGold;
	}
	
	public static bool hasEnoughDiamond(int pDiamond)
	{
		PlayerDetailData tDetailData = DataManager.Instance.getData<PlayerDetailData>();
		if (tDetailData == null)
		{
			return false;
		}
		return tDetailData.diamond >= pDiamond;
	}
	
	public static bool hasEnoughEnergy(int pEnergy)
	{
		PlayerDetailData tDetailData = DataManager.Instance.getData<PlayerDetailData>();
		if (tDetailData == null)
		{
			return false;
		}
		return tDetailData.energy >= pEnergy;
	}

	/// <summary>
	/// Full means energy at or above maxEnergy, so a profile whose maxEnergy stayed 0 counts as
	/// full at any non-negative energy.
	/// </summary>
	public static bool isEnergyFull()
	{
		PlayerDetailData tDetailData = DataManager.Instance.getData<PlayerDetailData>();
		if (tDetailData == null)
		{
			return false;
		}
		return tDetailData.energy >= tDetailData.maxEnergy;
	}
	
	public static PlayerDetailData getCurrent()
	{
		PlayerDetailData data = DataManager.Instance.getData<PlayerDetailData>();
		return data;
	}

	public static void updatePlayerDetailData(PlayerDetailData tData)
	{
		PlayerDetailData p = DataManager.Instance.getData<PlayerDetailData>();

		// This comparison must come before setData below, because after that the stored profile is
		// tData itself. With no stored profile yet, no level-up handling runs.
		if (p != null && tData.level > p.level)
		{
			ActivitiesInfoData.RequestActivitiesData();
			UIWindowManager.Instance.OpenWindow(WindowID.DlgTipTeamUpgrade, (int)p.level, (int)tData.level);

			List<int> typeList = new List<int>();
			typeList.Add((int)PlayerAttributeType.CurrentEnergy);
			typeList.Add((int)PlayerAttributeType.MaxEnergy);
			typeList.Add((int)PlayerAttributeType.Experience);
			PlayerAttributeData.RequestPlayerAttributeData(typeList);
			// getByPlayer reads the id, name and VIP level from the profile still stored, which is
			// the old one, so the new level is passed in explicitly.
			SDKInterface.Instance.upgradeRole(RoleDetailData.getByPlayer(tData.level));
		}

		DataManager.Instance.setData(tData);
		VIPData vipData = DataManager.Instance.getData<VIPData>();
		// The VIP record's level and experience are copied from the new profile. The VIP update
		// event is raised even when no VIP record is stored.
		if (vipData != null)
		{
			vipData.vipInfo.vipExp = tData.vipExp;
			vipData.vipInfo.vipLevel = tData.vipLevel;
		}
		NotifyManager.RaiseEvent(VIPDataEvent.VIPDataUpdate.ToString());

		NotifyManager.RaiseEvent(PlayerDataEvent.PlayerDetailEvent.ToString());
	}

	/// <summary>
	/// Applies each entry in list order through UpdatePlayerSingleData, so the detail event fires
	/// once per entry, then returns the profile looked up before the loop.
	/// </summary>
	public static PlayerDetailData UpdatePlayerDetailData(PlayerAttributeData atttibuteData)
	{
		PlayerDetailData dataToFill = DataManager.Instance.getData<PlayerDetailData>();
		foreach(PlayerSingleAttributeData singleData in atttibuteData.playerAttributeList)
		{
			UpdatePlayerSingleData(singleData);
		}
		return dataToFill;
	}

	/// <summary>
	/// Changes the stored profile in place. Each cast unboxes AttrValue, so the entry must carry
	/// the boxed type that ParseSingleAttributeData gives for that attribute.
	/// </summary>
	public static PlayerDetailData UpdatePlayerSingleData(PlayerSingleAttributeData singleData)
	{
		PlayerDetailData dataToFill = DataManager.Instance.getData<PlayerDetailData>();
		switch (singleData.AttrType)
		{
		case PlayerAttributeType.Level:
			// Checked before the assignment below so the dialog can show both the old and the new
			// level, for example 9 and 10.
			if ((int)singleData.AttrValue > dataToFill.level)
			{
				ActivitiesInfoData.RequestActivitiesData();
				UIWindowManager.Instance.OpenWindow(WindowID.DlgTipTeamUpgrade, (int)dataToFill.level, (int)singleData.AttrValue);

				List<int> typeList = new List<int>();
				typeList.Add((int)PlayerAttributeType.CurrentEnergy);
				typeList.Add((int)PlayerAttributeType.MaxEnergy);
				typeList.Add((int)PlayerAttributeType.Experience);
				PlayerAttributeData.RequestPlayerAttributeData(typeList);
				SDKInterface.Instance.upgradeRole(RoleDetailData.getByPlayer((int)singleData.AttrValue));
			}
			dataToFill.level = (int)singleData.AttrValue;
			break;
		case PlayerAttributeType.Experience:
			dataToFill.exp = (long)singleData.AttrValue;
			break;
		case PlayerAttributeType.Name:
			dataToFill.playerName = (string)singleData.AttrValue;
			break;
		case PlayerAttributeType.Avatar:
			dataToFill.playerIcon = (string)singleData.AttrValue;
			break;
		case PlayerAttributeType.CurrentEnergy:
			dataToFill.energy = (int)singleData.AttrValue;
			break;
		case PlayerAttributeType.MaxEnergy:
			dataToFill.maxEnergy = (int)singleData.AttrValue;
			break;
		case PlayerAttributeType.LastRecoveryTime:
			dataToFill.leftRecoverTime = (long)singleData.AttrValue;
			break;
		case PlayerAttributeType.Gold:
			dataToFill.gold = (long)singleData.AttrValue;
			break;
		case PlayerAttributeType.Diamond:
			dataToFill.diamond = (long)singleData.AttrValue;
			break;
		case PlayerAttributeType.VIPLevel:
			dataToFill.vipLevel = (int)singleData.AttrValue;
			break;
		}
		NotifyManager.RaiseEvent(PlayerDataEvent.PlayerDetailEvent.ToString());
		return dataToFill;
	}
}
