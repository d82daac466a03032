/*
 * Shows composable formulas in fixed pages of six, reusing the mItemList rows, and turns pages
 * when a vertical drag on the scroll view ends beyond a threshold. Init sorts the list, slices it
 * into mPageList and shows mCurrentPage; OnDisable resets that page to 0, so the page is kept only
 * while the controller stays active. Material clicks are forwarded through MaterialClickEvent.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebrisComposeCtr : MonoBehaviour {
	
	public List<FormulaItem> mItemList;
	public UIScrollView mScrollView;
	public UIGrid mGrid;
	public UILabel mPageLabel;
	
	private int PAGE_COUNT = 6;
	private Dictionary<int,List<ItemComposeMetadata>> mPageList;
	private List<ItemComposeMetadata> mCurrentPageList;
	private int mTotalPage;
	private int mCurrentPage;
	
	public EventWithOneArg<int> MaterialClickEvent;
	
	
	// Use this for initialization
	void Awake () {
		mPageList = new Dictionary<int, List<ItemComposeMetadata>>();
		mCurrentPageList = new List<ItemComposeMetadata>();
	}
	
	public void OnEnable()
	{
		mScrollView.onDragFinished += OnDragFinishHandle;
	}
	
	public void OnDisable()
	{
		mScrollView.onDragFinished -= OnDragFinishHandle;
		// The drag handler is detached and the page reset, so the next activation starts from the
		// first page.
		mCurrentPage = 0;
	}
	
	
	/// <summary>
	/// The caller's list is sorted in place: formulas that can be crafted at least once come first,
	/// then lower colour of the first material, then lower first-material id.
	/// </summary>
	public void Init (List<ItemComposeMetadata> pMetaList) {
		//sort first
		pMetaList.Sort((ItemComposeMetadata left , ItemComposeMetadata right) => 
		{
			int leftColour = ItemDataStore.getItemData(left.compoundIDs[0]).colour;
			int rightColour = ItemDataStore.getItemData(right.compoundIDs[0]).colour;
			int leftNum = getCanComposeNumber(left);
			int rightNum = getCanComposeNumber(right);
			int leftID = left.compoundIDs[0];
			int rightID = right.compoundIDs[0];
			
			if (leftNum > 0 && rightNum <= 0)
			{
				return -1;
			}
			else if (leftNum <= 0 && rightNum > 0)
			{
				return 1;
			}
			else if (leftColour < rightColour)
			{
				return -1;
			}else if (leftColour > rightColour)
			{
				return 1;
			}
			else if (leftID < rightID)
			{
				return -1;
			}
			else if (leftID > rightID)
			{
				return 1;
			}
			return 0;
			
			
		});
		
		int temp = pMetaList.Count / PAGE_COUNT;
		// Rounds the page count up; for example, 13 formulas give 13/6 = 2 full pages plus a
		// remainder of 1, so 3 pages.
		mTotalPage = (pMetaList.Count - temp*PAGE_COUNT) > 0 ? temp + 1 : temp;
		mPageList.Clear();

		for (int i = 0; i < mTotalPage; i++)
		{
			List<ItemComposeMetadata> tList = new List<ItemComposeMetadata>();
			int count = PAGE_COUNT;
			// The last page takes the remainder, or a full six when the count divides evenly; for
			// 13 formulas the last page holds 1.
			if (i == (mTotalPage-1))
			{
				//last page
				count = (pMetaList.Count % PAGE_COUNT == 0) ? PAGE_COUNT : (pMetaList.Count % PAGE_COUNT);
			}
			tList.AddRange(pMetaList.GetRange(i*PAGE_COUNT,count));
            mPageList.Add(i, tList);
		}
		
		// Reuses the current page index; ShowPage skips the rows when that index has no page, but
		// still sets the label.
		ShowPage(mCurrentPage);
	}
	
	private void ShowPage(int pPage)
	{
		// Rows beyond the page's length are hidden; with 1 formula on the page, rows 1 to 5 are
		// disabled.
		if (pPage < mPageList.Count)
		{
			mCurrentPageList = mPageList[pPage];
			for(int i = 0;i < mItemList.Count;i++)
			{
				if (i < mCurrentPageList.Count)
				{
					mItemList[i].InitFormulaItem(mCurrentPageList[i].ropsSynthesisID);
					mItemList[i].MaterialClickEvent = OnMaterialClick;
					mItemList[i].gameObject.SetActive(true);
				}else
				{
					mItemList[i].gameObject.SetActive(false);
				}
			}
			
			mGrid.repositionNow = true;
		}
		
		mPageLabel.text = (pPage+1).ToString()+"/"+mTotalPage.ToString();
	}
	
	public void OnMaterialClick(int pItemId)
	{
		if (MaterialClickEvent != null)
		{
			MaterialClickEvent(pItemId);
		}
	}
	
    private void OnDragFinishHandle()
    {
        // Pulling the content down past -50 goes back a page and pushing it up past 50 goes
        // forward; at either end a tip is shown instead.
        if (mScrollView.transform.localPosition.y < -50f)
        {
            if (mCurrentPage <= 0)
            {
                UIWindowManager.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { Localization.Get("FirstPage") });
            }
            else
            {
                mCurrentPage--;
                ShowPage(mCurrentPage);
            }
        }
        else if (mScrollView.transform.localPosition.y > 50f)
        {
            if (mCurrentPage >= (mPageList.Count - 1))
            {
                UIWindowManager.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { Localization.Get("LastPage") });
            }
            else
            {
                mCurrentPage++;
                ShowPage(mCurrentPage);
            }
        }
    }
	
	private int getCanComposeNumber(ItemComposeMetadata pComposeMeta)
    {
        // Starts at int.MaxValue and takes the minimum of owned/needed over all materials. For
        // example, owning 13 of a 5-needed material and 4 of a 2-needed one gives min(2, 2) = 2. A
        // formula with no materials returns int.MaxValue.
        int num = int.MaxValue;
        for (int m = 0; m < pComposeMeta.compoundIDs.Length; m++)
        {
            int own_num = BagData.GetItemCount(pComposeMeta.compoundIDs[m]) / pComposeMeta.compoundNumber[m];
            num = Mathf.Min(num, own_num);
        }
		return num;
	}
}
