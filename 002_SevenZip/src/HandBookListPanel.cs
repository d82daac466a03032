/*
 * Window that lists handbook heroes in a pooled grid, filtered by a rarity tab and an "only not
 * owned" toggle, and shows per-colour totals. Init loads the item prefab, caches all hero
 * metadata, and subscribes to tab changes and the call-hero response. OnOpen resets both filters
 * and redraws. Each filter path builds a HeroMetadata list and passes it to RefreshPanel(list),
 * which grows or reuses the item pool, hides extra items and recounts the totals. The last list
 * shown is kept, so a clicked item opens the info window with that same list.
 */
using System.Collections.Generic;
using UnityEngine;

public class HandBookListPanel : UIWindow
{
    public UIScrollView mScrollView;
    public UIGrid mGrid;
    public UIToggle OnlyUnGainToggle;
    public TabView TableView;
    public UILabel PurpleCount;
    public UILabel BlueCount;
    public UILabel GreenCount;
    public UILabel WhiteCount;
    public UILabel UniversalDebrisCount;

    private GameObject mHandBookItemPref;
    /// <summary>
    /// Pool of created items. It only grows; items past the current list length are hidden, not
    /// destroyed.
    /// </summary>
    private List<HandBookItem> mInstanceList;

    private List<HeroMetadata> mAllHeroMetadata;

    /// <summary>
    /// The last list given to RefreshPanel. It is passed to the info window on click, so that
    /// window sees the same filtered order.
    /// </summary>
    private List<HeroMetadata> mCurrentShowList;

    public override void Init()
    {
        mInstanceList = new List<HandBookItem>();
        mCurrentShowList = new List<HeroMetadata>();
        mHandBookItemPref = (GameObject)Resources.Load("UIs/Heroes/HeroPanel/HandBook/HandBookItem");
        // heroData/ handBookData
        AddEventHandler(HeroDataEvent.CallHeroResponse.ToString(), CallHeroHandle);

        HeroDataStore heroDataStore = Singleton<DataManager>.Instance.getDataStore<HeroDataStore>();
        mAllHeroMetadata = heroDataStore.getAll();

        // Tab changes go straight to OnChoseHeroRarity. The subscription is made once here, not on
        // each open.
        TableView.chooseEvent += OnChoseHeroRarity; 
    }

    private void RefreshPanel()
    {
        // Clearing the toggle and selecting tab 0 before drawing makes each open start from the
        // full list.
        OnlyUnGainToggle.value = false;
        TableView.setChoosedTab(0);
        RefreshPanel(GetAllHandBookHeroList());
    }

    private void CallHeroHandle(params object[] args)
    {
        OnOnlyShowUnGain();
    } 

    protected override void OnOpen(params object[] args)
    {
        Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(ResourceType.None);
        // The scroll view's panel is placed one depth above the window's own panel, so the items
        // draw over it.
        mScrollView.GetComponent<UIPanel>().depth = myPanel.depth + 1;
        RefreshPanel();
    }

    protected override void OnFocusIn()
    {
        Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(ResourceType.None); ;
    }

    private void RefreshPanel(List<HeroMetadata> showHeroList)
    {
        // A null list leaves the grid and every label unchanged.
        if (showHeroList == null)
        {
            return;
        }
        mCurrentShowList = showHeroList;

        // Items are created only for the shortfall. For example, with 10 pooled and 14 to show, 4
        // are added as children of the grid.
        for (int i = mInstanceList.Count; i < showHeroList.Count; i++)
        {
            GameObject handBookItemGo = NGUITools.AddChild(mGrid.gameObject, mHandBookItemPref);
            HandBookItem itemScript = handBookItemGo.GetComponent<HandBookItem>();
            mInstanceList.Add(itemScript);
        }

        for (int i = 0; i < showHeroList.Count; i++)
        {
            // Heroes with negative rarity keep their slot hidden. Lists from
            // GetAllHandBookHeroList never contain them.
            if (showHeroList[i].heroRarity >= 0)
            {
                mInstanceList[i].gameObject.SetActive(true);
                mInstanceList[i].InitItem(showHeroList[i]);
                mInstanceList[i].OnClickEvent = OnClickHandBook;
            }
            else
            {
                mInstanceList[i].gameObject.SetActive(false);
            }
        }

        for (int i = showHeroList.Count; i < mInstanceList.Count; i++)
        {
            mInstanceList[i].gameObject.SetActive(false);
        }

        // Layout and scroll position are reset after visibility changes, so hidden items leave no
        // gaps.
        mGrid.Reposition();
        mScrollView.ResetPosition();

        int purpleCount = 0;
        int blueCount = 0;
        int greenCount = 0;
        int whiteCount = 0;

        // The colour totals use all handbook data, not the filtered list. If that data is null,
        // the method returns here and none of the count labels change.
        List<HandBookData> allHandBookHeroData = ViewHandBookData.GetAllHandBookDataList();
        if (allHandBookHeroData == null)
        {
            return;
        }
        foreach (HandBookData data in allHandBookHeroData)
        {
            int textColorIndex; int textBorderColorIndex;
            Tools.getColorAndBorder(data.quality, out textColorIndex, out textBorderColorIndex);
            int colorIndex = textColorIndex;
            // Totals are cumulative. An entry counts toward its own colour and every lower one, so
            // index 2 adds one each to white, green and blue, and index 3 adds one to all four.
            // Other indices add nothing.
            switch (colorIndex)
            {
                case 0: whiteCount++; break;//普通
                case 1: whiteCount++; greenCount++; break;//不普通
                case 2: whiteCount++; greenCount++; blueCount++; break;
                case 3: whiteCount++; greenCount++; blueCount++; purpleCount++; break;//史诗
            }
        }

        PurpleCount.text = purpleCount.ToString();
        BlueCount.text = blueCount.ToString();
        GreenCount.text = greenCount.ToString();
        WhiteCount.text = whiteCount.ToString();

        // Shows the bag count of item 20000207.
        UniversalDebrisCount.text = BagData.GetItemCount(20000207).ToString();
    }

