using UnityEngine;
				/// <summary>
				/// One row per equipment grade and enhancement level. The key "ID" fills iD and
				/// sets the sort order. attributeUp is a float multiplier, so 0.1 gives 10% of the
				/// reference value. The existing note says every sagecraftEXP value is scaled by 3
				/// in the denominator.
				/// </summary>
				[DataClass("Assets/Package/Editor/JsonFiles/data002626.json")]
				public class Data002626
				{
					/// <summary>
					/// ID(供排序使用)
					/// </summary>
					[DataClassField("ID",false)]
					public int iD;
					/// <summary>
					/// 匹配的装备品阶，用于与星级组合，得到物品各品阶*星级下的关联数值
					/// </summary>
					[DataClassField("equipColour",false)]
					public int equipColour;
					/// <summary>
					/// 增幅值的等级限制，每个品阶星级对应一个等级上限
					/// </summary>
					[DataClassField("sagecraftLevel",false)]
					public int sagecraftLevel;
					/// <summary>
					/// 进阶所需的增幅值，默认从0开始升级 注意:所有EXP都需要在分母上*3
					/// </summary>
					[DataClassField("sagecraftEXP",false)]
					public int sagecraftEXP;
					/// <summary>
					/// 锻造钱（原材料），注意金额不打折
					/// </summary>
					[DataClassField("costGold",false)]
					public int costGold;
					/// <summary>
					/// 该阶段可以获得的参照数值的倍率（例如0.1就是本参照的10%）
					/// </summary>
					[DataClassField("attributeUp",false)]
					public float attributeUp;
				}
