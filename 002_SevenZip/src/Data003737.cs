/*
 * Maps an animation number, skillPathID, to a description and a path; Data003131 holds a field
 * with the same name and JSON key.
 */
using UnityEngine;
				[DataClass("Assets/Package/Editor/JsonFiles/data003737.json")]
				public class Data003737
				{
					/// <summary>
					/// 动画编号
					/// </summary>
					[DataClassField("skillPathID",false)]
					public int skillPathID;
					/// <summary>
					/// 动画描述
					/// </summary>
					[DataClassField("skilltDescription",false)]
					public string skilltDescription;
					/// <summary>
					/// 动画路径
					/// </summary>
					[DataClassField("skillPath",false)]
					public string skillPath;
				}
