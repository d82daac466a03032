using UnityEngine;

/// <summary>
/// Scene store for the share text table.
/// </summary>
public class ShareContentDataStore : CustomDataStore<ShareContentMetadata>
{
    #region SINGLETON PATTERN
    
    private static ShareContentDataStore _instance;
    
    public static ShareContentDataStore Instance
    {
    	get
        {
    		// Stays null while no share store is in the scene.
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(ShareContentDataStore)) as ShareContentDataStore;
			}
			return _instance;
    	}
    }
    
    /// <summary>
    /// Drops the cached instance on destroy.
    /// </summary>
    void OnDestroy()
    {
        _instance = null;
    }
    
    #endregion
}

/// <summary>
/// Each row has a platform, a share type and text, with an ID beside the raw text.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data009090.json")]
[DataBaseClass(typeof(ShareContentDataStore))]
public class ShareContentMetadata : BaseMetadata
{
	[DataClassField("ID")]
	public int iD;
	[DataClassField("sharePlatform")]
	public int sharePlatform;
	[DataClassField("shareType")]
	public int shareType;
	[DataClassField("shareText")]
	public string shareText;
	[DataClassField("shareTextID")]
	public int shareTextID;
	public ShareContentMetadata(){}
}
