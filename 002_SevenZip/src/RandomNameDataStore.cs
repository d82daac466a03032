/*
 * Random name parts keyed by nameID. A full name is a localized first part, drawn from rows with
 * nameOrder 0, followed by a localized second part, drawn from rows with nameOrder 1. Each part is
 * picked uniformly.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 随机名称的静态数据
/// </summary>
public class RandomNameDataStore : BaseDataStore<RandomNameMetadata>
{

	protected override string getKey(RandomNameMetadata pMetadata)
	{
		return pMetadata.nameID.ToString();
	}

	public RandomNameMetadata getFirstRandomName()
	{
		List<RandomNameMetadata> result= new List<RandomNameMetadata>();
		// The first half draws from rows with nameOrder 0, and an empty set throws on the index.
		result.AddRange(dataList.FindAll( obj=> obj.nameOrder == 0));
		
		// The int overload of Random.Range excludes its maximum, so the index falls in 0 to
		// Count-1.
		int randomIndex = UnityEngine.Random.Range(0,result.Count);
		
		return result[randomIndex];
	}

	public RandomNameMetadata getSecondRandomName()
	{
		List<RandomNameMetadata> result= new List<RandomNameMetadata>();
		// The second half draws from rows with nameOrder 1 under the same empty-set rule.
		result.AddRange(dataList.FindAll( obj=> obj.nameOrder == 1));

		int randomIndex = UnityEngine.Random.Range(0,result.Count);

		return result[randomIndex];
	}

	public static string getRandomName()
	{
		RandomNameDataStore store = Singleton<DataManager>.Instance.getDataStore<RandomNameDataStore>();
		if(store != null)
		{
			string name = string.Empty;
			// Each part's nameDescribeID becomes a localization key. A missing store yields an
			// empty string instead of an error.
			name += Localization.Get(store.getFirstRandomName().nameDescribeID.ToString()) 
				+ Localization.Get(store.getSecondRandomName().nameDescribeID.ToString());
			return name;

			
		}
		return string.Empty;
	}
}
