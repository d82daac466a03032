/// <summary>
/// Flattens a CrusadeEnemyData into the values BurningCrusadeEnemyDetail shows.
/// configWithCrusadeEnemy copies the player fields and keeps the source data for the formation. It
/// uses crusadeID as currentCount and looks up the sweep diamond cost for that id, then checks
/// whether the player has that many diamonds. playerParty is always "Unknown", and maxCount stays
/// at 15.
/// </summary>
public class CrusadeEnemyDetailConfig {
    public string playerIcon;
    public string playerName;
    public string playerParty;
    public int playerLevel;
    public int battlePoint;
	public CrusadeEnemyData	sourceData;	
	public int		currentCount;
	public int      maxCount = 15;
	public int 		sweepDiamond;
	public bool 	isDiamondEnough;
	public bool 	isOpen;

	public static CrusadeEnemyDetailConfig configWithCrusadeEnemy(CrusadeEnemyData pEnemyData, bool pIsOpen)
	{
		CrusadeEnemyDetailConfig	tConfig = new CrusadeEnemyDetailConfig();
		tConfig.playerIcon	= pEnemyData.playerData.playerIcon;
		tConfig.playerName	= pEnemyData.playerData.playerName;
        tConfig.playerParty = "Unknown";
		tConfig.playerLevel	= pEnemyData.playerData.playerLevel;
		tConfig.battlePoint	= pEnemyData.battlePoint;
		tConfig.sourceData	= pEnemyData;
		tConfig.currentCount = pEnemyData.crusadeID;
		tConfig.sweepDiamond = BurningCrusadeDataStore.getDataByID(tConfig.currentCount).sweepCostDiamond;
		tConfig.isDiamondEnough = PlayerDetailData.hasEnoughDiamond(tConfig.sweepDiamond);
		tConfig.isOpen		= pIsOpen;
		return tConfig;
	}
}
