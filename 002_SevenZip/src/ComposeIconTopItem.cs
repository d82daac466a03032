/*
 * Icon cell that stores an item ID and a depth on init and passes both to mClickEvent when
 * clicked.
 */
using UnityEngine;

public class ComposeIconTopItem :MonoBehaviour{
	public ItemIconNormal mItemIcon;
	public EventWithTwoArgs<int,int> mClickEvent;
	
	private int mDepth;
	private int mSendId;
	
	public void InitIconByItemId(int itemId,int depth)
	{
		mDepth = depth;
		mSendId =itemId;
		mItemIcon.InitItemIcon (itemId, false);
	}
	
	
	public void OnClickItem()
	{
		if(mClickEvent!=null)
		{
			mClickEvent(mSendId,mDepth);
		}
	}
}
