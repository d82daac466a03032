/*
 * Window that pages the owned hero cards five at a time across three HeroPage objects that rotate
 * like a carousel. A position tab filters the cards, RefreshPanel splits the result into numbered
 * pages, and SetPageList fills the centred page and its two neighbours. A swipe starts a turn
 * animation on all three pages. Each page reports back through PageFinishMove, and input is
 * accepted again only after all three have finished. OpenCamera shows only the current page's hero
 * models. The tab and page are stored in HeroMainPanelMark so a later open can restore them.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroListPanel : UIWindow
{

    /// <summary>
    /// Owned hero cards, read from HeroCardData on every open.
    /// </summary>
    private List<HeroCardUnitData> mAllHeroList;
    /// <summary>
    /// Maps each page number to the cards on that page (up to five). Keys run from 0 to page count
    /// - 1.
    /// </summary>
    private Dictionary<int, List<HeroCardUnitData>> mShowHeroList;

    public GameObject PageListRoot;
    public HeroPage PrePage;
    public HeroPage MiddlePage;
    public HeroPage NextPage;

    public UISprite TipsSprite;
    
    public TabView tabView;
    public PagePoint mPagePoint;

    private int mCurrentPage = 0;
    private int mTotalPage;
    /// <summary>
    /// Cards per page. The last page may hold fewer.
    /// </summary>
    private int PAGE_COUNT = 5;
    /// <summary>
    /// Which of the three pages is centred. The role moves between them as pages turn.
    /// </summary>
    private HeroPage mCenterPage;
    private float bRation;
    /// <summary>
    /// True from the start of a turn until all three pages report finishing. Swipes are ignored
    /// meanwhile.
    /// </summary>
    private bool bIsMoving;
    private bool bPreMoveOver;
    private bool bMidMoveOver;
    private bool bNextMoveOver;

    public override void Init()
    {
        base.Init();
        mShowHeroList = new Dictionary<int, List<HeroCardUnitData>>();
        // All three pages report to the same handler, which tells them apart by reference.
        PrePage.mDelegate = PageFinishMove;
        MiddlePage.mDelegate = PageFinishMove;
        NextPage.mDelegate = PageFinishMove;
    }

    protected override void OnOpen(params object[] args)
    {
        Singleton<UIWindowManager>.Instance.worldUIInstance.RecoveryResourceBar();
        // The subscription is added on each open and removed in OnClose, so one handler is active
        // per open window.
        tabView.chooseEvent += chooseTab;


        mAllHeroList = Singleton<DataManager>.Instance.getData<HeroCardData>().mHeroCardList;
        
        // The middle page becomes the centre only when none is set yet. Later opens keep whichever
        // page was centred.
        if(mCenterPage == null)
        {
            mCenterPage = MiddlePage;
        }

        // With a saved mark, the saved tab and page are restored. chooseTab clamps the page to the
        // filtered page count and stores it back into the mark before SetPageList reads it.
        if (HeroMainPanelMark.GetInstance().BMark)
        {
           
            tabView.setChoosedTab(HeroMainPanelMark.GetInstance().HeroListPos);
            mCurrentPage = HeroMainPanelMark.GetInstance().Page;
            chooseTab(HeroMainPanelMark.GetInstance().HeroListPos);
            SetPageList(HeroMainPanelMark.GetInstance().Page,mCenterPage);
            ResetPagePosition(mCenterPage);
        }
        else
        {
            tabView.setChoosedTab(0);
            chooseTab(0);
        }

        bIsMoving = false;


        // Screens wider than the split ratio show the pages at full size; narrower screens scale
        // them to 85%.
        if ((float)Screen.width / (float)Screen.height > UsefulMath.getSplitRatio())
        {
            PageListRoot.transform.localScale = Vector3.one;
        }
        else
        {
            PageListRoot.transform.localScale = 0.85f * Vector3.one;
        }
    }

    protected override void OnFocusIn()
    {
        Singleton<UIWindowManager>.Instance.worldUIInstance.RecoveryResourceBar();
        if (tabView != null)
        {
            // Regaining focus rebuilds the pages for the current tab.
            chooseTab(tabView.GetCurrentIndex());
        }
    }

    void SetPageList(int pCurPage,HeroPage pCenterPage)
    {
        // The page is saved here, so every page change is remembered for the next open.
        HeroMainPanelMark.GetInstance().Page = pCurPage;

        //CallPage
        if(pCenterPage == MiddlePage)
        {
            // An out-of-range page gives null data, which InitPage receives for a missing
            // neighbour at either end.
            List<HeroCardUnitData> data = (pCurPage >= 0 && pCurPage < mShowHeroList.Count) ? mShowHeroList[pCurPage] : null;
            MiddlePage.InitPage(data);

            data = (pCurPage - 1 >= 0 && pCurPage - 1 < mShowHeroList.Count) ? mShowHeroList[pCurPage - 1] : null;
            PrePage.InitPage(data);
            // When there is no previous page (page 0), the previous slot takes page +2 if it
            // exists. For example, on page 0 of 4 pages it holds page 2.
            if(data == null )
            {
                if(pCurPage + 2 < mShowHeroList.Count)
                {
                    PrePage.InitPage(mShowHeroList[pCurPage + 2]);
                }
            }

            data = (pCurPage + 1 >= 0 && pCurPage + 1 < mShowHeroList.Count) ? mShowHeroList[pCurPage + 1] : null;
            NextPage.InitPage(data);
        }
        else if(pCenterPage == PrePage)
        {
            // With PrePage centred, MiddlePage sits to its right and NextPage to its left,
            // matching ResetPagePosition. So the following page goes to MiddlePage and the
            // previous page to NextPage.
            List<HeroCardUnitData> data = (pCurPage >= 0 && pCurPage < mShowHeroList.Count) ? mShowHeroList[pCurPage] : null;
            PrePage.InitPage(data);
            data = (pCurPage - 1 >= 0 && pCurPage - 1 < mShowHeroList.Count) ? mShowHeroList[pCurPage - 1] : null;
            NextPage.InitPage(data);
            data = (pCurPage + 1 >= 0 && pCurPage + 1 < mShowHeroList.Count) ? mShowHeroList[pCurPage + 1] : null;
            MiddlePage.InitPage(data);
        }
        else if(pCenterPage == NextPage)
        {
            // With NextPage centred, PrePage sits to its right and holds the following page, and
            // MiddlePage holds the previous page.
            List<HeroCardUnitData> data = (pCurPage >= 0 && pCurPage < mShowHeroList.Count) ? mShowHeroList[pCurPage] : null;
            NextPage.InitPage(data);
            data = (pCurPage - 1 >= 0 && pCurPage - 1 < mShowHeroList.Count) ? mShowHeroList[pCurPage - 1] : null;
            MiddlePage.InitPage(data);
            data = (pCurPage + 1 >= 0 && pCurPage + 1 < mShowHeroList.Count) ? mShowHeroList[pCurPage + 1] : null;
            PrePage.InitPage(data);
        }

        mPagePoint.SetPageTip(pCurPage, mShowHeroList.Count);
    }


    public void OnCloseButton()
    {
        RaiseEvent(MainCastleUIEvent.RefreshTips.ToString());
        CloseWindow();
    }


    private List<HeroCardUnitData> GetPosHeroList(HeroPosition Position)
    {
        List<HeroCardUnitData> posedList = new List<HeroCardUnitData>();

        foreach (var heroCard in mAllHeroList)
        {
            // Each card's static hero data is looked up to compare its position with the requested
            // one.
            if (HeroDataStore.getDataByHeroID(heroCard.heroBaseData.heroId).heroPosition == (int)Position)
                posedList.Add(heroCard);
        }

        return posedList;
    }

    private void RefreshPanel(List<HeroCardUnitData> pShowHeroList)
    {
        mShowHeroList.Clear();
        // The page count rounds up. For example, 12 cards give 12/5 = 2 full pages plus a
        // remainder of 2, so 3 pages.
        int count = pShowHeroList.Count / PAGE_COUNT;
        mTotalPage = pShowHeroList.Count - count * PAGE_COUNT > 0 ? count + 1 : count;

       
        for (int i = 0; i < mTotalPage; i++)
        {
            List<HeroCardUnitData> data = new List<HeroCardUnitData>();
            int emptyPos = PAGE_COUNT;
            if (i == mTotalPage - 1)
            {
                // The last page takes the remainder, or a full 5 when the count divides evenly.
                // For example, with 12 cards, page 2 takes 2 cards starting at index 10.
                emptyPos = ((pShowHeroList.Count % PAGE_COUNT) == 0) ? 5 : (pShowHeroList.Count % PAGE_COUNT);
            }
            data.AddRange(pShowHeroList.GetRange(i * PAGE_COUNT, emptyPos));

            mShowHeroList.Add(i, data);
        }

        //recheck
        if (mCurrentPage > mShowHeroList.Count - 1)
        {
            mCurrentPage = mShowHeroList.Count - 1;
        }

        if(mCurrentPage < 0)
        {
            mCurrentPage = 0;
        }

        // Models are switched before the pages are filled, so only the current page's heroes are
        // visible.
        OpenCamera(mCurrentPage);

        SetPageList(mCurrentPage, mCenterPage);
        ResetPagePosition(mCenterPage);
        TipsSprite.gameObject.SetActive(ViewHandBookData.BShowHandBookTips());
    }

    private void chooseTab(int pIndex)
    {
        if (pIndex == 0)
        {
            RefreshPanel(mAllHeroList);
        }
        else if (pIndex == 1)
        {
            RefreshPanel(GetPosHeroList(HeroPosition.Front));
        }
        else if (pIndex == 2)
        {
            RefreshPanel(GetPosHeroList(HeroPosition.Center));
        }
        else if (pIndex == 3)
        {
            RefreshPanel(GetPosHeroList(HeroPosition.Back));
        }

        // The chosen index is stored even if it is outside 0 to 3, although such an index redraws
        // nothing.
        HeroMainPanelMark.GetInstance().HeroListPos = pIndex;
    }


    public void OnEnable()
    {
        FingerGestures.OnSwipe += SwipeEventHandler;
        // Before the first open mCenterPage is null, so no page is moved and all three pages hide
        // their units.
        ResetPagePosition(mCenterPage);
    }

    public void OnDisable()
    {
        FingerGestures.OnSwipe -= SwipeEventHandler;
        // When the window is disabled, every owned hero's card camera is turned off and any active
        // model is hidden.
        if(Singleton<ModelInstanceMgr>.Instance != null)
        {
            foreach (HeroCardUnitData heroCard in mAllHeroList)
            {
                Singleton<ModelInstanceMgr>.Instance.SetCardCamera(heroCard.heroBaseData.heroId, false);
                GameObject go = Singleton<ModelInstanceMgr>.Instance.TryGetModel(heroCard.heroBaseData.heroId);
                if (go != null && go.activeSelf)
                    go.SetActive(false);
            }
        }

    }




    public void MoveNextPage()
    {
        // All three finish flags are cleared, so PageFinishMove waits for every page again.
        bIsMoving = true;
        bPreMoveOver = false;
        bMidMoveOver = false;
        bNextMoveOver = false;

        // Moving forward, the page to the right of the centre becomes the new centre. The old and
        // new centres show units during the turn, and the page that wraps around is hidden.
        if (mCenterPage == PrePage)
        {
            PrePage.ShowUnits(true);
            MiddlePage.ShowUnits(true);
            NextPage.ShowUnits(false);
            mCenterPage = MiddlePage;
        }
        else if (mCenterPage == MiddlePage)
        {
            MiddlePage.ShowUnits(true);
            NextPage.ShowUnits(true);
            PrePage.ShowUnits(false);
            mCenterPage = NextPage;
        }
        else if (mCenterPage == NextPage)
        {
            NextPage.ShowUnits(true);
            PrePage.ShowUnits(true);
            MiddlePage.ShowUnits(false);
            mCenterPage = PrePage;
        }

        PrePage.TurnLeft();
        MiddlePage.TurnLeft();
        NextPage.TurnLeft();
    }

    public void MovePrePage()
    {
        bIsMoving = true;
        bPreMoveOver = false;
        bMidMoveOver = false;
        bNextMoveOver = false;

        // Moving back, the page to the left becomes the new centre, and the page on the right,
        // which wraps around, is hidden.
        if (mCenterPage == PrePage)
        {
            PrePage.ShowUnits(true);
            NextPage.ShowUnits(true);
            MiddlePage.ShowUnits(false);
            mCenterPage = NextPage;
        }
        else if (mCenterPage == MiddlePage)
        {
            MiddlePage.ShowUnits(true);
            PrePage.ShowUnits(true);
            NextPage.ShowUnits(false);
            mCenterPage = PrePage;
        }
        else if (mCenterPage == NextPage)
        {
            MiddlePage.ShowUnits(true);
            NextPage.ShowUnits(true);
            PrePage.ShowUnits(false);
            mCenterPage = MiddlePage;
        }

        PrePage.TurnRight();
        MiddlePage.TurnRight();
        NextPage.TurnRight();
    }

    private void PageFinishMove(HeroPage pPage)
    {
        if (pPage == PrePage)
        {
            bPreMoveOver = true;
        }

        if (pPage == MiddlePage)
        {
            bMidMoveOver = true;
        }

        if (pPage == NextPage)
        {
            bNextMoveOver = true;
        }

        // The move ends only when all three pages have reported. A repeated report from one page
        // cannot end it early.
        bIsMoving = !(bPreMoveOver && bMidMoveOver && bNextMoveOver);

        if(!bIsMoving)
        {
            ResetPagePosition(mCenterPage);
        }
    }

    void ResetPagePosition( HeroPage pCenterPage)
    {
        // Pages sit 1136 units apart: the centre at 0, the page after it at +1136 and the page
        // before it at -1136. The order cycles Pre, Middle, Next, Pre.
        if (pCenterPage == PrePage)
        {
            PrePage.transform.localPosition = Vector3.zero;
            MiddlePage.transform.localPosition = new Vector3(1136, 0, 0);
            NextPage.transform.localPosition = new Vector3(-1136, 0, 0);
        }
        else if (pCenterPage == MiddlePage)
        {
            MiddlePage.transform.localPosition = Vector3.zero;
            NextPage.transform.localPosition = new Vector3(1136, 0, 0);
            PrePage.transform.localPosition = new Vector3(-1136, 0, 0);
        }
        else if (pCenterPage == NextPage)
        {
            NextPage.transform.localPosition = Vector3.zero;
            PrePage.transform.localPosition = new Vector3(1136, 0, 0);
            MiddlePage.transform.localPosition = new Vector3(-1136, 0, 0);
        }

        // Once at rest, only the centred page shows its units.
        PrePage.ShowUnits(pCenterPage == PrePage);
        MiddlePage.ShowUnits(pCenterPage == MiddlePage);
        NextPage.ShowUnits(pCenterPage == NextPage);
    }


    public void SwipeEventHandler(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
    {
        // Swipes during a turn are dropped, so the centre cannot change mid-animation.
        if (bIsMoving)
        {
            return;
        }

        // A left swipe goes forward. The turn starts first, then the page number advances, the new
        // centre and its neighbours are filled, and the models are switched.
        if (direction == FingerGestures.SwipeDirection.Left)
        {
            if (mCurrentPage < mTotalPage - 1)
            {   
                MoveNextPage();

                mCurrentPage++;
                SetPageList(mCurrentPage,mCenterPage);
                OpenCamera(mCurrentPage);
            }
            else
            {
                // On the last page, a tip window opens instead of a turn.
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("LastPage"));
            }
        }
        else if (direction == FingerGestures.SwipeDirection.Right)
        {
            if (mCurrentPage > 0)
            {
                MovePrePage();
                mCurrentPage--;
                SetPageList(mCurrentPage,mCenterPage);
                OpenCamera(mCurrentPage);
            }
            else
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("FirstPage"));

            }
        }
    }

    protected override void OnClose()
    {
        base.OnClose();
        Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(ResourceType.None);
        // Removes the tab handler added in OnOpen.
        tabView.chooseEvent -= chooseTab;
    }


    public void OnHandBookButton()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.HandBookListPanel);
    }

    /// <summary>
    /// Concatenates every page's cards into one new list, visiting pages in the dictionary's
    /// enumeration order.
    /// </summary>
    public List<HeroCardUnitData> GetShowHeroList()
    {
        List<HeroCardUnitData> showHeroList = new List<HeroCardUnitData>();
        foreach (int heroId in mShowHeroList.Keys)
        {
            showHeroList.AddRange(mShowHeroList[heroId]);
        }
        return showHeroList;
    }

    private void OpenCamera(int pCurrentPage)
    {
        // Every owned hero's camera and model is turned off first, then only the current page's
        // are turned on. This keeps models from other pages or tabs hidden.
        foreach (HeroCardUnitData heroCard in mAllHeroList)
        {
            Singleton<ModelInstanceMgr>.Instance.SetCardCamera(heroCard.heroBaseData.heroId, false);
            GameObject go = Singleton<ModelInstanceMgr>.Instance.TryGetModel(heroCard.heroBaseData.heroId);
            if (go != null)
                go.SetActive(false);
        }

        // With no pages, the method only repositions. Otherwise pCurrentPage must be an existing
        // key.
        if (mShowHeroList.Count > 0)
        {
            foreach (HeroCardUnitData heroCard in mShowHeroList[pCurrentPage])
            {
                Singleton<ModelInstanceMgr>.Instance.SetCardCamera(heroCard.heroBaseData.heroId, true);
                GameObject go = Singleton<ModelInstanceMgr>.Instance.TryGetModel(heroCard.heroBaseData.heroId);
                if (go != null)
                    go.SetActive(true);
            }
        }

        Singleton<ModelInstanceMgr>.Instance.RepositionHeroPosition();
    }

}
