using UnityEngine;
				/// <summary>
				/// One top-up tier, keyed by dealID. A purchase grants gainDiamond and giftDiamond;
				/// firstDiamond is listed separately for the first top-up. isRecommend is 1 for a
				/// recommended tier. Each tip has both a text field and an ID field, and the note
				/// says a missing firstTipsID falls back to normalTips. goodsID is a store product
				/// string and must match the product configured in the store. The JSON key
				/// "priceLable" is spelled as it stands, and the field must keep reading it.
				/// </summary>
				[DataClass("Assets/Package/Editor/JsonFiles/data002727.json")]
				public class Data002727
				{
					/// <summary>
					/// 交易ID
					/// </summary>
					[DataClassField("dealID",false)]
					public int dealID;
					/// <summary>
					/// 每日购买次数
					/// </summary>
					[DataClassField("payLimit",false)]
					public int payLimit;
					/// <summary>
					/// 购买后获得的钻石数量
					/// </summary>
					[DataClassField("gainDiamond",false)]
					public int gainDiamond;
					/// <summary>
					/// 赠送的钻石数量
					/// </summary>
					[DataClassField("giftDiamond",false)]
					public int giftDiamond;
					/// <summary>
					/// 首冲赠送钻石数量
					/// </summary>
					[DataClassField("firstDiamond",false)]
					public int firstDiamond;
					/// <summary>
					/// 购买后获得的VIP经验数量
					/// </summary>
					[DataClassField("vipEXP",false)]
					public int vipEXP;
					/// <summary>
					/// 开放服
					/// </summary>
					[DataClassField("openServe",false)]
					public int openServe;
					/// <summary>
					/// 如果是推荐则为1
					/// </summary>
					[DataClassField("isRecommend",false)]
					public int isRecommend;
					/// <summary>
					/// 首冲提示
					/// </summary>
					[DataClassField("normalTips",false)]
					public string normalTips;
					/// <summary>
					/// 首冲提示ID，用于检索数据库，从而填写提示内容
					/// </summary>
					[DataClassField("normalTipsID",false)]
					public int normalTipsID;
					/// <summary>
					/// 未购买过时提示
					/// </summary>
					[DataClassField("firstTips",false)]
					public string firstTips;
					/// <summary>
					/// 未购买过时提示ID，找不到会显示normalTips
					/// </summary>
					[DataClassField("firstTipsID",false)]
					public int firstTipsID;
					/// <summary>
					/// GOOGLE商品ID，需要后端提供开关使另外市场支付用另外的商品ID
					/// </summary>
					[DataClassField("goodsID",false)]
					public string goodsID;
					/// <summary>
					/// 充值购买的主图标
					/// </summary>
					[DataClassField("goodsIcon",false)]
					public string goodsIcon;
					/// <summary>
					/// 充值购买的赠送钻石图标
					/// </summary>
					[DataClassField("giveIcon",false)]
					public string giveIcon;
					/// <summary>
					/// 本档价格标签
					/// </summary>
					[DataClassField("priceLable",false)]
					public string priceLable;
					/// <summary>
					/// 钻石不足是赠送钻石图标对应的说明ID
					/// </summary>
					[DataClassField("giveIconTipsID",false)]
					public int giveIconTipsID;
				}
