/*
 * Uses a bag item on a hero. The request sends item ID, hero ID and count with code 3006 and opens
 * the waiting tip window. The parser reads the hero's experience and the list of items spent.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class UseHeroItemData : BaseData
{
	public List<ItemData> costItemList;
	public int heroExp;
	public UseHeroItemData ()
	{
		
	}
	
	public static void RequestUseBagItemForHero(int itemId, int heroId,int tItemCount)
	{
		JSONClass tJson = new JSONClass ();
		tJson ["itemId"] = itemId;
		tJson ["heroId"] = heroId;
		tJson["itemCount"] = tItemCount;
		Singleton<NetworkManager>.Instance.sendData (3006, tJson);

        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
    }
	
	public static UseHeroItemData parseUseHeroItem(JSONNode tJsonNode)
	{
		UseHeroItemData tData = new UseHeroItemData();		
		tData.costItemList= new List<ItemData>();
		tData.heroExp = (int)tJsonNode["heroExp"];
		JSONArray itemArray = tJsonNode["costItemList"].AsArray;
		foreach(JSONNode item in itemArray)
		{
			tData.costItemList.Add(ItemData.ParseJson(item));
		}
		return tData;
	}
}
