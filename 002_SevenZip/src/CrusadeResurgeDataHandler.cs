/*
 * Applies a hero revival in the crusade: it stores the reply, removes the consumed items from the
 * bag, revives the hero by id and raises CrusadeResurge.
 */
using SimpleJSON;
using UnityEngine;

public class CrusadeResurgeDataHandler:BaseDataHandler
{
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		CrusadeResurgeData pResurgeData = CrusadeResurgeData.parseCrusadeResurgeData(pJsonNode);
		DataManager.Instance.setData<CrusadeResurgeData>(pResurgeData);

		foreach (ResourceData rsData in pResurgeData.consumedItems)
		{
			// Each consumed ResourceData becomes a BagItemData with Value1 as item id and Value2
			// as count, e.g. Value1 7 and Value2 2 remove two of item 7.
			BagItemData bgData = new BagItemData ();
			bgData.itemId = rsData.Value1;
			bgData.itemCount = rsData.Value2;
			Debug.Log("bagdata remove ::"+bgData.itemCount+ " of id :: "+bgData.itemId);
			BagData.RemoveItem (bgData);
                                    
		}
		CrusadeCheckData.resurgeHero (pResurgeData.resurgeHeroID);

		RaiseEvent(CrusadeEvent.CrusadeResurge.ToString());
	}
}
