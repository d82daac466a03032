/// <summary>
/// Indexes VIP metadata by VIP level string and offers a null-returning lookup. It also reads how
/// many level resets a VIP level grants for each level type.
/// </summary>
public class VIPDataStore : BaseDataStore<VIPMetadata>
{
	public VIPDataStore ()
	{
	}

	protected override string getKey(VIPMetadata pMetadata)
	{
		return pMetadata.vipLevel.ToString();
	}

	public static VIPMetadata getVIPMetadata(int level)
	{
		VIPDataStore store = Singleton<DataManager>.Instance.getDataStore<VIPDataStore>();
		if(store != null)
		{
			object meta = store.getMetadataWithKey(level.ToString());
			if(meta != null)
			{
				return meta as VIPMetadata;
			}
		}
		return null;
	}

	public static int getResetCountOfLevel(VIPMetadata pMeta, LevelType pType)
	{
		// Each of the four listed level types maps to its own reset field, and any other type
		// yields 0.
		switch (pType) {
		case LevelType.LevelTypeNormal:
			return pMeta.resetNormalNumber;
		case LevelType.LevelTypeElite:
			return pMeta.resetEliteNumber;
		case LevelType.LevelTypeResource:
			return pMeta.resetResourceNumber;
		case LevelType.LevelTypeEquip:
			return pMeta.resetEquipNumber;
		default:
			return 0;
		}
	}
}
