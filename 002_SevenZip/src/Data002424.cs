using UnityEngine;
				/// <summary>
				/// One row per hero level, holding the experience for that level. needQuality and
				/// needStar are plain ints read from the keys of the same name, and this class does
				/// not check their range.
				/// </summary>
				[DataClass("Assets/Package/Editor/JsonFiles/data002424.json")]
				public class Data002424
				{
					/// <summary>
					/// 英雄等级
					/// </summary>
					[DataClassField("heroLevel",false)]
					public int heroLevel;
					/// <summary>
					/// 获得经验值
					/// </summary>
					[DataClassField("heroEXP",false)]
					public int heroEXP;
					/// <summary>
					/// 支援英雄的品级条件，&上线
					/// </summary>
					[DataClassField("needQuality",false)]
					public int needQuality;
					/// <summary>
					/// 支援英雄的星级
					/// </summary>
					[DataClassField("needStar",false)]
					public int needStar;
				}
