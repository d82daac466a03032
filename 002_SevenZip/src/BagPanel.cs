/*
 * Shows the bag as pages of 25 items under four tabs. Init makes 25 hidden cells once, and every
 * page reuses them. On open it hooks the tab, drag-end and bag-update events, which are unhooked
 * on close, and then calls SelectIndex. SelectIndex filters BagData by tab in GetItemList, cuts
 * the result into mPageList in RefreshPageList, clamps mCurrentPageNum and draws that page in
 * ShowPage. Dragging the scroll panel past a height limit turns the page. ShowPage also clicks the
 * first cell, so BagItemClick shows that item in itemInfo and keeps it in currentItemData for
 * update handling.
 */
using UnityEngine;
using System.Collections.Generic;

public class BagPanel : UIDialog
{
    /// <summary>
    /// This is the page size and also the number of pooled cells built in Init, so a page never
    /// needs more cells than exist.
    /// </summary>
    private const int PAGE_COUNT = 25;
    public UIPanel mScrollPanel;
    public UIScrollView mScrollView;
    public TabView tabView;
    public UIGrid itemRoot;
    public UIBagItemInfoPanel itemInfo;

    private BagItemData currentItemData;
    private GameObject mItemPref;
    private int tabIndex;
    private List<UIBagItemCell> mInstanceItemList;
    private int mCurrentPageNum;
    /// <summary>
    /// Maps each page index to that page's items. It is rebuilt from index 0 upward on every
    /// SelectIndex.
    /// </summary>
    private Dictionary<int, List<BagItemData>> mPageList;
    private List<BagItemData> mCurrentPage;

    public override void Init()
    {
        mCurrentPage = new List<BagItemData>();
        mPageList = new Dictionary<int, List<BagItemData>>();

        mInstanceItemList = new List<UIBagItemCell>();

        mItemPref = Resources.Load("UIs/Bag/BagItemCell") as GameObject;

        // init instances
        for(int i = 0; i< PAGE_COUNT; i++)
        {
            GameObject mInstance = NGUITools.AddChild(itemRoot.gameObject, mItemPref);
            mInstance.gameObject.SetActive(false);
            mInstance.name = string.Format("BagItem_" + i);
            UIBagItemCell cellClass = mInstance.GetComponent<UIBagItemCell>();
            mInstanceItemList.Add(cellClass);
        }
    }

    protected override void OnOpen(params object[] args)
    {
		Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(ResourceType.Gold);

		tabView.chooseEvent += tabView_chooseEvent;
		mScrollView.onDragFinished += OnDragFinishHandle;
		// Bag-wide updates and single-item updates both go to RefreshItemList. They are removed
		// again in OnClose.
		AddEventHandler(BagDataEvent.BagDataEventBagUpdate.ToString(), RefreshItemList);
		AddEventHandler(BagDataEvent.BagDataEventBagItemUpdate.ToString(), RefreshItemList);
		
		mScrollPanel.depth = myPanel.depth + 1;
		
		itemInfo.gameObject.SetActive(false);
		
		// Each open starts at page 0 of tabIndex, which OnOpen does not reset.
		mCurrentPageNum = 0;

		refresh();
		
		BagMark.GetInstance().BMark = true;
    }
	
	protected override void OnFocusIn ()
	{
		Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(ResourceType.Gold);
	}
	
