using UnityEngine;

/// <summary>
/// Scene store for shop definitions.
/// </summary>
public class ShopDataStore : CustomDataStore<ShopMetadata>
{
    #region SINGLETON PATTERN
    
    private static ShopDataStore _instance;
    
    public static ShopDataStore Instance
    {
    	get
        {
    		// The lookup stays null until a shop store is present in the scene.
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(ShopDataStore)) as ShopDataStore;
			}
			return _instance;
    	}
    }
    
    /// <summary>
    /// Resets the static cache on destroy.
    /// </summary>
    void OnDestroy()
    {
        _instance = null;
    }
    
    #endregion
}

/// <summary>
/// Each row defines one shop with its item list, refresh rules and opening conditions.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data001010.json")]
[DataBaseClass(typeof(ShopDataStore))]
public class ShopMetadata : BaseMetadata
{
	[DataClassField("shopID")]
	public int shopID;
	[DataClassField("shopName")]
	public string shopName;
	[DataClassField("shopNameIcon")]
	public string shopNameIcon;
	[DataClassField("shopDescription")]
	public string shopDescription;
	[DataClassField("shopDescriptionID")]
	public int shopDescriptionID;
	/// <summary>
	/// shopList, dialogueID and refreshTime are arrays. This class does not check their lengths
	/// against shopNumber or against each other.
	/// </summary>
	[DataClassField("shopList")]
	public int[] shopList;
	[DataClassField("shopNumber")]
	public int shopNumber;
	[DataClassField("dialogueID")]
	public int[] dialogueID;
	[DataClassField("refreshTime")]
	public int[] refreshTime;
	[DataClassField("moneyType")]
	public int moneyType;
	[DataClassField("refreshMoneyNumber")]
	public int refreshMoneyNumber;
	[DataClassField("openVipLevel")]
	public int openVipLevel;
	/// <summary>
	/// The key spelling "openPalyerLevel" must stay as written to match the JSON.
	/// </summary>
	[DataClassField("openPalyerLevel")]
	public int openPalyerLevel;
	[DataClassField("openGuildStage")]
	public int openGuildStage;
	[DataClassField("openProbability")]
	public int openProbability;
	[DataClassField("vipLevel")]
	public int vipLevel;
	[DataClassField("shopNameID")]
	public int shopNameID;
	public ShopMetadata(){}
}
