using UnityEngine;
				/// <summary>
				/// One row per equipment grade. itemIDs and itemNumber pair by index, so the
				/// fragment ID at index i gives itemNumber[i] pieces. heroDebris is the number of
				/// fragments the grade needs. The key "ID" fills iD.
				/// </summary>
				[DataClass("Assets/Package/Editor/JsonFiles/data003333.json")]
				public class Data003333
				{
					/// <summary>
					/// 排序使用的ID
					/// </summary>
					[DataClassField("ID",false)]
					public int iD;
					/// <summary>
					/// 装备品阶，颜色等级参照character.json
					/// </summary>
					[DataClassField("heroColour",false)]
					public int heroColour;
					/// <summary>
					/// 装备碎片需求数
					/// </summary>
					[DataClassField("heroDebris",false)]
					public int heroDebris;
					/// <summary>
					/// 可获得的碎片ID
					/// </summary>
					[DataClassField("itemIDs",false)]
					public int[] itemIDs;
					/// <summary>
					/// 可获得碎片数
					/// </summary>
					[DataClassField("itemNumber",false)]
					public int[] itemNumber;
				}
