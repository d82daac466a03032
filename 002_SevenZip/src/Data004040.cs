using UnityEngine;
				/// <summary>
				/// One chapter of stages. raidIconIDs, modeXIDs, modeYIDs and mapIDs are separate
				/// arrays. Keep them the same length when they describe the same stages by index.
				/// The X and Y positions are relative to the world map, and mapIDs lists the stage
				/// IDs the chapter holds.
				/// </summary>
				[DataClass("Assets/Package/Editor/JsonFiles/data004040.json")]
				public class Data004040
				{
					/// <summary>
					/// 大关编号
					/// </summary>
					[DataClassField("raidID",false)]
					public int raidID;
					/// <summary>
					/// 大关目标副本类型
					/// </summary>
					[DataClassField("raidTypeID",false)]
					public int raidTypeID;
					/// <summary>
					/// 大关名称
					/// </summary>
					[DataClassField("raidName",false)]
					public string raidName;
					/// <summary>
					/// 大关名称ID
					/// </summary>
					[DataClassField("raidNameID",false)]
					public int raidNameID;
					/// <summary>
					/// 大关背景图
					/// </summary>
					[DataClassField("raidBackground",false)]
					public string raidBackground;
					/// <summary>
					/// 副本图标ID：根据关卡计算ID
					/// </summary>
					[DataClassField("raidIconIDs",false)]
					public int[] raidIconIDs;
					/// <summary>
					/// 当前模式图片位置X坐标（相对大世界地图）
					/// </summary>
					[DataClassField("modeXIDs",false)]
					public int[] modeXIDs;
					/// <summary>
					/// 当前模式图片位置Y坐标（相对大世界地图）
					/// </summary>
					[DataClassField("modeYIDs",false)]
					public int[] modeYIDs;
					/// <summary>
					/// 包含小关编号
					/// </summary>
					[DataClassField("mapIDs",false)]
					public int[] mapIDs;
				}
