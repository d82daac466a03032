/*
 * Maps a model number to a description and a resource path, so other tables can refer to a model
 * by the integer modelID alone.
 */
using UnityEngine;
				[DataClass("Assets/Package/Editor/JsonFiles/data003636.json")]
				public class Data003636
				{
					/// <summary>
					/// 模型编号
					/// </summary>
					[DataClassField("modelID",false)]
					public int modelID;
					/// <summary>
					/// 模型描述
					/// </summary>
					[DataClassField("modelDescription",false)]
					public string modelDescription;
					/// <summary>
					/// 模型路径
					/// </summary>
					[DataClassField("modelPath",false)]
					public string modelPath;
				}
