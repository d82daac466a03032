/*
 * Lists the items whose openService is 0, reusing pooled cell instances. It redraws when VIPData
 * raises its update event while the panel is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRechargePanel : MonoNotifier {

	public GameObject RechargeItemPrefab; 
	public UIGrid mGrid; 
	List<UIRechargeItemCell> mInstanceList = new List<UIRechargeItemCell>();

	void OnEnable()
	{
		AddEventHandler(VIPDataEvent.VIPDataUpdate.ToString(),refresh);
	}

	void OnDisable()
	{
		RemoveEventHandler(VIPDataEvent.VIPDataUpdate.ToString(),refresh);
	}
	
	public void OpenGroup()
	{
		gameObject.SetActive(true);
		refresh();
	}

	void refresh(params object[] pArgs)
	{
		VIPData vipData = Singleton<DataManager>.Instance.getData<VIPData>();

        List<RechargeItem> rechargeItems = new List<RechargeItem>();
        //显示充值列表
        foreach (var e in vipData.items)
        {
            if (e.openService == 0)
            {
                rechargeItems.Add(e);
            }
        }

		// Cells are reused by index and created only when the pool is short, and surplus cells are
		// hidden. For example, 5 items with 7 pooled cells hides cells 5 and 6.
		for (int i = 0; i < rechargeItems.Count; i++)
		{
			if(i < mInstanceList.Count)
			{
				mInstanceList[i].gameObject.SetActive(true);
				UIRechargeItemCell cell = mInstanceList[i];
				cell.setData(rechargeItems[i]);
			}
			else
			{
				GameObject cell = NGUITools.AddChild(mGrid.gameObject,RechargeItemPrefab);
				
				UIRechargeItemCell cellbad = cell.GetComponent<UIRechargeItemCell>();
				cellbad.setData(rechargeItems[i]);
				mInstanceList.Add(cellbad);
			}
		}
		if(mInstanceList.Count > rechargeItems.Count)
		{
			for(int i = rechargeItems.Count; i < mInstanceList.Count; i++)
			{
				mInstanceList[i].gameObject.SetActive(false);
			}
		}
		   // Tells the grid to lay out the active cells again.
		   mGrid.repositionNow = true;
	}
	
	public void CloseGroup()
	{
		gameObject.SetActive(false);
	}
}
