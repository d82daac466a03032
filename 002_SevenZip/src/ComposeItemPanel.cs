/*
 * Detail panel for one craftable item, with a breadcrumb of up to four levels: clicking a material
 * drills one level deeper, and clicking a top icon goes back to that level. m_depthIdMap maps each
 * level to an item id and m_currentDepth picks the level on screen. RefreshPanel rebuilds the
 * screen from these two fields in one of three modes: a list of formula rows, the paged debris
 * controller, or a list of acquire-way buttons when nothing composes the item. After every refresh
 * the map is copied into the ComposeItemPanelMark singleton so that ItemComposePanel can restore
 * the same path when the window opens again.
 */
using UnityEngine;
using System.Collections.Generic;

public class ComposeItemPanel : MonoNotifier
{
	public GameObject TopSelectItem;
	public List<ComposeMaterial> MaterilsList;
	public List<ComposeIconTopItem> TopIconList;
	/// <summary>
	/// Level shown now, indexing both TopIconList and m_depthIdMap; OnClickItemEvent keeps it at 3
	/// or below.
	/// </summary>
	private int m_currentDepth;
	
	//Compose Part
	public GameObject ComposeGroup;
	
	//Meterial Part
	public GameObject MeterialGroup;
	
	//debris group ctr
	public DebrisComposeCtr mDebrisCompseCtr;
	
	/// <summary>
	/// Level to item id; the code expects keys 0..Count-1 with no gaps, because other methods use
	/// Count as the next level and as the loop bound.
	/// </summary>
	private Dictionary<int, int> m_depthIdMap;
	public UILabel EquipName;
	public UILabel OwnCount;
	public UILabel DescribleLabel;
    public UIGrid GainLevelGrid;
    public UIScrollView mGainScrollView;
    private GameObject GainLevelItemPref;
    /// <summary>
    /// Acquire-way buttons are destroyed and rebuilt on every refresh, unlike the formula rows,
    /// which are pooled.
    /// </summary>
    private List<GameObject> mInstanceGainLevelList;
    
    public UIGrid FormulaGrid;
    public UIScrollView mFormulaScrollView;
    private GameObject FormulaItemPref;
    /// <summary>
    /// Formula rows are reused between refreshes; surplus rows are hidden rather than destroyed.
    /// </summary>
    private List<GameObject> mInstanceFormulaList;
    
    private GameObject mIconEffPref;
    private GameObject mIconEffInstance;
    
    private List<ItemComposeMetadata> mItemComposeList;
    

	// Use this for initialization
	void Awake()
	{
		mIconEffPref = (GameObject)Resources.Load("UIs/Effect/UIeff/Experience_eff");
        FormulaItemPref = Resources.Load("UIs/ItemCompose/FormulaItem") as GameObject;
        GainLevelItemPref = Resources.Load("UIs/ItemCompose/ComposeGainLevelItem") as GameObject;
		m_depthIdMap = new Dictionary<int, int>(); 
        // A successful compose or a chapter update can change owned counts and unlocked levels, so
        // both events redraw the panel.
        AddEventHandler(HeroDataEvent.ComposeItemSuccess.ToString(), ComposeItemHandle);
        AddEventHandler(StageDataEvent.StageDataEventUpdateAllChapter.ToString(), StageDataUpdateHandle);
        mInstanceGainLevelList = new List<GameObject>();
        mInstanceFormulaList = new List<GameObject>();
        mItemComposeList = new List<ItemComposeMetadata>();
		// Material clicks from the debris pages drill down through the same path as clicks on
		// formula rows.
		mDebrisCompseCtr.MaterialClickEvent = OnClickItemEvent;
	}	
	
	private void StageDataUpdateHandle(params object[] args)
    {
        RefreshPanel();	
    }
	
   private void ComposeItemHandle(params object[] args)
    {
        // The refresh must run before the effect is created, because RefreshPanel calls
        // ClearInstanceLevelList, which destroys the current effect instance.
        RefreshPanel();
        
        if (mIconEffInstance != null)
        {
            Destroy(mIconEffInstance);
        }
        
        // The success effect and floating text attach to the top icon of the level being shown,
        // which is the item just composed.
        mIconEffInstance = NGUITools.AddChild(TopIconList[m_currentDepth].gameObject, mIconEffPref);
        JumpText.showText2D(TopIconList[m_currentDepth].gameObject, Localization.Get("ComposeItemSuccess"), Color.green);
    }	

