/*
 * Holds two integer lists for challenge rewards, debris and item reward types, and no ID field to
 * key a row.
 */
using UnityEngine;
				[DataClass("Assets/Package/Editor/JsonFiles/data004747.json")]
				public class Data004747
				{
					/// <summary>
					/// 激活踢馆奖励碎片
					/// </summary>
					[DataClassField("challengeBonusDebris",false)]
					public int[] challengeBonusDebris;
					/// <summary>
					/// 激活现实物品奖励类型
					/// </summary>
					[DataClassField("challengeBonusItem",false)]
					public int[] challengeBonusItem;
				}