    public void OnOnlyShowUnGain()
    {
        // Tab index maps to rarity in reverse: tab 1 is rarity 3 and tab 4 is rarity 0. Tab 0
        // means every handbook hero.
        int rarity = TableView.GetCurrentIndex();
        List<HeroMetadata> list = null;
        switch (rarity)
        {
            case 0: list = GetAllHandBookHeroList(); break;//全部
            case 1: list = GetHeroListByRarity(3); break;//紫色
            case 2: list = GetHeroListByRarity(2); break;//蓝色
            case 3: list = GetHeroListByRarity(1); break;//绿色
            case 4: list = GetHeroListByRarity(0); break;//白色
        }

        // With the toggle on, heroes found in the owned card data are dropped into a fresh list,
        // leaving the source list unchanged.
        if (OnlyUnGainToggle.value)
        {
            List<HeroMetadata> unGainHeroList = new List<HeroMetadata>();
            foreach (HeroMetadata heroData in list)
            {
                if (!HeroCardData.BContainsHero(heroData.heroID))
                {
                    unGainHeroList.Add(heroData);
                }
            }
            RefreshPanel(unGainHeroList);
        }
        else
        {
            RefreshPanel(list);
        }
    }

    /// <summary>
    /// Takes the tab index as text. A non-numeric string makes int.Parse throw.
    /// </summary>
    public void chooseRarity(string pIntStr)
    {
        OnChoseHeroRarity(int.Parse(pIntStr));
    }

    /// <summary>
    /// Same filtering as OnOnlyShowUnGain, but the index comes from the tab event instead of being
    /// read from the tab view.
    /// </summary>
    public void OnChoseHeroRarity(int index)
    {
        List<HeroMetadata> list = null;
        switch (index)
        {
            case 0: list = GetAllHandBookHeroList(); break;//全部
            case 1: list = GetHeroListByRarity(3); break;//紫色
            case 2: list = GetHeroListByRarity(2); break;//蓝色
            case 3: list = GetHeroListByRarity(1); break;//绿色
            case 4: list = GetHeroListByRarity(0); break;//白色
        }

        //Only show unGain
        if (OnlyUnGainToggle.value)
        {
            List<HeroMetadata> ungainHeroList = new List<HeroMetadata>();
            foreach (HeroMetadata heroData in list)
            {
                if (!HeroCardData.BContainsHero(heroData.heroID))
                {
                    ungainHeroList.Add(heroData);
                }
            }
            RefreshPanel(ungainHeroList);
        }
        else
        {
            RefreshPanel(list);
        }
    }

    public void OnCloseButton()
    {
        OnClose();
    }

    /// <summary>
    /// Restores the resource bar that OnOpen and OnFocusIn hid, then runs the base close.
    /// </summary>
    protected override void OnClose()
    {
        Singleton<UIWindowManager>.Instance.worldUIInstance.RecoveryResourceBar();
        base.OnClose();
    }

    /// <summary>
    /// Filters the handbook-eligible list, so a negative rarity argument always gives an empty
    /// list.
    /// </summary>
    private List<HeroMetadata> GetHeroListByRarity(int rarity)
    {
        List<HeroMetadata> allList = GetAllHandBookHeroList();
        List<HeroMetadata> heroList = new List<HeroMetadata>();
        foreach (HeroMetadata heroMetadata in allList)
        {
            if (heroMetadata.heroRarity == rarity)
            {
                heroList.Add(heroMetadata);
            }
        }
        return heroList;
    }

    private List<HeroMetadata> GetAllHandBookHeroList()
    {
        // Builds a new list on each call, keeping only heroes with rarity zero or above.
        List<HeroMetadata> heroList = new List<HeroMetadata>();
        for (int i = 0; i < mAllHeroMetadata.Count; i++)
        {
            if (mAllHeroMetadata[i].heroRarity >= 0)
                heroList.Add(mAllHeroMetadata[i]);
        }

        return heroList;
    }

    private void OnClickHandBook(int heroId)
    {
        // The info window receives the clicked ID together with the current filtered list.
        HandBookInfoUIData handBookInfoUIData = new HandBookInfoUIData(heroId, mCurrentShowList);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.HandBookInfoPanel, handBookInfoUIData);
    }
}
