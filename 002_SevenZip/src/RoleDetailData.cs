/*
 * Builds the role record handed to the SDK, either from the account data or from the current
 * player profile plus a given level. In both cases balance is set to 0 and partyName to "None".
 */
using UnityEngine;

public class RoleDetailData
{
	public int serverID;
	public string servername;
	public long roleID;
	public string roleName;
	public int roleLevel;
	public int roleVipLevel;
	public long balance;
	public string partyName;

	public static RoleDetailData getByAccount()
	{
		RoleDetailData data = new RoleDetailData();

		data.serverID = DataManager.Instance.serverInfo.serverID;
		data.servername = DataManager.Instance.serverInfo.servername;
		data.roleID = DataManager.Instance.accountPlayerData.playerID;
		data.roleName = DataManager.Instance.accountPlayerData.playerName;
		data.roleLevel = DataManager.Instance.accountPlayerData.playerLevel;
		data.roleVipLevel = DataManager.Instance.accountPlayerData.vipLevel;
		data.balance = 0;
		data.partyName = "None";

		return data;
	}

	/// <summary>
	/// The level comes from the caller, not from the stored profile, so a level-up can report the
	/// new level before the profile is replaced. The id, name and VIP level are read from the
	/// stored profile, which must exist.
	/// </summary>
	public static RoleDetailData getByPlayer(int pLevel)
	{
		RoleDetailData data = new RoleDetailData();

		data.serverID = DataManager.Instance.serverInfo.serverID;
		data.servername = DataManager.Instance.serverInfo.servername;
		data.roleID = PlayerDetailData.getCurrent().playerID;
		data.roleName = PlayerDetailData.getCurrent().playerName;
		data.roleLevel = pLevel;
		data.roleVipLevel = PlayerDetailData.getCurrent().vipLevel;
		data.balance = 0;
		data.partyName = "None";

		return data;
	}
}
