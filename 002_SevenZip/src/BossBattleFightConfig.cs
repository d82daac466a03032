/*
 * Collects what the boss fight screen needs for one boss, combining the check response's live
 * state (HP, time left, lock, cooldown) with the boss's static detail data and the current player
 * and guild resources. Every ...Enough flag is precomputed here, so the screen reads them without
 * querying the stores.
 */
using System.Collections.Generic;

public class BossBattleFightConfig
{
	//角色信息
	public bool isMaster;
	
	//基本信息
	public int bossID;
	public string bossName;
	public string bossDescription;
	public int bossHp;
	public int bossMaxHp;
	public long bossTimeLeft;
	public List<int> bossBGTypes;
	
	//开启信息
	public bool isFighting;
	public int openCost;
	public bool isGoldEnough;
	public int openItemID;
	public int openItemCount;
	public bool isItemEnough;
	
	//挑战信息
	public int fightCost;
	public bool isEnergyEnough;
	
	//是否锁定状态
	public bool isLocked;
	
	public string lockDetail;
	
	//挑战CD信息
	public bool isInCD;
	public int fightCD;
	public int cdConst;
	public bool isDiamondEnough;
	
	public static BossBattleFightConfig configBossBattleFight(BossBattleCheckData pData, int pBossID)
	{
		BossBattleFightConfig result = new BossBattleFightConfig();
		GuildBossDetailMetadata bossDetailData = GuildBossDetailDataStore.getDataByBossID(pBossID);
		// Any nonzero career counts as master.
		result.isMaster = SocialityInfoData.getCurrent().career != 0;
		result.bossID = pBossID;
		result.bossName = GuildBossDetailDataStore.getName(bossDetailData);
		result.bossDescription = GuildBossDetailDataStore.getDescription(bossDetailData);
		result.bossHp = pData.currentBossHP;
		result.bossMaxHp = bossDetailData.bossHP;
		result.bossTimeLeft = pData.currentBossLeftTime;
		result.bossBGTypes = new List<int>();
		// Copied element by element into a fresh list.
		foreach (int data in bossDetailData.bGType) 
		{
			result.bossBGTypes.Add(data);
		}
		
		result.isFighting = pData.isFighting;
		result.openCost = bossDetailData.challengeCostFund;
		result.isGoldEnough = SocialityInfoData.getCurrent().gold >= result.openCost;
		// The cost item string is parsed into an item ID (Value1) and a count (Value2).
		ResourceData itemResource = ResourceData.FromString(bossDetailData.challengeCostItem);
		result.openItemID = itemResource.Value1;
		result.openItemCount = itemResource.Value2;
		result.isItemEnough = SocialityAssetsData.GetAssetCount(result.openItemID) >= result.openItemCount;
		
		result.fightCost = bossDetailData.energyCost;
		result.isEnergyEnough = PlayerDetailData.hasEnoughEnergy(result.fightCost);
		
		result.isLocked = pData.isLocked;
		result.lockDetail = string.Format(Localization.Get("BossBattle_UnderAttack"), pData.lockerName);
		
		result.isInCD = pData.challengeCD > 0;
		result.fightCD = pData.challengeCD;
		result.cdConst = bossDetailData.timeDiamond;
		// The cooldown is charged per started block of 30, because (fightCD + 29) / 30 rounds up.
		// Example: cdConst 5 with fightCD 31 checks for 5 * 2 = 10, fightCD 30 checks for 5 * 1,
		// and fightCD 0 checks for 0.
		result.isDiamondEnough = PlayerDetailData.hasEnoughDiamond(result.cdConst * ((result.fightCD + 29) / 30));
		
		return result;
	}
}
