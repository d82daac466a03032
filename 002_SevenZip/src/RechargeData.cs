using UnityEngine;

/// <summary>
/// Scene store for the paid top-up offers table.
/// </summary>
public class RechargeDataStore : CustomDataStore<RechargeMetadata>
{
    #region SINGLETON PATTERN
    
    private static RechargeDataStore _instance;
    
    public static RechargeDataStore Instance
    {
    	get
        {
    		// Lazy lookup that stays null until a store exists in the scene.
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(RechargeDataStore)) as RechargeDataStore;
			}
			return _instance;
    	}
    }
    
    /// <summary>
    /// Clears the static cache when this store is destroyed.
    /// </summary>
    void OnDestroy()
    {
        _instance = null;
    }
    
    #endregion
}

/// <summary>
/// Each row is one top-up deal with its diamond amounts, VIP experience and shop labels.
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
	[DataClassField("normalTips")]
	public string normalTips;
	[DataClassField("normalTipsID")]
	public int normalTipsID;
	[DataClassField("firstTips")]
	public string firstTips;
	[DataClassField("firstTipsID")]
	public int firstTipsID;
	/// <summary>
	/// goodsID is text, not a number, so compare it as a string.
	/// </summary>
	[DataClassField("goodsID")]
	public string goodsID;
	[DataClassField("goodsIcon")]
	public string goodsIcon;
	[DataClassField("giveIcon")]
	public string giveIcon;
	/// <summary>
	/// The key spelling "priceLable" must match the JSON as written.
	/// </summary>
	[DataClassField("priceLable")]
	public string priceLable;
	[DataClassField("giveIconTipsID")]
	public int giveIconTipsID;
	public RechargeMetadata(){}
}
