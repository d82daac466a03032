/*
 * Pairs a reset index with its diamond cost, each field bound to an identically named JSON key.
 */
using UnityEngine;
				[DataClass("Assets/Package/Editor/JsonFiles/data003030.json")]
				public class Data003030
				{
					/// <summary>
					/// 重置序号
					/// </summary>
					[DataClassField("resetNumber",false)]
					public int resetNumber;
					/// <summary>
					/// 消费钻石
					/// </summary>
					[DataClassField("costDiamond",false)]
					public int costDiamond;
				}
