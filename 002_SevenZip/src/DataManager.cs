/*
 * Holds session and login state, the chat lists, and two registries keyed by Type: one of BaseData
 * objects and one of BaseDataStore objects. Both are read and written through generic or type-name
 * methods. Awake creates the registries and records device details as a JSON string, so registry
 * calls made before Awake hit null dictionaries.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SimpleJSON;

public class DataManager : Singleton<DataManager>
{
    public bool hasLoadedNetData = false;
    public long userId = 0;
    public string gameSession = string.Empty;
    public string sysInformation = string.Empty;
    //登陆用数据
    public string username = string.Empty;
    public string password = string.Empty;
    public string registerID = string.Empty;
    public GameServer serverInfo;
    public AccountPlayerData accountPlayerData;
    public Dictionary<string, Texture> adPicDic = new Dictionary<string, Texture>();
    public List<ChatInfo> worldChatList = new List<ChatInfo>();
    public List<ChatInfo> sociatyChatList = new List<ChatInfo>();
    public List<ChatInfo> stateChatList = new List<ChatInfo>();
    public List<ChatInfo> privateChatList = new List<ChatInfo>();

    /// <summary>
    /// 阵容界面的后备数据,纯手动用
    /// </summary>
    public HeroCardData backUpHeroCardData;
    public RelicDefendData mRelicDefendData; 

    /// <summary>
    /// One entry per exact Type; an entry stored under a derived type is not found by a lookup with
    /// its base type.
    /// </summary>
    Dictionary<Type, BaseData> dataDic;
    Dictionary<Type, BaseDataStore> dataStoreDic;
    void Awake()
    {   
        mRelicDefendData = new RelicDefendData();

        dataDic = new Dictionary<Type, BaseData>();
        dataStoreDic = new Dictionary<Type, BaseDataStore>();

        // Numeric SystemInfo values are stored via ToString, so every field in the resulting JSON
        // text is a string.
        JSONClass sysInfo = new JSONClass();
        sysInfo["deviceModel"] = SystemInfo.deviceModel;
        sysInfo["deviceType"] = SystemInfo.deviceType.ToString();
        sysInfo["graphicsDeviceName"] = SystemInfo.graphicsDeviceName;
        sysInfo["graphicsMemorySize"] = SystemInfo.graphicsMemorySize.ToString();
        sysInfo["graphicsPixelFillrate"] = SystemInfo.graphicsPixelFillrate.ToString();
        sysInfo["graphicsShaderLevel"] = SystemInfo.graphicsShaderLevel.ToString();
        sysInfo["systemMemorySize"] = SystemInfo.systemMemorySize.ToString();
        sysInfo["operatingSystem"] = SystemInfo.operatingSystem;
        sysInfo["processorType"] = SystemInfo.processorType;
        sysInfo["processorCount"] = SystemInfo.processorCount.ToString();
        sysInformation = sysInfo.ToString();
    }

    public void setData(string pKey, BaseData tBaseData)
    {
        // Type.GetType resolves the name at runtime and returns null for a name it cannot find; a
        // null dictionary key then throws ArgumentNullException.
        dataDic[Type.GetType(pKey)] = tBaseData;
    }

    public void setData<T>(T tBaseData) where T : BaseData
    {
        dataDic[typeof(T)] = tBaseData;
    }

    public T getData<T>() where T : BaseData
    {
        if (!dataDic.ContainsKey(typeof(T)))
        {
            return null;
        }
        // The as-cast returns null if the stored object is not a T.
        return (dataDic[typeof(T)] as T);
    }

    /// <summary>
    /// 判断是否存在PointStore
    /// </summary>
    public bool hasData(string pTypeStr)
    {
        return dataDic.ContainsKey(Type.GetType(pTypeStr));
    }

    public void clearData()
    {
        // Clears the data registry and the four chat lists, but not the data-store registry, the
        // ad pictures or the login fields; clearDataStore is separate.
        dataDic.Clear();
        worldChatList.Clear();
        sociatyChatList.Clear();
        stateChatList.Clear();
        privateChatList.Clear();
    }

    public void setDataStore(string pKey, BaseDataStore tBaseDataStore)
    {
        dataStoreDic[Type.GetType(pKey)] = tBaseDataStore;
    }

    /// <summary>
    /// The store is filed under T whatever its runtime type, so getDataStore&lt;T&gt; returns null
    /// for it if it is not actually a T.
    /// </summary>
    public void setDataStore<T>(BaseDataStore tBaseDataStore) where T : BaseDataStore
    {
        dataStoreDic[typeof(T)] = tBaseDataStore;
    }

    public T getDataStore<T>() where T : BaseDataStore
    {
        if (!dataStoreDic.ContainsKey(typeof(T)))
        {
            return null;
        }
        return (dataStoreDic[typeof(T)] as T);
    }

    /// <summary>
    /// 判断是否存在PointStore
    /// </summary>
    public bool hasDataStore(string pTypeStr)
    {
        return dataStoreDic.ContainsKey(Type.GetType(pTypeStr));
    }

    public void clearDataStore()
    {
        dataStoreDic.Clear();
    }

    public void SaveAccount()
    {
        PlayerPrefs.SetString("UserName", username);
        PlayerPrefs.SetString("PassWord", password);
    }

    public void GetAccount(out string userName, out string password)
    {
        // PlayerPrefs.GetString returns an empty string for a key that was never saved.
        userName = PlayerPrefs.GetString("UserName");
        password = PlayerPrefs.GetString("PassWord");
    }

    /// <summary>
    /// 获取本地数据键前缀
    /// </summary>
    /// <returns></returns>
    public string getIdentityKey()
    {
        // Without account data the prefix is "Local_". Otherwise it is identity, player ID and a
        // trailing underscore, so identity "s1" and ID 42 give "s1_42_"; serverInfo must be set
        // whenever accountPlayerData is.
        string key = accountPlayerData == null ? "Local_" : serverInfo.identity + "_" + accountPlayerData.playerID.ToString() + "_";
        return key;
    }

    /// <summary>
    /// 唤醒时数据请求
    /// </summary>
    public void requestWhenWakeUp()
    {
        // All five requests below are skipped unless GameStateManager reports that base data needs
        // refreshing.
        if (!Singleton<GameStateManager>.Instance.needRefreshBaseData())
        {
            return;
        }
        //玩家基本数据
        PlayerDetailData.refreshPlayerDetailData();

        //VIP数据
        VIPData.RequestData();

        //每日签到
        OpenSignData.RequestOpenSignData();

        //祭坛开启数据
        OpenAltarData.RequestOpenAltarData();

        //关卡数据
        StageData.RequestStageData();
    }
}
