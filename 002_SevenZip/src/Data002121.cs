using UnityEngine;
				/// <summary>
				/// One row of the hero advancement cost table, loaded from the JSON file named in
				/// the attribute. Each field reads the JSON key given in its DataClassField
				/// attribute, not its own name, so "ID" fills iD. The existing notes ask that iD
				/// run 1, 2, 3, 4 in order. itemIDs and itemNumber are separate arrays, so nothing
				/// here keeps their lengths equal; a row should pair them by index.
				/// </summary>
				[DataClass("Assets/Package/Editor/JsonFiles/data002121.json")]
				public class Data002121
				{
					/// <summary>
					/// 排序使用的ID，必须按照1,2,3,4依次排序
					/// </summary>
					[DataClassField("ID",false)]
					public int iD;
					/// <summary>
					/// 英雄品阶，与charater一致
					/// </summary>
					[DataClassField("heroColour",false)]
					public int heroColour;
					/// <summary>
					/// 英雄星数
					/// </summary>
					[DataClassField("heroStar",false)]
					public int heroStar;
					/// <summary>
					/// 用于进阶所需的金币数
					/// </summary>
					[DataClassField("goldCost",false)]
					public int goldCost;
					/// <summary>
					/// 英雄进阶所需碎片数量，必须将总需求平均到availability中
					/// </summary>
					[DataClassField("debrisCost",false)]
					public int debrisCost;
					/// <summary>
					/// 进阶所需材料ID
					/// </summary>
					[DataClassField("itemIDs",false)]
					public int[] itemIDs;
					/// <summary>
					/// 进阶所需材料数量
					/// </summary>
					[DataClassField("itemNumber",false)]
					public int[] itemNumber;
					/// <summary>
					/// 英雄图鉴专用碎片ID，只能当通用碎片使用，不会计入拥有数量
					/// </summary>
					[DataClassField("allPowerDebrisID",false)]
					public int allPowerDebrisID;
					/// <summary>
					/// 通用碎片最大拥有数，超出上限无法获得碎片
					/// </summary>
					[DataClassField("maxGeneralDebris",false)]
					public int maxGeneralDebris;
				}
