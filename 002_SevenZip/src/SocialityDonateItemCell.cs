/*
 * List cell showing an item icon and count. It can be filled from a bag item or from a resource
 * entry (Value1 as item id, Value2 as count). It refreshes itself on bag update events for its own
 * item and passes clicks to the click delegate.
 */
using UnityEngine;

public class SocialityDonateItemCell : ListCell
{
	public UILabel CountLabel;
	public ItemIconNormal ItemIconNormal;

	public BagItemData data;

	public OnClick click;

	public delegate void OnClick(SocialityDonateItemCell cell);

	public void OnClickEvent()
	{
		if(click != null)
		{
			click(this);
		}
	}


	void OnEnable()
	{
		AddEventHandler(BagDataEvent.BagDataEventBagItemUpdate.ToString(), UpdateItem);
	}
	
	void OnDisable()
    {
		RemoveEventHandler(BagDataEvent.BagDataEventBagItemUpdate.ToString(), UpdateItem);
	}

	public void UpdateItem(params object[] objs)
	{
		// A redraw needs a first argument equal to this cell's data and a count above 0; at 0 the
		// old count stays on screen.
		if(objs.Length > 0 && objs[0] == data && data.itemCount > 0)
		{
			SetData(data);
		}
	}

	public void SetData(BagItemData item)
	{
		data = item;

		ItemIconNormal.InitItemIcon(item.itemId);
		
		CountLabel.text = string.Format("{0}",item.itemCount);

		ItemMetadata mData = ItemDataStore.getItemData(item.itemId);
	}

	public void SetResourceData(ResourceData resData)
	{
		// A new BagItemData is built, so data is not an object taken from the bag.
		data = new BagItemData();
		data.itemId = resData.Value1;
		data.itemCount = resData.Value2;

		ItemIconNormal.InitItemIcon(resData.Value1);
	
		CountLabel.text = string.Format("{0}",resData.Value2);
	}
}
