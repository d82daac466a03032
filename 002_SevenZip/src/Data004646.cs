using UnityEngine;
				/// <summary>
				/// One title rank. nameOrder sets the rank order of the title. nameDescribe and
				/// nameDescribeID are the plain text and text ID of the same description.
				/// </summary>
				[DataClass("Assets/Package/Editor/JsonFiles/data004646.json")]
				public class Data004646
				{
					/// <summary>
					/// 名称ID
					/// </summary>
					[DataClassField("nameID",false)]
					public int nameID;
					/// <summary>
					/// 称号等级
					/// </summary>
					[DataClassField("nameOrder",false)]
					public int nameOrder;
					/// <summary>
					/// 称号描述
					/// </summary>
					[DataClassField("nameDescribe",false)]
					public string nameDescribe;
					/// <summary>
					/// 称号描述ID
					/// </summary>
					[DataClassField("nameDescribeID",false)]
					public int nameDescribeID;
				}