	public void ShowPanel(int pItemId)
	{
        gameObject.SetActive(true);
		// Opening from the item list starts a fresh breadcrumb: level 0 is the chosen item and
		// every deeper level is dropped.
		m_depthIdMap.Clear();
		m_currentDepth = 0;
		m_depthIdMap.Add(m_currentDepth, pItemId);
		RefreshPanel();
	}
	
	public void ShowPanelWithMap(Dictionary<int,int> mapDepth)
	{
		gameObject.SetActive(true);
		m_depthIdMap.Clear();
		
		foreach(KeyValuePair<int, int> pair in mapDepth)
		{
			m_depthIdMap.Add(pair.Key, pair.Value);
		}
		
		// Shows the deepest restored level; for a map with keys 0, 1 and 2 the depth becomes 2.
		m_currentDepth = m_depthIdMap.Count - 1 ;
		RefreshPanel();
	}
	
	private void InitTopIcons()
	{
		for(int i = 0; i < TopIconList.Count; i++)
		{
			// Icons beyond the current level are hidden, even when the map still holds ids for
			// them.
			TopIconList[i].gameObject.SetActive(i <= m_currentDepth);
			if (i < m_depthIdMap.Count)
			{
				int itemid = m_depthIdMap[i];
				TopIconList[i].InitIconByItemId(itemid,i);
				TopIconList[i].mClickEvent = OnTopIconButton;
 			}	
		}
		
		// The selection marker is re-parented under the current level's icon and centred on it.
		if (TopIconList.Count > m_currentDepth)
        {
           TopSelectItem.transform.parent = TopIconList[m_currentDepth].transform;
           TopSelectItem.transform.localPosition = Vector3.zero;
        }
	}
	
