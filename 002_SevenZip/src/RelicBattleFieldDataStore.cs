/// <summary>
/// 遗迹场地的静态数据
/// </summary>
public class RelicBattleFieldDataStore : BaseDataStore<RelicBattleFieldMetadata>
{

	protected override string getKey(RelicBattleFieldMetadata pMetadata)
	{
		return pMetadata.battalfieldID.ToString();
	}

	public static RelicBattleFieldMetadata getDataByID(int pBattleFieldId)
	{
		RelicBattleFieldDataStore store = Singleton<DataManager>.Instance.getDataStore<RelicBattleFieldDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(pBattleFieldId.ToString());
			if(data != null)
			{
				return data as RelicBattleFieldMetadata;
			}
		}
		return null;
	}

	public static int getSceneId(int towerId)
	{
		// The tower id is used directly as the battlefield id.
		RelicBattleFieldMetadata data = getDataByID(towerId);
		if(data != null)
		{
			return data.sceneID;
		}
		// An unknown id falls back to scene 1.
		return 1;
	}

}
