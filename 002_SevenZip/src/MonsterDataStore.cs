/*
 * Monster rows keyed by monsterID. A comparer orders battle monsters by the heroNumber of the hero
 * row each monster points to. A converter builds a HeroCardUnitData from one monster row. The
 * comparer needs both the monster and hero tables loaded, because it dereferences each lookup
 * without a null check.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 怪物的静态数据
/// </summary>
public class MonsterDataStore : BaseDataStore<MonsterMetadata> {

	protected override string getKey(MonsterMetadata pMetadata)
	{
		return pMetadata.monsterID.ToString();
	}
	
	public static MonsterMetadata getDataByID(int pMonsterID)
	{
		MonsterDataStore store = Singleton<DataManager>.Instance.getDataStore<MonsterDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(pMonsterID.ToString());
			if(data != null)
			{
				return data as MonsterMetadata;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns 1, -1 or 0 for ascending heroNumber, the shape List.Sort expects from a Comparison.
	/// Two monsters sharing a heroNumber compare equal.
	/// </summary>
	public static int compareMonster(BattleMonster pMonsterX, BattleMonster pMonsterY)
	{
		MonsterMetadata pMetaX = getDataByID(pMonsterX.monsterID);
		int sortNumberX = HeroDataStore.getDataByHeroID(pMetaX.heroID).heroNumber;

		MonsterMetadata pMetaY = getDataByID(pMonsterY.monsterID);
		int sortNumberY = HeroDataStore.getDataByHeroID(pMetaY.heroID).heroNumber;
		if(sortNumberX > sortNumberY)
		{
			return 1;
		}else if(sortNumberX < sortNumberY)
		{
			return -1;
		}
		return 0;
	}

	public static HeroCardUnitData changeToCard(MonsterMetadata pMeta)
	{
		HeroCardUnitData data = new HeroCardUnitData();

		data.heroBaseData = new HeroBaseData();
		data.heroBaseData.heroId = pMeta.heroID;
		data.heroBaseData.heroLevel = pMeta.heroLevel;
		// A card made from a monster starts with zero hero exp. Level, quality, star, avatar and
		// skill levels are copied from the row.
		data.heroBaseData.heroExp = 0;
		data.heroBaseData.quality = pMeta.quality;
		data.heroBaseData.star = pMeta.heroStar;
		data.heroBaseData.avatarIndex = pMeta.avatarIndex;

		data.skillLevelData = new SkillLevelData();
		data.skillLevelData.skill1Level = pMeta.skill1Level;
		data.skillLevelData.skill2Level = pMeta.skill2Level;
		data.skillLevelData.skill3Level = pMeta.skill3Level;
		data.skillLevelData.skill4Level = pMeta.skill4Level;

		data.equipBaseDataList = new List<EquipBaseData>();
		// Adds one equip entry per heroEquip slot, with 1-based equipPos, so three slots give
		// positions 1, 2 and 3. equipSagecraft must be at least as long as heroEquip, or the index
		// throws.
		for(int i=0; i<pMeta.heroEquip.Length; ++i)
		{
			EquipBaseData equipData = new EquipBaseData();
			equipData.hasEquip = pMeta.heroEquip[i];
			equipData.equipPos = i+1;
			equipData.sagecraftLevel = pMeta.equipSagecraft[i];
			equipData.sagecraftExp = 0;
			data.equipBaseDataList.Add(equipData);
		}

		return data;
	}
}
