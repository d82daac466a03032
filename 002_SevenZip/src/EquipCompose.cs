/*
 * Drives the equipment composition window, which walks a chain of items kept in m_depthItemIdMap,
 * one item id per depth from 0, with m_currentDepth marking the one on display. Clicking a
 * material pushes it one depth deeper, while the back button and the breadcrumb icons cut the
 * chain back, and every move redraws through RefreshPanel. An item with materials shows the
 * compose view with its gold cost. An item without them lists acquisition ways, whose buttons
 * route through OnGainLevelButton. OnComposeButton checks materials and gold before sending the
 * request, and the success event plays an effect on the main icon.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class EquipComposeUIData
{
    /// <summary>
    /// 当前展示页面装备信息
    /// </summary>
    public int EquipId;
}
public class EquipmentComposePanel : MonoNotifier
{
    public GameObject WindowObj;
    public UITexture MainIcon;
    public UISprite MainIconFrameSprite;
    public UISprite Line;
    public UISetLayout uiCenter;
    public UILabel CostMoney;
    private bool m_bGenter;
    public List<ComposeIcon> MaterilsList;
    public List<ComposeTopIcon> TopIconList;
    private int m_currentDepth;
    public GameObject ComposeGroup;
    public GameObject MeterialGroup;
    /// <summary>
    /// Read by index 0 to Count-1 in InitTopIcons and OnTopIconButton, so keys must stay contiguous
    /// from 0; RefreshPanel mirrors it into HeroInfoGainMark's DepthMap.
    /// </summary>
    private Dictionary<int, int> m_depthItemIdMap;
    private ItemMetadata mItemMetadata;
    public UILabel ComposeEquipName;
    public UILabel EquipName;
    public UILabel DescribleLabel;

    public UIPanel GainPanel;
    public UIGrid GainLevelGrid;
    GameObject GainLevelItemPref;
    /// <summary>
    /// Pool of acquisition-way entries under GainLevelGrid; RefreshPanel reuses them, grows the
    /// pool when an item lists more ways than exist, and hides the surplus.
    /// </summary>
    List<GainLevelItem> mInstanceGainLevelList;

    public void Awake()
    {
        mInstanceGainLevelList = new List<GainLevelItem>();
        // Material and breadcrumb clicks are wired once here; InitTopIcons also reassigns each
        // breadcrumb's handler with "=" on every redraw, replacing this subscription.
        for (int i = 0; i < MaterilsList.Count; ++i)
        {
            MaterilsList[i].OnItemEvent += OnMatrialButton;
        }

        for (int i = 0; i < TopIconList.Count; ++i)
        {
            TopIconList[i].EventIconClick += OnTopIconButton;
        }

        m_depthItemIdMap = new Dictionary<int, int>();
        // Both prefabs are loaded once; the effect is instantiated on compose success and the
        // entry prefab when the pool must grow.
        mIconEffPref = (GameObject)Resources.Load("UIs/Effect/UIeff/Experience_eff"); 
        GainLevelItemPref = Resources.Load("UIs/Heroes/HeroPanel/HeroInfoPanel/EquipmentPanel/GainLevelItem") as GameObject;
    }

    private void OnEnable()
    {
        // Handlers are live only while the window is enabled and are removed in OnDisable with the
        // same keys.
        AddEventHandler(HeroDataEvent.ComposeEquipSuccess.ToString(), ComposeEquipHandle);
        AddEventHandler(StageDataEvent.StageDataEventUpdateAllChapter.ToString(), StageDataUpdateHandle);
    }

    private void OnDisable()
    {
        RemoveEventHandler(HeroDataEvent.ComposeEquipSuccess.ToString(), ComposeEquipHandle);
        RemoveEventHandler(StageDataEvent.StageDataEventUpdateAllChapter.ToString(), StageDataUpdateHandle);
    }

    public void showPanelWithMap(Dictionary<int, int> pDepthMap)
    {
        gameObject.SetActive(true);
        // Puts the acquisition panel one depth above this window's panel so it draws on top.
        GainPanel.depth = GetComponent<UIPanel>().depth+1;
        m_depthItemIdMap.Clear();
        // The entries are copied into the panel's own map, so later pushes and pops leave the
        // caller's dictionary alone. The deepest level is shown first: keys 0, 1, 2 open at depth
        // 2. An empty map gives depth -1, and RefreshPanel then skips all content updates.
        foreach (int key in pDepthMap.Keys)
        {
            m_depthItemIdMap.Add(key, pDepthMap[key]);
        }
        m_currentDepth = pDepthMap.Count - 1;
        RefreshPanel();
        Vector3 v = Vector3.zero;
        WindowObj.transform.localPosition = Vector3.zero;
    }

    public void showPanel(int pItemId)
    {
        gameObject.SetActive(true);
        GainPanel.depth = GetComponent<UIPanel>().depth + 1;
        m_depthItemIdMap.Clear();
        int item = pItemId;
        m_currentDepth = 0;
        // Starts a fresh chain holding only this item at depth 0.
        m_depthItemIdMap.Add(0, item);
        RefreshPanel();
        Vector3 v = Vector3.zero;
        WindowObj.transform.localPosition = Vector3.zero;

    }

    public void closePanel()
    {
        m_depthItemIdMap.Clear();
        // The shared mark map is cleared too, so a closed window leaves no stale chain behind.
        HeroInfoGainMark.GetInstance().DepthMap.Clear();
        gameObject.SetActive(false);
    }

    public void OnBackButton()
    {
        // Above depth 0, back drops the deepest entry and shows its parent; at depth 0 it closes
        // the window.
        if (m_currentDepth > 0)
        {
            m_depthItemIdMap.Remove(m_currentDepth);
            --m_currentDepth;
            RefreshPanel();
        }
        else
        {
            closePanel();
        }
    }

    private void InitTopIcons()
    {
        for (int i = 0; i < TopIconList.Count; ++i)
        {
            // Icon i is visible for depths 0 to m_currentDepth and is given the item stored at key
            // i.
            TopIconList[i].gameObject.SetActive(i <= m_currentDepth);
            if (i < m_depthItemIdMap.Count)
            {
                int equipId = m_depthItemIdMap[i];
                TopIconList[i].InitIcon(equipId, i);
                TopIconList[i].EventIconClick = OnTopIconButton;
            }
        }
    }

    GameObject mIconEffPref;
    GameObject mIconEffInstance;
    private void RefreshPanel()
    {
        int currentShowDepth = m_currentDepth;
        InitTopIcons();
        // Any success effect left from an earlier compose is removed on every redraw.
        if (mIconEffInstance != null)
        {
            Destroy(mIconEffInstance);
        }
        // Guards the dictionary lookup; a depth of -1 or one beyond the map leaves the content and
        // the shared mark map untouched.
        if (currentShowDepth < m_depthItemIdMap.Count&&currentShowDepth>=0)
        {
            int itemId = m_depthItemIdMap[currentShowDepth];
            mItemMetadata = ItemDataStore.getItemData(itemId);
            EquipName.text = Localization.Get(mItemMetadata.itemNameID.ToString());
            DescribleLabel.text = Localization.Get(mItemMetadata.itemDescriptionID.ToString());
            ComposeEquipName.text = Localization.Get(mItemMetadata.itemNameID.ToString());
            // No composition materials: the acquisition view replaces the compose view.
            if (mItemMetadata.compoundIDs.Length == 0)
            {
                MeterialGroup.gameObject.SetActive(true);
                ComposeGroup.gameObject.SetActive(false);
                for (int i = 0; i < mItemMetadata.acquireWayID.Length; ++i)
                {
                    // Existing pooled entries are reactivated and re-initialised; new ones are
                    // created under the grid and added to the pool.
                    if (i < mInstanceGainLevelList.Count)
                    {
                        GainLevelItem item = mInstanceGainLevelList[i];
                        item.gameObject.SetActive(true);
                        item.Init(mItemMetadata.acquireWayID[i]);
                        item.OnClickEvent = OnGainLevelButton;
                    }
                    else
                    {
                        GameObject newItem = NGUITools.AddChild(GainLevelGrid.gameObject, GainLevelItemPref);
                        GainLevelItem item = newItem.GetComponent<GainLevelItem>();
                        item.Init(mItemMetadata.acquireWayID[i]);
                        item.OnClickEvent = OnGainLevelButton;
                        mInstanceGainLevelList.Add(item);
                    }
                }
                // Entries beyond this item's acquisition ways stay in the pool but are hidden.
                if (mItemMetadata.acquireWayID.Length < mInstanceGainLevelList.Count)
                {
                    for (int i = mItemMetadata.acquireWayID.Length; i < mInstanceGainLevelList.Count; ++i)
                    {
                        mInstanceGainLevelList[i].gameObject.SetActive(false);
                    }
                }
                // The description shows only when the item lists no acquisition ways.
                DescribleLabel.gameObject.SetActive(mItemMetadata.acquireWayID.Length == 0);
                GainLevelGrid.Reposition();
            }
            else
            {
                MeterialGroup.gameObject.SetActive(false);
                ComposeGroup.gameObject.SetActive(true);
                MainIcon.mainTexture = ResourceLoader.loadItemIcon(mItemMetadata.itemIcon);
                MainIconFrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(mItemMetadata.colour);
                // The connecting line sprite is chosen by the material count, and uiCenter is
                // given the same count.
                Line.spriteName = NounMapper.GetComposeLineSprName(mItemMetadata.compoundIDs.Length);
                Line.MakePixelPerfect();
                // Red when the cost exceeds the player's gold; a cost equal to the gold shows
                // green.
                string costMoney = mItemMetadata.compoundCostGold > Singleton<DataManager>.Instance.getData<PlayerDetailData>().gold ? Tools.ChangeColor(mItemMetadata.compoundCostGold.ToString(), TextColor.Red) : Tools.ChangeColor(mItemMetadata.compoundCostGold.ToString(), TextColor.Green);
                CostMoney.text = costMoney;
                uiCenter.setStarNumber(mItemMetadata.compoundIDs.Length);
                for (int i = 0; i < MaterilsList.Count; ++i)
                {
                    // A slot is filled only when both the id and the number arrays have an entry
                    // at its index; every other slot is hidden.
                    if (i < mItemMetadata.compoundIDs.Length && i < mItemMetadata.compoundNumber.Length)
                    {
                        MaterilsList[i].Init(mItemMetadata.compoundIDs[i], mItemMetadata.compoundNumber[i]);
                        MaterilsList[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        MaterilsList[i].gameObject.SetActive(false);
                    }
                }
            }
            // After each successful redraw the shared mark map is rebuilt as a copy of the current
            // chain.
            HeroInfoGainMark.GetInstance().DepthMap.Clear();
            foreach (var item in m_depthItemIdMap)
            {
                HeroInfoGainMark.GetInstance().DepthMap.Add(item.Key, item.Value);
            }
        }
    }

    public void OnComposeButton()
    {
        int equipId = m_depthItemIdMap[m_currentDepth];
        ItemMetadata data = ItemDataStore.getItemData(equipId);
        // Every material is checked before the gold, so a shortage of both reports only the
        // missing material. Passing both plays the sound and sends the request; the result comes
        // back through the ComposeEquipSuccess event.
        for (int i = 0; i < data.compoundIDs.Length; ++i)
        {
            if (BagData.GetItemCount(data.compoundIDs[i])<data.compoundNumber[i])
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("NotEnoughMaterial"));
                return;
            }
        }

        if (data.compoundCostGold > Singleton<DataManager>.Instance.getData<PlayerDetailData>().gold)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("NotEnoughMoney"));
            return;
        }

        Singleton<SoundManager>.Instance.playerUISound(UISoundType.Compound);
        ComposeEquipData.RequestEquipCompose(equipId);
    }

    private void OnMatrialButton(int equipId)
    {
        // At most four depths, 0 to 3; a material click at depth 3 does nothing. An entry already
        // stored at the new depth is kept rather than replaced.
        if (m_currentDepth < 3)
        {
            m_currentDepth++;
            if (!m_depthItemIdMap.ContainsKey(m_currentDepth))
            {
                m_depthItemIdMap.Add(m_currentDepth, equipId);
            }
            RefreshPanel();
        }
    }
    /// <summary>
    /// 点击顶部图标
    /// </summary>
    private void OnTopIconButton(int equipId, int depth)
    {
        m_currentDepth = depth;
        // Keys are collected first because removing inside the loop would shrink Count and skip
        // entries. With keys 0 to 3 and depth 1, keys 2 and 3 are removed.
        List<int> keyList = new List<int>();
        for (int i = depth+1; i < m_depthItemIdMap.Count;++i)
        {
            keyList.Add(i);
        }

        foreach (int key in keyList)
        {
            m_depthItemIdMap.Remove(key);
        }

        RefreshPanel();
    }

    void ComposeEquipHandle(params object[] args)
    {
        // A new effect replaces any earlier one, under the main icon frame, alongside a floating
        // success text.
        if (mIconEffInstance != null)
        {
            Destroy(mIconEffInstance);
        }
        mIconEffInstance = NGUITools.AddChild(MainIconFrameSprite.gameObject, mIconEffPref);
        JumpText.showText2D(MainIconFrameSprite.gameObject, Localization.Get("ComposeItemSuccess"), Color.green);
    }

    void StageDataUpdateHandle(params object[] args)
    {
        // Redraws the current depth whenever chapter data updates.
        RefreshPanel();
    }

    public void OnGainLevelButton(int levelId)
    {
        // Ids 1 to 999 go to functions, 1001 to 2999 to normal levels and above 3000 to instance
        // levels; 0, negatives, 1000 and 3000 do nothing.
        if (levelId > 0 && levelId < 1000)
        {
            //guild~!!!
            if (levelId >= 64 && levelId <= 73)
            {
                if(PlayerDetailData.getCurrent().guildID<0)
                {
                    Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("NotJoin"));
                    return;
                }
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.SocialityShop);
                return;
            }
            Singleton<UIWindowManager>.Instance.openWindowByFunctionID(levelId);
        }
        else if (levelId > 1000 && levelId < 3000) // normal level
        {
            BattleLevelMetadata data = BattleLevelDataStore.getLevelMetadataWithId(levelId);
            BattleChapterMetadata chapterData = BattleChapterDataStore.getChapterMetadata(data.setMap);
            //elite function is not open
            if (data.levelID > 2000 && data.levelID < 3000)
            {
                string result;
                bool isOpen = FunctionDataStore.isFunctionOpen(28, PlayerDetailData.getCurrent().level, out result);
                if (!isOpen)
                {
                    Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("LevelNotOpen"));
                    return;
                }
            }

            //level open level
            if (PlayerDetailData.getCurrent().level < chapterData.openLevel)
            {
                Debug.Log("click level id and open level :: " + levelId + " :: " + chapterData.openLevel);
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, String.Format(Localization.Get("LevelAccess"), chapterData.openLevel));
                return;
            }

            StageData data2 = Singleton<DataManager>.Instance.getData<StageData>();

            // The level must have data in StageData, looked up with getLevelDataWithSplit.
            bool bOpen = data2.getLevelDataWithSplit(levelId) != null;
            if (!bOpen)
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("LevelNotOpen"));
                return;
            }

            // The chapter must be downloaded: mapId 5 gives (5 + 1) / 2 = 3, so owned chapter 3 or
            // later is needed.
            if ((chapterData.mapId + 1) / 2 > Singleton<DownloadManager>.Instance.GetLastOwnedChapterID())
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("LevelNotDownload"));
                return;
            }

            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.StageLevelPanel, data);
        }
        else if (levelId > 3000) // instance level
        {
            BattleLevelMetadata data = BattleLevelDataStore.getLevelMetadataWithId(levelId);
            BattleChapterMetadata chapterData = BattleChapterDataStore.getChapterMetadata(data.setMap);

            //instance function is not open
            int funcId = 0;
            if (chapterData.mapId >= 33 && chapterData.mapId <= 35)
            {
                funcId = 13;
            }
            else if (chapterData.mapId >= 36 && chapterData.mapId <= 37)
            {
                funcId = 3;
            }
            string result;
            bool isOpen = FunctionDataStore.isFunctionOpen(funcId, PlayerDetailData.getCurrent().level, out result);
            if (!isOpen)
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("LevelNotOpen"));
                return;
            }

            //level open level
            if (PlayerDetailData.getCurrent().level < data.levelOpenLevel)
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, String.Format(Localization.Get("LevelAccess"), data.levelOpenLevel));
                return;
            }

            StageData data2 = Singleton<DataManager>.Instance.getData<StageData>();

            // Instance levels are looked up by levelID with getLevelDataWithoutSplit.
            bool bOpen = data2.getLevelDataWithoutSplit(data.levelID) != null;
            if (!bOpen)
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("InstanceNotLastLevel"));
                return;
            }

            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.InstanceLevelPanel, data);
        }
    }
}
