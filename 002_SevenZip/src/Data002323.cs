using UnityEngine;
				/// <summary>
				/// One row per player level. upReward and upRewardNumber are parallel arrays
				/// matched by index, so a reward ID at position 2 uses the count at position 2. The
				/// existing note on fightFriendPoint describes a key of stage count * 1000 + player
				/// level, so stage 3 at level 12 gives 3012. openFunctionID takes only a function
				/// ID, while openFunction holds descriptive text.
				/// </summary>
				[DataClass("Assets/Package/Editor/JsonFiles/data002323.json")]
				public class Data002323
				{
					/// <summary>
					/// 玩家等级
					/// </summary>
					[DataClassField("playerLevel",false)]
					public int playerLevel;
					/// <summary>
					/// 获得经验值
					/// </summary>
					[DataClassField("levelEXP",false)]
					public int levelEXP;
					/// <summary>
					/// 升级后玩家可获得的奖励
					/// </summary>
					[DataClassField("upReward",false)]
					public int[] upReward;
					/// <summary>
					/// 升级后获得的奖励数量
					/// </summary>
					[DataClassField("upRewardNumber",false)]
					public int[] upRewardNumber;
					/// <summary>
					/// 新手任务ID
					/// </summary>
					[DataClassField("openNewbieID",false)]
					public int openNewbieID;
					/// <summary>
					/// 解锁功能描述
					/// </summary>
					[DataClassField("openFunction",false)]
					public string openFunction;
					/// <summary>
					/// 开启后服务器增加的好友位数量
					/// </summary>
					[DataClassField("friendNumber",false)]
					public int friendNumber;
					/// <summary>
					/// 提升该等级后服务器增加的初始战斗力	关卡数*1000+玩家等级为key值用来标记什么等级时，增加或减少了多少点初始战力服务器会根据key值，根据玩家的等级数，对初始战力值进行调整
					/// </summary>
					[DataClassField("fightFriendPoint",false)]
					public int fightFriendPoint;
					/// <summary>
					/// 解锁对应的  功能ID    只能填写功能ID！
					/// </summary>
					[DataClassField("openFunctionID",false)]
					public int openFunctionID;
				}
