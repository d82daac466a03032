/*
 * Level path rows keyed by scenePathID. Several helpers cut fixed character positions out of
 * scenePath to get a map name, a map index and a level name. A filter keeps rows up to a given map
 * index for wide-area battles, and it relies on that index helper.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 关卡的静态数据
/// </summary>
public class MapPathDataStore : BaseDataStore<MapPathMetadata>
{
	
	protected override string getKey(MapPathMetadata pMetadata)
	{
		return pMetadata.scenePathID.ToString();
	}
	
	public static MapPathMetadata getDataByID(int pPathID)
	{
		MapPathDataStore store = Singleton<DataManager>.Instance.getDataStore<MapPathDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(pPathID.ToString());
			if(data != null)
			{
				return data as MapPathMetadata;
			}
		}
		return null;
	}

	//获取适合玩家广域战斗的场景
	public static List<MapPathMetadata> getFilteredForBattle(int pMapIndex)
	{
		List<MapPathMetadata> allResult = new List<MapPathMetadata>();
		foreach(MapPathMetadata pData in Singleton<DataManager>.Instance.getDataStore<MapPathDataStore>().getAll())
		{
			if (pData.scenePathID == 33 || pData.scenePathID == 130)
			{
				continue;//移除第零章的所有关卡数据（33，130）
			}
			// A row passes when its swapped index from getMapIndex is at or below pMapIndex, so
			// pMapIndex 3 keeps indexes 1, 2 and 3.
			if (getMapIndex(pData) <= pMapIndex)
			{
				allResult.Add(pData);
			}
		}
		return allResult;
	}

	/// <summary>
	/// Gets the name of the map.
	/// </summary>
	/// <returns>The map name.</returns>
	/// <param name="pMeta">P meta.</param>
	public static string getMapName(MapPathMetadata pMeta)
	{
		// Returns the first five characters, so scenePath needs at least 5 or Substring throws.
		return pMeta.scenePath.Substring(0,5);
	}
	
	public static int getMapIndex(MapPathMetadata pMeta)
	{
		// The two characters at indexes 3 and 4 are read as a number, and a non-numeric pair makes
		// int.Parse throw FormatException.
		int result = int.Parse(pMeta.scenePath.Substring(3, 2));
		// Indexes 3 and 4 trade places: "03" yields 4, "04" yields 3, and "07" stays 7.
		if(result == 3)
			result = 4;
		else if(result == 4)
			result = 3;
		return result;
	}
	
	public static string getLevelName(MapPathMetadata pMeta)
	{
		// Takes 13 characters from index 6, so scenePath must be at least 19 long.
		return pMeta.scenePath.Substring(6, 13);
	}

	/// <summary>
	/// 关卡名称+_N
	/// </summary>
	/// <param name="pMeta"></param>
	/// <returns></returns>
	public static string getLevelWithSuffix(MapPathMetadata pMeta)
	{
		// Returns everything from index 5 onward, so a 20-character path gives its last 15.
		return pMeta.scenePath.Substring(5, pMeta.scenePath.Length-5);
	}

	
}
