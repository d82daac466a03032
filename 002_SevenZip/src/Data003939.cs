/*
 * Maps a buff-effect number to a description and a path, with each field bound to an identically
 * named JSON key in data003939.json.
 */
using UnityEngine;
				[DataClass("Assets/Package/Editor/JsonFiles/data003939.json")]
				public class Data003939
				{
					/// <summary>
					/// Buff特效编号
					/// </summary>
					[DataClassField("buffPathID",false)]
					public int buffPathID;
					/// <summary>
					/// Buff特效描述
					/// </summary>
					[DataClassField("buffDescription",false)]
					public string buffDescription;
					/// <summary>
					/// Buff特效路径
					/// </summary>
					[DataClassField("buffPath",false)]
					public string buffPath;
				}
