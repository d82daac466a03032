/// <summary>
/// 帮派科技静态数据.
/// </summary>
public class SocialityTechnologyDataStore : BaseDataStore<SocialityTechnologyMetadata>
{
	/// <summary>
	/// The key is techID, not iD, so getDataById and bSatifyUpgrade both expect a tech ID.
	/// </summary>
	protected override string getKey(SocialityTechnologyMetadata pMetadata)
	{
		return pMetadata.techID.ToString();
	}
	
	/// <summary>
	/// Returns null when the store is missing or no tech has that ID.
	/// </summary>
	public static SocialityTechnologyMetadata getDataById(int pTechId)
	{
		SocialityTechnologyDataStore store = Singleton<DataManager>.Instance.getDataStore<SocialityTechnologyDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(pTechId.ToString());
			if(data != null)
			{
				return data as SocialityTechnologyMetadata;
			}
		}
		return null;
	}
	
	/// <summary>
	/// 帮派科技升级.
	/// </summary>
	/// <returns><c>true</c>, if satisfy upgrade was bhed, <c>false</c> otherwise.</returns>
	/// <param name="pTechId">P tech identifier.</param>
	public static bool bSatifyUpgrade(int pTechId)
	{
		// Returns true only when guild asset data exists and every cost is met. Each guildItemCost
		// entry, once parsed, needs GetAssetCount(Value1) of at least Value2. Guild gold, exp and
		// level must reach guildFundCost, guildEXPCost and guildLevel. A missing tech row makes
		// the pMeta dereference throw.
		SocialityTechnologyMetadata pMeta = getDataById(pTechId);
		SocialityTechPrototypeMetadata pProto = SocialityTechPrototypeDataStore.getDataById(pMeta.techPrototype);
		if(SocialityAssetsData.getCurrent() != null)
		{
			// &= runs every check without short-circuiting, so each asset count is read even after
			// one fails. An entry with Value1 7 and Value2 3 passes only when asset 7 counts 3 or
			// more.
			bool bresult = true;
			foreach( string cost in pMeta.guildItemCost)
			{
				ResourceData pData = ResourceData.FromString(cost);
				bresult &= SocialityAssetsData.GetAssetCount(pData.Value1) >= pData.Value2;
			}
			// Requires SocialityInfoData.getCurrent() to be non-null whenever the asset data
			// exists, since only the asset data is tested.
			bresult &= SocialityInfoData.getCurrent().gold >= pMeta.guildFundCost;
			bresult &= SocialityInfoData.getCurrent().exp >= pMeta.guildEXPCost;
			bresult &= SocialityInfoData.getCurrent().level >= pMeta.guildLevel;
			return bresult;
		}
		return false;
	}
	
	/// <summary>
	/// 帮派科技解锁.
	/// </summary>
	/// <returns><c>true</c>, if satisfy unlock was bhed, <c>false</c> otherwise.</returns>
	/// <param name="pPrototype">P prototype.</param>
	public static bool bSatifyUnLock(int pPrototype)
	{
		// Same pattern for a prototype: every techUnlockLimit entry must be met by asset counts,
		// and guild level must reach techUnLtGLevel. No gold or exp is checked, and a missing
		// prototype row throws on pMeta.
		SocialityTechPrototypeMetadata pMeta = SocialityTechPrototypeDataStore.getDataById(pPrototype);
		if(SocialityAssetsData.getCurrent() != null)
		{
			bool bresult = true;
			foreach(string cost in pMeta.techUnlockLimit)
			{
				ResourceData pData = ResourceData.FromString(cost);
				bresult &= SocialityAssetsData.GetAssetCount(pData.Value1) >= pData.Value2;
			}
			bresult &= SocialityInfoData.getCurrent().level >= pMeta.techUnLtGLevel;
			return bresult;
		}
		return false;
	}
}

/// <summary>
/// Tech level row tied to SocialityTechnologyDataStore. guildItemCost holds strings that
/// bSatifyUpgrade parses, and parameter1 and parameter2 are floats.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data007171.json")]
[DataBaseClass(typeof(SocialityTechnologyDataStore))]
public class SocialityTechnologyMetadata : BaseMetadata
{
	[DataClassField("ID")]
	public int iD;
	[DataClassField("techID")]
	public int techID;
	[DataClassField("techPrototype")]
	public int techPrototype;
	[DataClassField("techLevel")]
	public int techLevel;
	[DataClassField("techDescription")]
	public string techDescription;
	[DataClassField("techDescriptionId")]
	public int techDescriptionId;
	[DataClassField("bonusesDescribed")]
	public string bonusesDescribed;
	[DataClassField("bonusesDescribedId")]
	public int bonusesDescribedId;
	[DataClassField("buffList")]
	public int[] buffList;
	[DataClassField("guildLevel")]
	public int guildLevel;
	[DataClassField("guildEXPCost")]
	public int guildEXPCost;
	[DataClassField("guildFundCost")]
	public int guildFundCost;
	[DataClassField("guildItemCost")]
	public string[] guildItemCost;
	[DataClassField("parameter1")]
	public float parameter1;
	[DataClassField("parameter2")]
	public float parameter2;
	public SocialityTechnologyMetadata(){}
}
