using UnityEngine;
				/// <summary>
				/// One row per gold exchange, where goldPointNumber is the purchase index.
				/// costDiamond and gold apply to that purchase. multipleMax and multipleOdds are
				/// stored as ints, so a chance value is a whole number, not a fraction.
				/// </summary>
				[DataClass("Assets/Package/Editor/JsonFiles/data002828.json")]
				public class Data002828
				{
					/// <summary>
					/// 点金序号
					/// </summary>
					[DataClassField("goldPointNumber",false)]
					public int goldPointNumber;
					/// <summary>
					/// 每次消费钻石数
					/// </summary>
					[DataClassField("costDiamond",false)]
					public int costDiamond;
					/// <summary>
					/// 每次获取金币数
					/// </summary>
					[DataClassField("gold",false)]
					public int gold;
					/// <summary>
					/// 最高倍率
					/// </summary>
					[DataClassField("multipleMax",false)]
					public int multipleMax;
					/// <summary>
					/// 得到金币的几率
					/// </summary>
					[DataClassField("multipleOdds",false)]
					public int multipleOdds;
				}
