/*
 * Compose window with three tabs of composable items. Each tab filters the compose data by type
 * into a sorted, de-duplicated list of item ids, shows it with pooled ComposeItem rows and opens
 * the first item in ComposeItemPanel. The ComposeItemPanelMark singleton holds the tab, the
 * breadcrumb map and bMark. Opening or refocusing the window with bMark set restores that tab and
 * path instead of the default one. bMark becomes true after every open and false only through the
 * close button.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemComposePanel : UIWindow {
	public UIPanel mScrollPanel;
	public UIScrollView mScrollView;
    public TabViewButton mTabView;
    public UIGrid mGrid;
    public UIPanel GainPanel;
    private ItemComposeDataStore mDataStore;
    private GameObject mItemComposePref;

    public ComposeItemPanel mComposeItemPanel;
    private List<ComposeItem> mInstanceItemList;
    private Dictionary<int,List<ItemComposeMetadata>> mPageList;
    private List<ItemComposeMetadata> mCurrentPage;
    
    /// <summary>
    /// The tab chosen last in this instance; the default-tab branch of OnOpen selects it when no
    /// restore is marked.
    /// </summary>
    private int tabIndex;
    
	public override void Init () {
        mInstanceItemList = new List<ComposeItem>();
        mPageList = new Dictionary<int, List<ItemComposeMetadata>>();
        mCurrentPage = new List<ItemComposeMetadata>();
        mItemComposePref = (GameObject)Resources.Load("UIs/ItemCompose/ComposeItem");
    }
    protected override void OnOpen(params object[] args)
    {

		UIWindowManager.Instance.worldUIInstance.ShowSingleResource(ResourceType.None);
		
	    // The scroll area and gain panel are drawn one depth above the window's own panel.
	    mScrollPanel.depth = myPanel.depth+1;
        GainPanel.depth = myPanel.depth + 1;
        // Subscribed on every open and removed in OnClose, so the handler is attached once per
        // open.
        mTabView.chooseEvent += tabView_chooseEvent;
        mComposeItemPanel.gameObject.SetActive(false);
        // When restoring, the list is rebuilt for the saved tab and the detail panel is reopened
        // at the saved breadcrumb, instead of selecting the tab's first item.
        if (ComposeItemPanelMark.GetInstance().bMark)
        {
        	mTabView.setInitTab(ComposeItemPanelMark.GetInstance().TabIndex);
            List<int> mAllItemList = GetItemList(ComposeItemPanelMark.GetInstance().TabIndex);
            ShowPage(mAllItemList);
            mComposeItemPanel.ShowPanelWithMap(ComposeItemPanelMark.GetInstance().DepthMap);
        }
        else
        {
        	mTabView.setChoosedTab(tabIndex,true);
        }
        // Set after either branch, so a later focus-in restores state unless OnCloseButton cleared
        // it first.
        ComposeItemPanelMark.GetInstance().bMark = true;
    }
    
    protected override void OnFocusIn()
    {
        UIWindowManager.Instance.worldUIInstance.ShowSingleResource(ResourceType.None);
    	if (ComposeItemPanelMark.GetInstance().bMark)
        {
        	mTabView.setInitTab(ComposeItemPanelMark.GetInstance().TabIndex);
            List<int> mAllItemList = GetItemList(ComposeItemPanelMark.GetInstance().TabIndex);
            ShowPage(mAllItemList);
            mComposeItemPanel.ShowPanelWithMap(ComposeItemPanelMark.GetInstance().DepthMap);
        } 
    }

    /// <summary>
    /// Records the tab both here and in the singleton, so a restore after reopening shows the same
    /// tab.
    /// </summary>
    void tabView_chooseEvent(int index)
    {
    	tabIndex = index;
        SelectIndex(index);
        mScrollView.ResetPosition();
        ComposeItemPanelMark.GetInstance().TabIndex = index;
    }

    void SelectIndex(int pIndex)
    {
        List<int> mAllItemList = GetItemList(pIndex);
        ShowPage(mAllItemList);

        // With an empty tab the item list is cleared to nothing, and the detail panel keeps its
        // current state.
        if (mAllItemList.Count > 0)
        {
            mComposeItemPanel.ShowPanel(mAllItemList[0]);
        }
    }

    private List<int> GetItemList(int index)
    {
        mDataStore = DataManager.Instance.getDataStore<ItemComposeDataStore>();
        List<ItemComposeMetadata> list = mDataStore.getAll();
        List<int> tAllItemList = new List<int>();
        for (int i = 0; i < list.Count; i++)
        {
            ItemComposeMetadata composData = list[i];
            // Tab 0 takes compose types 0, 7 and 8, tab 1 takes 10 and 11, and tab 2 takes 9; any
            // other index gives an empty list.
            if (index == 0)
            {
                if (list[i].type == 0 || list[i].type == 7 || list[i].type == 8)
                {
                    // Several formulas can produce the same item, and the item is listed once.
                    if (!tAllItemList.Contains(composData.itemID))
                    {
                        tAllItemList.Add(composData.itemID);
                    }
                }
            }
            else if (index == 1)
            {
                if (list[i].type == 10 || list[i].type == 11)
                {
                    if (!tAllItemList.Contains(composData.itemID))
                    {
                        tAllItemList.Add(composData.itemID);
                    }
                }
            }
            else if (index == 2)
            {
                if (list[i].type == 9)
                {
                    if (!tAllItemList.Contains(composData.itemID))
                    {
                        tAllItemList.Add(composData.itemID);
                    }
                }
            }
        }
        tAllItemList.Sort(
            (int left, int right) =>
            {
                int leftType = ItemDataStore.getItemData(left).type;
                int rightType = ItemDataStore.getItemData(right).type;

                // Tabs 1 and 2 order by the sort type from ItemDataStore instead of the item's
                // type; ties are then broken by lower colour.
                if (index == 1 || index == 2)
                {
                    leftType = ItemDataStore.getSortTypeByID(left);
                    rightType = ItemDataStore.getSortTypeByID(right);
                }
                if (leftType < rightType)
                {
                    return -1;
                }
                else if (leftType > rightType)
                {
                    return 1;
                }
                else
                {
                    if (ItemDataStore.getItemData(left).colour < ItemDataStore.getItemData(right).colour)
                    {
                        return -1;
                    }
                    else if (ItemDataStore.getItemData(left).colour > ItemDataStore.getItemData(right).colour)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
        );
        return tAllItemList;
    }
    
    private void ShowPage(List<int> pItemList)
    {
	    for(int i = 0; i < pItemList.Count;i++)
        {
            // Existing rows are re-initialized before new ones are added, so the pool only grows;
            // rows past the list's end are hidden below.
            if (i < mInstanceItemList.Count)
            {
                ComposeItem item = mInstanceItemList[i];
                item.gameObject.SetActive(true);
                item.Init(pItemList[i]);
                item.ClickEvent = OnClickItem;
            }
            else
            {
                GameObject go = NGUITools.AddChild(mGrid.gameObject, mItemComposePref);
                ComposeItem item = go.GetComponent<ComposeItem>();
                mInstanceItemList.Add(item);
                item.Init(pItemList[i]);
                item.ClickEvent = OnClickItem;
            }
        }
        
        if (mInstanceItemList.Count > pItemList.Count)
        {
            for(int i = pItemList.Count;i < mInstanceItemList.Count ; i++)
            {
                mInstanceItemList[i].gameObject.SetActive(false);
            }
        }
        
        mGrid.Reposition();
	    mScrollView.ResetPosition();
    }
    
    protected override void OnClose()
    {
    	UIWindowManager.Instance.worldUIInstance.RecoveryResourceBar();
        mTabView.chooseEvent -= tabView_chooseEvent;
        base.OnClose();
    }

    public void OnCloseButton()
    {
        // Clearing the mark makes the next open use the default-tab branch instead of restoring
        // the breadcrumb.
        ComposeItemPanelMark.GetInstance().bMark = false;
        CloseWindow();
    }
    
    public void OnClickItem(int pItemId)
    {
        mComposeItemPanel.ShowPanel(pItemId);
    }
}
