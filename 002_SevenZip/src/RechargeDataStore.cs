/// <summary>
/// 充值的静态数据
/// </summary>
public class RechargeDataStore : BaseDataStore<RechargeMetadata>
{

	/// <summary>
	/// Rows are keyed by dealID, so getRechargeMetadata expects a deal ID and turns it into the
	/// same decimal text.
	/// </summary>
	protected override string getKey(RechargeMetadata pMetadata)
	{
		return pMetadata.dealID.ToString();
	}

	/// <summary>
	/// Returns null when the store is missing or no row matches.
	/// </summary>
	public static RechargeMetadata getRechargeMetadata(int dealId)
	{
		RechargeDataStore store = Singleton<DataManager>.Instance.getDataStore<RechargeDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(dealId.ToString());
			if(data != null)
			{
				return data as RechargeMetadata;
			}
		}
		return null;
	}
}

/// <summary>
/// Recharge offer row tied to RechargeDataStore by DataBaseClass. Each field reads the JSON key
/// named in its DataClassField, so renaming a field leaves loading intact while changing a key
/// string does not.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data002727.json")]
[DataBaseClass(typeof(RechargeDataStore))]
public class RechargeMetadata : BaseMetadata
{
	[DataClassField("dealID")]
	public int dealID;
	[DataClassField("payLimit")]
	public int payLimit;
	[DataClassField("gainDiamond")]
	public int gainDiamond;
	[DataClassField("giftDiamond")]
	public int giftDiamond;
	[DataClassField("firstDiamond")]
	public int firstDiamond;
	[DataClassField("vipEXP")]
	public int vipEXP;
	[DataClassField("openServe")]
	public int openServe;
	[DataClassField("isRecommend")]
	public int isRecommend;
	/// <summary>
	/// Text fields sit beside integer ...ID fields, such as normalTips and normalTipsID, and both
	/// come from the same row.
	/// </summary>
	[DataClassField("normalTips")]
	public string normalTips;
	[DataClassField("normalTipsID")]
	public int normalTipsID;
	[DataClassField("firstTips")]
	public string firstTips;
	[DataClassField("firstTipsID")]
	public int firstTipsID;
	[DataClassField("goodsID")]
	public string goodsID;
	[DataClassField("goodsIcon")]
	public string goodsIcon;
	[DataClassField("giveIcon")]
	public string giveIcon;
	[DataClassField("priceLable")]
	public string priceLable;
	[DataClassField("giveIconTipsID")]
	public int giveIconTipsID;
	public RechargeMetadata(){}
}
