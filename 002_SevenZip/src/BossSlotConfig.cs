/// <summary>
/// Holds per-slot display settings built by configBossSlot from the given refresh, boss and lock
/// values, with isMaster set from a nonzero career in the current guild info.
/// </summary>
public class BossSlotConfig
{
	public bool isMaster;
	
	public bool isLocked;
	
	public bool isRefreshing;
	public long refreshTime;
	
	public int bossID;
	public string bossName;
	
	public static BossSlotConfig configBossSlot(bool pIsRefreshing, long pRefreshTime, int pBossID, string pBossName, bool pIsLocked)
	{
		BossSlotConfig result = new BossSlotConfig();
		result.isMaster = SocialityInfoData.getCurrent().career != 0;
		result.isLocked = pIsLocked;
		result.isRefreshing = pIsRefreshing;
		result.refreshTime = pRefreshTime;
		result.bossID = pBossID;
		result.bossName = pBossName;
		return result;
	}
}
