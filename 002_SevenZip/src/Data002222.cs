using UnityEngine;
				/// <summary>
				/// One row of the equipment advancement table. The key "ID" fills iD. The JSON keys
				/// still say heroColour and heroStar, and renaming a field does not change the key
				/// it reads. itemIDs and itemNumber are paired by index, so keep them the same
				/// length. allPowerDebrisMin and allPowerDebrisMax are separate values, and nothing
				/// here checks that min is not above max.
				/// </summary>
				[DataClass("Assets/Package/Editor/JsonFiles/data002222.json")]
				public class Data002222
				{
					/// <summary>
					/// 排序使用的ID
					/// </summary>
					[DataClassField("ID",false)]
					public int iD;
					/// <summary>
					/// 装备品阶，与charater一致
					/// </summary>
					[DataClassField("heroColour",false)]
					public int heroColour;
					/// <summary>
					/// 装备星数
					/// </summary>
					[DataClassField("heroStar",false)]
					public int heroStar;
					/// <summary>
					/// 英雄品阶最大值
					/// </summary>
					[DataClassField("allPowerDebrisMax",false)]
					public int allPowerDebrisMax;
					/// <summary>
					/// 英雄品阶最小值
					/// </summary>
					[DataClassField("allPowerDebrisMin",false)]
					public int allPowerDebrisMin;
					/// <summary>
					/// 进阶所需材料ID组
					/// </summary>
					[DataClassField("itemIDs",false)]
					public int[] itemIDs;
					/// <summary>
					/// 进阶所需材料数组
					/// </summary>
					[DataClassField("itemNumber",false)]
					public int[] itemNumber;
					/// <summary>
					/// 图鉴英雄所需编号进阶物品编号
					/// </summary>
					[DataClassField("allPowerDebris",false)]
					public int allPowerDebris;
					/// <summary>
					/// 升品后返还所需材料编号
					/// </summary>
					[DataClassField("returnItem",false)]
					public int[] returnItem;
				}
