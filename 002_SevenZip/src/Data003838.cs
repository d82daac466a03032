/*
 * Maps a hit-effect number to a description and a path; the JSON keys start with a capital letter
 * while the C# fields start lowercase.
 */
using UnityEngine;
				[DataClass("Assets/Package/Editor/JsonFiles/data003838.json")]
				public class Data003838
				{
					/// <summary>
					/// 受击特效编号
					/// </summary>
					[DataClassField("EffectPathID",false)]
					public int effectPathID;
					/// <summary>
					/// 受击特效描述
					/// </summary>
					[DataClassField("EffectDescription",false)]
					public string effectDescription;
					/// <summary>
					/// 受击特效路径
					/// </summary>
					[DataClassField("EffectPath",false)]
					public string effectPath;
				}
