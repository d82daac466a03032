/*
 * Converts a battle result response into display settings, adding the boss name looked up from the
 * detail store by boss ID.
 */
using System.Collections.Generic;

public class BossBattleResultConfig
{
	public bool isWin;
	public int bossID;
	public string bossName;
	public List<ResourceData> itemList;
	public int guildGold;
	
	public static BossBattleResultConfig configBossBattleResult(BossBattleResultData pData)
	{
		BossBattleResultConfig result = new BossBattleResultConfig();
		result.isWin = pData.isWin;
		result.bossID = pData.bossID;
		result.bossName = GuildBossDetailDataStore.getName(GuildBossDetailDataStore.getDataByBossID(result.bossID));
		result.guildGold = pData.guildGold;
				
		// Shares the response's list reference rather than copying it.
		result.itemList = pData.itemList;
		
		return result;
	}
}
