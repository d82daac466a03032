using UnityEngine;
				/// <summary>
				/// One card-draw altar. Each pool array pairs with its probability array by index,
				/// for example normalDropOut[i] with normalProbability[i]. The two arrays in a pair
				/// must have the same length, and this class does not check that. Weights are ints,
				/// so they count as relative weights, not fractions. freeInterval is in
				/// milliseconds, so 86400000 is one day. The existing note says luckyReset counts
				/// whole hours. The JSON key "DropOutNumber" starts with a capital letter, and the
				/// field dropOutNumber must keep reading that exact key. dropOutProbability is read
				/// as its own array, separate from the pool pairs. F and S refer to the first and
				/// second pools, each with its own weights. Text fields sit next to ID fields, so a
				/// field that changes in one place usually has a partner to update as well.
				/// luckyLimitPoint caps the points for the guaranteed drop.
				/// </summary>
				[DataClass("Assets/Package/Editor/JsonFiles/data003232.json")]
				public class Data003232
				{
					/// <summary>
					/// 祭坛ID
					/// </summary>
					[DataClassField("altarID",false)]
					public int altarID;
					/// <summary>
					/// 祭坛名字
					/// </summary>
					[DataClassField("altarName",false)]
					public string altarName;
					/// <summary>
					/// 祭坛抽卡包名
					/// </summary>
					[DataClassField("altarNamePicture",false)]
					public string altarNamePicture;
					/// <summary>
					/// 祭坛说明
					/// </summary>
					[DataClassField("altarExplain",false)]
					public string altarExplain;
					/// <summary>
					/// 祭坛说明ID
					/// </summary>
					[DataClassField("altarExplainID",false)]
					public int altarExplainID;
					/// <summary>
					/// 货币种类
					/// </summary>
					[DataClassField("moneyType",false)]
					public int moneyType;
					/// <summary>
					/// 消耗货币数额
					/// </summary>
					[DataClassField("moneyNumber",false)]
					public int moneyNumber;
					/// <summary>
					/// 抽奖次数
					/// </summary>
					[DataClassField("lotteryNumber",false)]
					public int lotteryNumber;
					/// <summary>
					/// 概率计算掉落概率
					/// </summary>
					[DataClassField("dropOutProbability",false)]
					public int[] dropOutProbability;
					/// <summary>
					/// 普通掉落池
					/// </summary>
					[DataClassField("normalDropOut",false)]
					public int[] normalDropOut;
					/// <summary>
					/// 普通掉率
					/// </summary>
					[DataClassField("normalProbability",false)]
					public int[] normalProbability;
					/// <summary>
					/// 高级掉落池
					/// </summary>
					[DataClassField("advancedDropOut",false)]
					public int[] advancedDropOut;
					/// <summary>
					/// 高级掉率
					/// </summary>
					[DataClassField("advancedProbability",false)]
					public int[] advancedProbability;
					/// <summary>
					/// 稀有掉落池
					/// </summary>
					[DataClassField("uncommonDropOut",false)]
					public int[] uncommonDropOut;
					/// <summary>
					/// 稀有掉率
					/// </summary>
					[DataClassField("uncommonProbability",false)]
					public int[] uncommonProbability;
					/// <summary>
					/// 史诗掉落池
					/// </summary>
					[DataClassField("epicDropOut",false)]
					public int[] epicDropOut;
					/// <summary>
					/// 史诗掉率
					/// </summary>
					[DataClassField("epicProbability",false)]
					public int[] epicProbability;
					/// <summary>
					/// 额外掉落池
					/// </summary>
					[DataClassField("extraDropOut",false)]
					public int[] extraDropOut;
					/// <summary>
					/// 额外掉落概率
					/// </summary>
					[DataClassField("extraProbability",false)]
					public int[] extraProbability;
					/// <summary>
					/// 抽取卡次数
					/// </summary>
					[DataClassField("DropOutNumber",false)]
					public int dropOutNumber;
					/// <summary>
					/// 免费抽奖次数(每日)
					/// </summary>
					[DataClassField("freeNumber",false)]
					public int freeNumber;
					/// <summary>
					/// 免费抽奖间隔(毫秒单位)
					/// </summary>
					[DataClassField("freeInterval",false)]
					public int freeInterval;
					/// <summary>
					/// F抽掉落池
					/// </summary>
					[DataClassField("firstDropOut",false)]
					public int[] firstDropOut;
					/// <summary>
					/// F抽掉率
					/// </summary>
					[DataClassField("firstProbability",false)]
					public int[] firstProbability;
					/// <summary>
					/// S抽掉落池
					/// </summary>
					[DataClassField("secondDropOut",false)]
					public int[] secondDropOut;
					/// <summary>
					/// S抽掉率
					/// </summary>
					[DataClassField("secondProbability",false)]
					public int[] secondProbability;
					/// <summary>
					/// 祭坛描述
					/// </summary>
					[DataClassField("altarDescription",false)]
					public string altarDescription;
					/// <summary>
					/// 祭坛描述的ID
					/// </summary>
					[DataClassField("altarDescriptionID",false)]
					public int altarDescriptionID;
					/// <summary>
					/// 幸运大抽卡掉落池
					/// </summary>
					[DataClassField("luckyDropOut",false)]
					public int[] luckyDropOut;
					/// <summary>
					/// 幸运大抽卡掉落概率
					/// </summary>
					[DataClassField("luckyProbability",false)]
					public int[] luckyProbability;
					/// <summary>
					/// 幸运抽免费机制重置间隔（整点）
					/// </summary>
					[DataClassField("luckyReset",false)]
					public int luckyReset;
					/// <summary>
					/// 确保必掉x卡牌机制积分上限
					/// </summary>
					[DataClassField("luckyLimitPoint",false)]
					public int luckyLimitPoint;
				}
