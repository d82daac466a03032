/*
 * Turns a boss check response into the choose screen's settings, taking the refresh cost from the
 * config for the current guild level.
 */
using System.Collections.Generic;

public class BossBattleChooseConfig
{
	public List<int> bossIDs;
	public int refreshSlot;
	public long refreshTime;
	public int refreshCostGold;
	public bool isGoldEnough;
	
	public static BossBattleChooseConfig configBossBattleChoose(BossBattleCheckData pData)
	{
		BossBattleChooseConfig result = new BossBattleChooseConfig();
		// A new list, so later changes to the response's list don't reach this config.
		result.bossIDs = new List<int>(pData.openedBossIDs);
		result.refreshSlot = pData.refreshSlot;
		result.refreshTime = pData.refreshTime;
		
		GuildBossConfigMetadata configData = GuildBossConfigDataStore.getDataByGuildLevel(SocialityInfoData.getCurrent().level);
		result.refreshCostGold = configData.bossRefreshCostGold;
		result.isGoldEnough = SocialityInfoData.getCurrent().gold >= configData.bossRefreshCostGold;
		
		return result;
	}
}
