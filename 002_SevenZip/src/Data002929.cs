/*
 * Holds one row of energy-purchase pricing: for one purchase index, the diamond cost and the
 * energy gained, each field read from a same-named JSON key.
 */
using UnityEngine;
				[DataClass("Assets/Package/Editor/JsonFiles/data002929.json")]
				public class Data002929
				{
					/// <summary>
					/// 购买体力序号
					/// </summary>
					[DataClassField("energyBuy",false)]
					public int energyBuy;
					/// <summary>
					/// 消费钻石
					/// </summary>
					[DataClassField("costDiamond",false)]
					public int costDiamond;
					/// <summary>
					/// 购买获得体力
					/// </summary>
					[DataClassField("recoverEnergy",false)]
					public int recoverEnergy;
				}
