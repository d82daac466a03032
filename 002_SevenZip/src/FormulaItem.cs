/*
 * One formula row: fills one ComposeMaterial per material, enables the compose button only when
 * every material is covered, and lets the player pick how many to craft. Press-and-hold ticks
 * every 0.1 s raise the count up to the affordable maximum or lower it to 1. The button sends the
 * formula id and that count.
 */
using UnityEngine;
using System.Collections.Generic;

public class FormulaItem : MonoBehaviour
{
    public UILabel mCountLabel;
    public List<ComposeMaterial> mItemList;
    public PressEvent AddPressEvent;
    public PressEvent RemovePressEvent;
    private int mComposeId;
    private int mSelectCount;
    private int mMaxCount;

    public UIButton mCompseBtn;
    
    public EventWithOneArg<int> MaterialClickEvent;
    
    private void OnEnable()
    {
        AddPressEvent.tickEvent = AddPressTickEventHandle;
        RemovePressEvent.tickEvent = RemovePressTickEventHandle;
        AddPressEvent.SetTimeTnterval(0.1f);
        RemovePressEvent.SetTimeTnterval(0.1f); 
    }

    public void InitFormulaItem(int pComposeId)
    {
        mComposeId = pComposeId;
        ItemComposeMetadata composData = ItemComposeDataStore.getDataByID(pComposeId);
        bool tCanAdd = true;
        mMaxCount = int.MaxValue;
        for (int i = 0; i < mItemList.Count; i++)
        {
            // Material slots beyond the formula's id or count arrays are hidden, and a hidden slot
            // does not affect tCanAdd or the maximum.
            if (i < composData.compoundIDs.Length && i < composData.compoundNumber.Length)
            {
                mItemList[i].gameObject.SetActive(true);
                tCanAdd &= mItemList[i].Init(composData.compoundIDs[i],composData.compoundNumber[i]);
                mItemList[i].OnItemEvent = OnMaterialClick;
				
                int NeedCount = composData.compoundNumber[i];
                int itemCount = BagData.GetItemCount(composData.compoundIDs[i]);
                // The maximum is the smallest owned/needed ratio; for example, needing 3 of 10
                // owned and 2 of 3 owned gives min(3, 1) = 1.
                mMaxCount = Mathf.Min(mMaxCount, itemCount / NeedCount);
            }
            else
            {
                mItemList[i].gameObject.SetActive(false);
            }
        }
        mCompseBtn.isEnabled = tCanAdd;
        // The count starts at 1 even when the maximum is 0; in that case the button is already
        // disabled.
        mSelectCount = 1;
        mCountLabel.text = mSelectCount.ToString();
    }

    public void OnComposeButton()
    {
        ComposeItemData.RequestData(mComposeId, mSelectCount);
    }
    
    public void OnMaterialClick(int pItemId)
    {
    	if (MaterialClickEvent != null)
    	{
    		MaterialClickEvent(pItemId);
    	}
    }

    private void AddPressTickEventHandle(int pSelectCount)
    {
        // The tick argument is not used; each tick changes the count by one within 1..mMaxCount.
        if (mSelectCount < mMaxCount)
        {
            mSelectCount++;
            mCountLabel.text = mSelectCount.ToString();
        }
    }

    private void RemovePressTickEventHandle(int pSelectCount)
    {
        if (mSelectCount > 1)
        {
			mSelectCount--;
			mCountLabel.text = mSelectCount.ToString();
	    }
    }
}
