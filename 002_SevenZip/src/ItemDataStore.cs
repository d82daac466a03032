/*
 * Static item rows keyed by itemID, with helpers that fetch one row through the DataManager
 * singleton, turn an attribute number into a display name, and place an item ID in a sort group.
 * getItemData logs an error through Debug.LogError and returns null when either the store or the
 * row is missing.
 */
using UnityEngine;

/// <summary>
/// 物品的静态数据
/// </summary>
public class ItemDataStore : BaseDataStore<ItemMetadata>
{
	private static string[] equipmtAttriNames = null;
	
	/// <summary>
	/// The key is itemID as decimal text, and getItemData builds the same text from its argument,
	/// so the two must stay in step.
	/// </summary>
	protected override string getKey(ItemMetadata pMetadata)
	{
		return pMetadata.itemID.ToString();
	}
	//获取装备属性的名字
	public static string getEquipAttriName(int attributeValue)
	{
		// The integer is cast to HeroAttributeType with no range check before NounMapper names it.
		return NounMapper.GetAttributeName((HeroAttributeType)attributeValue);
	}
	
	public static ItemMetadata getItemData(int itemId)
	{
		ItemDataStore store = Singleton<DataManager>.Instance.getDataStore<ItemDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(itemId.ToString());
			if(data != null)
			{
				// The as cast yields null instead of throwing if the stored object is some other
				// type.
				return data as ItemMetadata;
			}else{
				Debug.LogError(itemId + "   ItemMetadata is NULL!");
			}
		}else
		{
			Debug.LogError("ItemDataStore is NULL!");
		}
		return null;
	}
	
	/// <summary>
	/// item排序方式
	/// </summary>
	/// <returns>The sort type by I.</returns>
	/// <param name="pItemID">P item I.</param>
	public static int getSortTypeByID(int pItemID)
	{
		// Sort groups: the two IDs here give 0, the next four give 2, the next four 3, the last
		// four 4, and every other ID 1, so unlisted items sort after group 0 and before group 2.
		if (pItemID == 20000387 || pItemID == 20000406)//初级攻击原型（20000387）、初级魔法原型（20000406）
		{
			return 0;
		}
		else if (pItemID == 20000212 || pItemID == 20000268 || pItemID == 20000269 || pItemID == 20000270)//卷轴（20000212）、攻击力经验卡（20000268）、生命值经验卡（20000269）、魔法攻击力经验卡（20000270）
		{
			return 2;
		}
		else if (pItemID == 20000198 || pItemID == 20000199 || pItemID == 20000200 || pItemID == 20000275)//勇者证明（20000198）、女王头像（20000199）、库库尔坎帆船（20000200）、极速飞行加速卷（20000275）
		{
			return 3;
		}
		else if (pItemID == 20000271 || pItemID == 20000272 || pItemID == 20000273 || pItemID == 20000274)//神之降临（20000271）、命运（20000272）、HP上限（20000273）、技能上限（20000274）
		{
			return 4;
		}
		else
		{
			return 1;
		}

	}
	
	

}
