/*
 * Player level rows keyed by playerLevel, where each levelEXP acts as a running total. One helper
 * turns those totals into the exp a single level needs. The other maps a total exp to a level plus
 * the exp already earned inside that level.
 */
using System.Collections.Generic;

/// <summary>
/// 战场英雄经验值对应缓存.
/// </summary>
public class PlayerExpDataStore : BaseDataStore<PlayerExpMetadata>
{
	
	protected override string getKey(PlayerExpMetadata pMetadata)
	{
		return pMetadata.playerLevel.ToString();
	}
	
	public static PlayerExpMetadata getDataByLevel(int pLevel)
	{
		PlayerExpDataStore store = Singleton<DataManager>.Instance.getDataStore<PlayerExpDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(pLevel.ToString());
			if(data != null)
			{
				return data as PlayerExpMetadata;
			}
		}
		return null;
	}


	/// <summary>
	/// pLevel级需要的经验
	/// </summary>
	/// <returns>The required exp of level.</returns>
	/// <param name="pLevel">P level.</param>
	public static long getRequiredExpOfLevel(int pLevel)
	{
		PlayerExpDataStore store = Singleton<DataManager>.Instance.getDataStore<PlayerExpDataStore>();
		PlayerExpMetadata pMeta = getDataByLevel(pLevel);

		// Level 1 needs its own total, and one level past the last row needs 0. Any other level
		// needs the gap to the row before it: totals 100 and 250 give 150 for level 2.
		if(pLevel == 1)
		{
			return pMeta.levelEXP;
		}else if(pLevel == store.getAll().Count + 1)
		{
			return 0;
		}

		PlayerExpMetadata preMeta = getDataByLevel(pLevel-1);
		return pMeta.levelEXP - preMeta.levelEXP;
	}

	public static int getLevelAndLeftExpByExp(long pExp, out long pLeftExp)
	{
		PlayerExpDataStore store = Singleton<DataManager>.Instance.getDataStore<PlayerExpDataStore>();

		// Assumes getAll is non-empty and sorted by rising levelEXP.
		List<PlayerExpMetadata> allData = store.getAll();
		// At or above the last total, the level is capped at the last level plus one and nothing
		// is left over.
		if(pExp >= allData[allData.Count-1].levelEXP)
		{
			pLeftExp = 0;
			return allData[allData.Count-1].playerLevel + 1;
		}
		if(pExp < allData[0].levelEXP)
		{
			pLeftExp = pExp;
			return allData[0].playerLevel;
		}

		// With totals 100, 250 and 450 for levels 1 to 3, an exp of 300 stops at i=2 and returns
		// level 3 with 50 left. An exp of 50 returns level 1 with 50 left, and 500 returns level 4
		// with 0.
		for(int i=1; i<allData.Count; ++i)
		{
			PlayerExpMetadata pData = allData[i];
			if(pExp < pData.levelEXP)
			{
				pLeftExp = pExp - allData[i-1].levelEXP;
				return pData.playerLevel;
			}
		}
		pLeftExp = pExp;
		return 1;
	}
}