	private void RefreshPanel()
	{
		// Captured before anything else runs; InitTopIcons does not change the depth, so this is
		// the level drawn below.
		int lastDepth = m_currentDepth;
		ClearInstanceLevelList();
		InitTopIcons();
		// If the current level has no id in the map, nothing below the icons is redrawn, but the
		// map is still copied to the mark singleton.
		if (m_depthIdMap.ContainsKey(lastDepth))
		{
			int itemID = m_depthIdMap[lastDepth];
			ItemMetadata itemData = ItemDataStore.getItemData(itemID);
            DescribleLabel.text = Localization.Get(itemData.itemDescriptionID.ToString());
            
            int ownCount = BagData.GetItemCount(itemData.itemID);
            
            EquipName.text = Localization.Get(itemData.itemNameID.ToString())+" "+Localization.Get("composeFormulate");
			// The owned count is green when at least one is in the bag and red at zero, using the
			// same localized format string in both cases.
			OwnCount.text = ownCount > 0 ? string.Format(Localization.Get("OwnPieces"),
	                                                Tools.ChangeColor(ownCount.ToString(),TextColor.Green)) : 
			                                string.Format(Localization.Get("OwnPieces"),
			                                Tools.ChangeColor(ownCount.ToString(),TextColor.Red));
			mItemComposeList = ItemComposeDataStore.getComposeList(itemID);


            // Formulas are ordered by the colour of their first material, ascending, so lower
            // colour values come first.
            mItemComposeList.Sort((ItemComposeMetadata left, ItemComposeMetadata right) =>
            {
                int leftColour = ItemDataStore.getItemData(left.compoundIDs[0]).colour;
                int rightColour = ItemDataStore.getItemData(right.compoundIDs[0]).colour;
                if (leftColour < rightColour)
                {
                    return -1;
                }
                else if (leftColour > rightColour)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            );

            if (mItemComposeList.Count > 0)
            {
                // This one item id takes the paged debris view, which re-sorts the list by
                // craftability; every other composable item gets the formula rows.
                if (itemID != 20000207)
                {
                    for(int i = 0; i < mItemComposeList.Count; i++)
                    {
                        // Rows already created are re-initialized and shown; a new row is added to
                        // the grid only when the list is longer than the pool.
                        if (i < mInstanceFormulaList.Count)
                        {
                            GameObject go = mInstanceFormulaList[i];
                            go.gameObject.SetActive(true);
                            FormulaItem item = go.GetComponent<FormulaItem>();
                            item.InitFormulaItem(mItemComposeList[i].ropsSynthesisID);
							item.MaterialClickEvent = OnClickItemEvent;
                        }
                        else
                        {
                            GameObject go = NGUITools.AddChild(FormulaGrid.gameObject, FormulaItemPref);
                            FormulaItem item = go.GetComponent<FormulaItem>();
                            item.InitFormulaItem(mItemComposeList[i].ropsSynthesisID);
							item.MaterialClickEvent = OnClickItemEvent;
                            mInstanceFormulaList.Add(go);
                        }
                    }
                    // Example: with 5 pooled rows and 3 formulas, rows 3 and 4 are hidden.
                    if (mItemComposeList.Count < mInstanceFormulaList.Count)
                    {
                        for(int i = mItemComposeList.Count ; i < mInstanceFormulaList.Count;i++)
                        {
                            mInstanceFormulaList[i].gameObject.SetActive(false);
                        }
                    }

                    // The grid is marked to reposition after rows are enabled or disabled, and the
                    // scroll view goes back to its start.
                    FormulaGrid.repositionNow = true;
                    mFormulaScrollView.ResetPosition();
                    
                    ComposeGroup.gameObject.SetActive(true);
					MeterialGroup.gameObject.SetActive(false);
					mDebrisCompseCtr.gameObject.SetActive(false);
                }
                else
                {
                    ComposeGroup.gameObject.SetActive(false);
                    MeterialGroup.gameObject.SetActive(false);
                    mDebrisCompseCtr.gameObject.SetActive(true);
                    mDebrisCompseCtr.Init(mItemComposeList);
                }
            }
            else
            {
                // No formula makes this item, so the panel shows where it can be obtained instead.
                MeterialGroup.gameObject.SetActive(true);
                ComposeGroup.gameObject.SetActive(false);
                mDebrisCompseCtr.gameObject.SetActive(false);
                
                // One button per acquire-way id; each click is passed to OnGainLevelButton with
                // that id.
                for(int i = 0; i < itemData.acquireWayID.Length; i++)
                {
                     GameObject go = NGUITools.AddChild(GainLevelGrid.gameObject, GainLevelItemPref);
                     go.GetComponent<GainLevelItem>().Init(itemData.acquireWayID[i]);
                     go.GetComponent<GainLevelItem>().OnClickEvent = OnGainLevelButton;
                     mInstanceGainLevelList.Add(go);
                }
                
                // The description label is shown only when the item has no acquire ways, in the
                // space the buttons would take.
                DescribleLabel.gameObject.SetActive(itemData.acquireWayID.Length == 0);
                GainLevelGrid.repositionNow = true;
                mGainScrollView.ResetPosition();
            }
        }
        // The singleton map is cleared and refilled rather than reassigned, so it holds a separate
        // copy of the current path.
        ComposeItemPanelMark.GetInstance().DepthMap.Clear();
        foreach (KeyValuePair<int, int> pair in m_depthIdMap)
        {
            ComposeItemPanelMark.GetInstance().DepthMap.Add(pair.Key, pair.Value);
        }

	}
	
    private void OnGainLevelButton(int levelId)
    {
        // The id's range selects the action: 1..999 opens a window by function id, 1001..2999
        // opens a stage level, and above 3000 opens an instance level; exactly 1000 and exactly
        // 3000 match no branch and do nothing.
        if (levelId > 0 && levelId < 1000)
        {
            Debug.Log("level ID" + levelId);
            UIWindowManager.Instance.openWindowByFunctionID(levelId);
        }
        else if(levelId > 1000 && levelId < 3000)
        {
            BattleLevelMetadata  tLevelMetadata = BattleLevelDataStore.getLevelMetadataWithId(levelId);
            BattleChapterMetadata tCurrentChapter = BattleChapterDataStore.getChapterMetadata(tLevelMetadata.setMap);
			// Levels in 2001..2999 must also pass the function-28 open check before the chapter
			// level check.
			if(tLevelMetadata.levelID > 2000 && tLevelMetadata.levelID < 3000)
			{
				string tips = string.Empty;
				bool isOpen = FunctionDataStore.isFunctionOpen(28,PlayerDetailData.getCurrent().level,out tips);
				if (!isOpen)
				{
					UIWindowManager.Instance.OpenWindow(WindowID.DlgTipNomal,new object[]{Localization.Get("LevelNotOpen")});
					return;
				}
			}
            // Each gate below shows a tip and returns, so the stage panel opens only if the
            // player's level, the level's own unlock and the download check all pass, in that
            // order.
            if (PlayerDetailData.getCurrent().level < tCurrentChapter.openLevel)
            {
                Debug.Log("click level id and open level :: "+ levelId + " :: "+ tCurrentChapter.openLevel);
                UIWindowManager.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { string.Format(Localization.Get("LevelAccess"), tCurrentChapter.openLevel) });
                return;
            }
            StageData tStageData = DataManager.Instance.getData<StageData>();
            bool tIsOpened = (tStageData.getLevelDataWithSplit(levelId) != null) ? true : false;
            if (!tIsOpened)
            {
                UIWindowManager.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { Localization.Get("LevelNotOpen") });
                return;
            }
            
            
			// Integer division maps a chapter's mapId to a download id; for example, mapIds 5 and
			// 6 both give 3, which must not exceed the last owned chapter id.
			if ((tCurrentChapter.mapId +1)/2 > DownloadManager.Instance.GetLastOwnedChapterID())
			{
				UIWindowManager.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { Localization.Get("LevelNotDownload") });
				return;
			}
            UIWindowManager.Instance.OpenWindow(WindowID.StageLevelPanel, new object[] { tLevelMetadata });
        }
        else if(levelId > 3000)
        {
    		BattleLevelMetadata tLevelMetadata = BattleLevelDataStore.getLevelMetadataWithId(levelId);
			BattleChapterMetadata tCurrentChapter = BattleChapterDataStore.getChapterMetadata(tLevelMetadata.setMap);

			
			// mapIds 33..35 check function 13 and 36..37 check function 3; any other map keeps 0
			// and is checked against function 0.
			int functionid = 0;
			if (tCurrentChapter.mapId >= 33 && tCurrentChapter.mapId <= 35)
			{
				functionid = 13;
			
			}
			else if (tCurrentChapter.mapId >= 36 && tCurrentChapter.mapId <= 37)
			{
				functionid = 3;
			}
			
			string tips = string.Empty;
			bool isOpen = FunctionDataStore.isFunctionOpen(functionid,PlayerDetailData.getCurrent().level,out tips);
			if (!isOpen)
			{
				UIWindowManager.Instance.OpenWindow(WindowID.DlgTipNomal,new object[]{Localization.Get("LevelNotOpen")});
				return;
			}
			
			if (PlayerDetailData.getCurrent().level < tLevelMetadata.levelOpenLevel)
            {
                UIWindowManager.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { string.Format(Localization.Get("LevelAccess"), tLevelMetadata.levelOpenLevel) });
                return;
            }
			
			
			
	        StageData tStageData = DataManager.Instance.getData<StageData>();
            // Instance levels are looked up by levelID without the split form used for stage
            // levels above.
            bool tIsOpened = (tStageData.getLevelDataWithoutSplit(tLevelMetadata.levelID) != null) ? true : false;
            if (!tIsOpened)
            {
                UIWindowManager.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { Localization.Get("InstanceNotLastLevel") });
                return;
            }
            
            
            UIWindowManager.Instance.OpenWindow(WindowID.InstanceLevelPanel, new object[] {tLevelMetadata});
        }
  
    }
    
    
    public void OnClickItemEvent(int itemId)
    {
       // Levels run 0..3, so a click at level 3 is ignored; otherwise the clicked material becomes
       // the next level.
       if (m_currentDepth < 3)
       {
           m_currentDepth++;
           if (!m_depthIdMap.ContainsKey(m_currentDepth))
           {
               m_depthIdMap.Add(m_currentDepth, itemId);
               RefreshPanel();
           } 
       }
    } 
		
	private void OnTopIconButton(int sendId, int depth)
	{
		m_currentDepth = depth;
		int totalCount = m_depthIdMap.Count;
		// Drops every deeper level so the map stays contiguous; for example, with levels 0..3 and
		// a click on depth 1, keys 2 and 3 are removed.
		for(int i = depth+1; i < totalCount ;i++)
		{
			m_depthIdMap.Remove(i);
		}
		
		RefreshPanel();
	}
	
	public void ClearInstanceLevelList()
	{
		foreach(GameObject go in mInstanceGainLevelList)
        {
           DestroyObject(go);
        }
        mInstanceGainLevelList.Clear();

        // The success effect is cleared along with the buttons, so any refresh removes it.
        if (mIconEffInstance != null)
            DestroyObject(mIconEffInstance);
	}
}
