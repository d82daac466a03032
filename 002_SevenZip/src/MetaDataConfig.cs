using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Which data stores the loaders build, found from the metadata classes' attributes: each class with
/// DataClass (its JSON file) and DataBaseClass (its store). All are read from the local Database
/// bundle; none is configured to be downloaded.
/// </summary>
public class MetaDataConfig
{
    private static MetaDataConfig instance;

    public static MetaDataConfig Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MetaDataConfig();
            }
            return instance;
        }
    }

    public List<Type> LocalDataStoreTypes = new List<Type>();
    public List<Type> UrlDataStoreTypes = new List<Type>();
    private Dictionary<string, string> jsonFileDic = new Dictionary<string, string>();

    private MetaDataConfig()
    {
        foreach (Type tType in typeof(MetaDataConfig).Assembly.GetTypes())
        {
            object[] tStores = tType.GetCustomAttributes(typeof(DataBaseClassAttribute), false);
            object[] tFiles = tType.GetCustomAttributes(typeof(DataClassAttribute), false);
            if (tStores.Length == 0 || tFiles.Length == 0)
            {
                continue;
            }
            Type tStoreType = ((DataBaseClassAttribute)tStores[0]).dataStoreType;
            if (!LocalDataStoreTypes.Contains(tStoreType))
            {
                LocalDataStoreTypes.Add(tStoreType);
            }
            jsonFileDic[tStoreType.Name] = Path.GetFileName(((DataClassAttribute)tFiles[0]).jsonFile);
        }
        LocalDataStoreTypes.Sort((a, b) => string.CompareOrdinal(a.Name, b.Name));
    }

    /// <summary>
    /// The JSON file of a store's rows, e.g. "data009595.json" for ADDataStore.
    /// </summary>
    public string getJsonFileByName(string pDataStoreName)
    {
        string tFile;
        return jsonFileDic.TryGetValue(pDataStoreName, out tFile) ? tFile : pDataStoreName;
    }
}
