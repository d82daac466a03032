using UnityEngine;
				/// <summary>
				/// One skill prototype. The name and description each exist as text and as a text
				/// ID. ifSkillMovement is an int flag, not a bool. skillPathID is matched against
				/// the skillPathID rows of the animation path table, so an ID with no matching row
				/// has no animation.
				/// </summary>
				[DataClass("Assets/Package/Editor/JsonFiles/data003131.json")]
				public class Data003131
				{
					/// <summary>
					/// 技能原型编号
					/// </summary>
					[DataClassField("skillPrototype",false)]
					public int skillPrototype;
					/// <summary>
					/// 名字编号
					/// </summary>
					[DataClassField("skillNameID",false)]
					public int skillNameID;
					/// <summary>
					/// 名字
					/// </summary>
					[DataClassField("skillName",false)]
					public string skillName;
					/// <summary>
					/// 技能描述
					/// </summary>
					[DataClassField("skillDescriptionID",false)]
					public int skillDescriptionID;
					/// <summary>
					/// 描述
					/// </summary>
					[DataClassField("skillDescription",false)]
					public string skillDescription;
					/// <summary>
					/// 品阶
					/// </summary>
					[DataClassField("skillColour",false)]
					public int skillColour;
					/// <summary>
					/// 技能等级上限
					/// </summary>
					[DataClassField("skillLevelMax",false)]
					public int skillLevelMax;
					/// <summary>
					/// 图标
					/// </summary>
					[DataClassField("skillIcon",false)]
					public string skillIcon;
					/// <summary>
					/// 是否属于英雄走位技
					/// </summary>
					[DataClassField("ifSkillMovement",false)]
					public int ifSkillMovement;
					/// <summary>
					/// 动画编号
					/// </summary>
					[DataClassField("skillPathID",false)]
					public int skillPathID;
				}
