/*
 * Prices extra challenge purchases: for one purchase index, each row gives the diamond cost and
 * the number of challenges gained, read from data004343.json.
 */
using UnityEngine;
				[DataClass("Assets/Package/Editor/JsonFiles/data004343.json")]
				public class Data004343
				{
					/// <summary>
					/// 购买序号
					/// </summary>
					[DataClassField("buyChallengeNumber",false)]
					public int buyChallengeNumber;
					/// <summary>
					/// 消费钻石
					/// </summary>
					[DataClassField("costDiamond",false)]
					public int costDiamond;
					/// <summary>
					/// 购买获得挑战次数
					/// </summary>
					[DataClassField("getChallengeAmount",false)]
					public int getChallengeAmount;
				}
