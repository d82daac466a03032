using System;
using System.Collections.Generic;
using System.Reflection;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// A store of static data rows, loaded from the Database asset bundle or from JSON text.
/// </summary>
public abstract class BaseDataStore : ScriptableObject
{
    /// <summary>
    /// Builds the key index of the rows.
    /// </summary>
    public abstract void generateDic();

    /// <summary>
    /// Reads the rows from a JSON array of objects, each field by its DataClassField key.
    /// </summary>
    public abstract void loadMetadataFromStr(string pJsonStr);
}

/// <summary>
/// A store of rows of T, kept in load order and indexed by the key that getKey gives each row.
/// </summary>
public abstract class BaseDataStore<T> : BaseDataStore where T : BaseMetadata
{
    [SerializeField]
    protected List<T> dataList = new List<T>();

    protected Dictionary<string, T> dataDic = new Dictionary<string, T>();

    protected abstract string getKey(T pMetadata);

    public int count
    {
        get { return dataList.Count; }
    }

    public virtual List<T> getAll()
    {
        return dataList;
    }

    public T getMetadataWithKey(string pKey)
    {
        T tMetadata;
        if (pKey != null && dataDic.TryGetValue(pKey, out tMetadata))
        {
            return tMetadata;
        }
        return null;
    }

    public T getMetadataWithIndex(int pIndex)
    {
        if (pIndex < 0 || pIndex >= dataList.Count)
        {
            return null;
        }
        return dataList[pIndex];
    }

    public override void generateDic()
    {
        dataDic = new Dictionary<string, T>();
        foreach (T tMetadata in dataList)
        {
            dataDic[getKey(tMetadata)] = tMetadata;
        }
    }

    public override void loadMetadataFromStr(string pJsonStr)
    {
        dataList = new List<T>();
        JSONArray tRows = JSON.Parse(pJsonStr).AsArray;
        if (tRows != null)
        {
            foreach (JSONNode tRow in tRows)
            {
                T tMetadata = (T)Activator.CreateInstance(typeof(T));
                foreach (FieldInfo tField in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object[] tAttributes = tField.GetCustomAttributes(typeof(DataClassFieldAttribute), true);
                    if (tAttributes.Length > 0)
                    {
                        tField.SetValue(tMetadata, readField(tRow[((DataClassFieldAttribute)tAttributes[0]).fieldName], tField.FieldType));
                    }
                }
                dataList.Add(tMetadata);
            }
        }
        generateDic();
    }

    private static object readField(JSONNode pNode, Type pType)
    {
        if (pType == typeof(int)) return pNode.AsInt;
        if (pType == typeof(float)) return pNode.AsFloat;
        if (pType == typeof(bool)) return pNode.AsBool;
        if (pType == typeof(string)) return pNode.Value;
        if (pType.IsArray)
        {
            Type tElementType = pType.GetElementType();
            Array tArray = Array.CreateInstance(tElementType, pNode.Count);
            for (int i = 0; i < pNode.Count; i++)
            {
                tArray.SetValue(readField(pNode[i], tElementType), i);
            }
            return tArray;
        }
        return null;
    }
}