	private void OnDragFinishHandle()
	{
		// The panel's y position after a drag decides the turn: below 140 goes back a page, above
		// 340 goes forward, and anything in between stays. At either end a tip window opens
		// instead.
		if (mScrollPanel.transform.localPosition.y < 140f)
		{
			if (mCurrentPageNum <= 0)
			{
				Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("FirstPage"));
			}
			else 
			{
				mCurrentPageNum--;
				ShowPage(mCurrentPageNum);
			}
		}
		else if (mScrollPanel.transform.localPosition.y > 340f)
		{
			// With no pages the limit is -1, so any forward drag shows the last-page tip.
			if (mCurrentPageNum >= mPageList.Count - 1)
			{
				Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("LastPage"));
			}
			else 
			{
				mCurrentPageNum++;
				ShowPage(mCurrentPageNum);
			}
		}
	}

    protected override void OnClose()
    {
		Singleton<UIWindowManager>.Instance.worldUIInstance.RecoveryResourceBar();

		tabView.chooseEvent -= tabView_chooseEvent;
		mScrollView.onDragFinished -= OnDragFinishHandle;
		RemoveEventHandler(BagDataEvent.BagDataEventBagUpdate.ToString(), RefreshItemList);
		RemoveEventHandler(BagDataEvent.BagDataEventBagItemUpdate.ToString(), RefreshItemList);

    }

    public void CloseButton()
    {
        BagMark.GetInstance().BMark = false;

        CloseWindow();
    }

    private void refresh()
    {
        SelectIndex(tabIndex);
    }

    private void tabView_chooseEvent(int index)
    {
        // A new tab always starts again at page 0, while refreshes and item updates keep the
        // current page.
        mCurrentPageNum = 0;
        tabIndex = index;
        SelectIndex(index);
    }

    public void BagItemClick(UIBagItemCell cell)
    {
        currentItemData = cell.data;
        // RefreshItemList checks currentItemData when bag data changes.
        itemInfo.SetData(cell.data as BagItemData);
        itemInfo.gameObject.SetActive(true);
    }

    private void RefreshItemList(params object[] args)
    {
        // The list is rebuilt only when no item is selected or the selected item's count has
        // reached zero. Other changes are left to the cells' and the info panel's own handlers.
        if (currentItemData == null || currentItemData.itemCount <= 0)
        {
            itemInfo.gameObject.SetActive(false);
            SelectIndex(tabIndex);
        }
    }

    private void SelectIndex(int pIndex)
    {
        List<BagItemData> tCurrentItemList = GetItemList(pIndex);
        RefreshPageList(tCurrentItemList);
        // If the list shrank, for example from 3 pages to 2 while on index 2, the page falls back
        // to index 1. With no pages it becomes 0.
        if (mCurrentPageNum >= mPageList.Count)
            mCurrentPageNum = Mathf.Max(0, mPageList.Count - 1);
        ShowPage(mCurrentPageNum);
    }

    private List<BagItemData> GetItemList(int index)
    {
        BagData data = Singleton<DataManager>.Instance.getData<BagData>();
        List<BagItemData> items = new List<BagItemData>();

        for (int i = 0; i < data.allItems.Count; i++)
        {
            BagItemData item = data.allItems[i] as BagItemData;
            ItemMetadata metadata = ItemDataStore.getItemData(item.itemId);
            // Tab 0 takes every item, tab 1 the four hero item types, tab 2 the three crusade boss
            // types and tab 3 arena tokens. Any other index returns an empty list.
            if (index == 0)
            {
                items.Add(item);
            }
            else if (index == 1)
            {
                if (metadata.type == (int)BagItemType.HeroEquip
                    || metadata.type == (int)BagItemType.HeroSoul
                    || metadata.type == (int)BagItemType.HeroExpItem
                    || metadata.type == (int)BagItemType.HeroBreakItem)
                {
                    items.Add(item);
                }
            }
            else if (index == 2)
            {
                if (metadata.type == (int)BagItemType.CrusadeBossChest
                    || metadata.type == (int)BagItemType.CrusadeBossKey
                    || metadata.type == (int)BagItemType.CrusadeBossChestRandom)
                {
                    items.Add(item);
                }
            }
            else if (index == 3)
            {
                if (metadata.type == (int)BagItemType.ArenaToken)
                {
                    items.Add(item);
                }

            }
        }

        if (index == 3)
        {
            // Only tab 3's list is sorted: first by ascending sort type, then with higher colour
            // first. Other tabs keep BagData's order.
            items.Sort(delegate(BagItemData left, BagItemData right)
            {
                int leftSort = ItemDataStore.getSortTypeByID(left.itemId);
                int rightSort = ItemDataStore.getSortTypeByID(right.itemId);
                if (leftSort < rightSort)
                    return -1;
                if (leftSort > rightSort)
                    return 1;
                if (ItemDataStore.getItemData(left.itemId).colour > ItemDataStore.getItemData(right.itemId).colour)
                    return -1;
                else if (ItemDataStore.getItemData(left.itemId).colour < ItemDataStore.getItemData(right.itemId).colour)
                    return 1;
                return 0;
            });
        }

        return items;
    }

    private void RefreshPageList(List<BagItemData> pItemList)
    {
        mPageList.Clear();
        // The page count rounds up. For example, 53 items give 53/25 = 2 full pages, and the
        // remainder of 3 adds a third page.
        int tPageCount = pItemList.Count / PAGE_COUNT;
        int tCurrPageCount = (pItemList.Count - (tPageCount * PAGE_COUNT) > 0) ? tPageCount + 1 : tPageCount;
        for (int i = 0; i < tCurrPageCount; i++)
        {
            List<BagItemData> tCurrPageList = new List<BagItemData>();
            int tCurrentItemCount = PAGE_COUNT;
            if(i == tCurrPageCount-1)
            {
                // The last page holds the remainder, or a full 25 when the count divides evenly,
                // so GetRange stays inside the list. For 53 items the last page holds 3.
                tCurrentItemCount = (pItemList.Count % PAGE_COUNT == 0) ? PAGE_COUNT : pItemList.Count % PAGE_COUNT;
            }
            tCurrPageList.AddRange(pItemList.GetRange(i * PAGE_COUNT, tCurrentItemCount));
            mPageList.Add(i, tCurrPageList);
        } 
    }

    private void ShowPage(int pPage)
    {
        // An index past the last page draws nothing here.
        if(pPage < mPageList.Count)
        {
            mCurrentPage = mPageList[pPage];
            for (int i = 0; i < mInstanceItemList.Count; i++)
            {
                if (i < mCurrentPage.Count)
                {
                    mInstanceItemList[i].gameObject.SetActive(true);
                    mInstanceItemList[i].SetData(mCurrentPage[i] as BagItemData);
                    mInstanceItemList[i].click = BagItemClick;
                }
                else
                {
                    mInstanceItemList[i].gameObject.SetActive(false);
                }
            }
            // The scroll view is reset only after the grid has laid out the cells, through
            // OnGridReposition.
            itemRoot.onReposition = OnGridReposition;
            itemRoot.Reposition();
        }
        // An empty tab hides every cell and the info panel. Otherwise the first cell's click
        // handler runs, so the info panel shows the page's first item.
        if(mPageList.Count == 0)
        {
            for (int i = 0; i < mInstanceItemList.Count; i++)
            {
                mInstanceItemList[i].gameObject.SetActive(false);
            }
            itemInfo.gameObject.SetActive(false);
        }
        else if (mInstanceItemList.Count > 0)
        {
            mInstanceItemList[0].OnClickEvent();
        }
    }

    private void OnGridReposition()
    {
        mScrollView.ResetPosition();
    }
}
