/*
 * Shows the arena ranking ten entries per page, up to ten pages, inside a scroll view. Every page
 * change goes through requestData. It draws a page at once from pageRankMap if the page is already
 * there. Otherwise it queues the page and sends a request, and CompeteRankDataHandle caches the
 * reply. RefreshPanel refills a pool of reusable row items, adding or hiding rows to match the
 * page. Dragging past the scroll panel's limits and the top and my-position buttons change
 * mCurrenPage and call requestData.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CompeteRankPanel : UIWindow {

    public TweenScale mTweenScale;
    public UIPanel mScrollPanel;
    public UIGrid mGrid;
    
    GameObject mRankItemPref;
    /// <summary>
    /// Row pool: rows are created once and reused across pages, and are destroyed only when the
    /// window closes.
    /// </summary>
    List<CompeteRankItem> mInstanceList;

    int mCurrenPage = 1;

    /// <summary>
    /// Cache from page number to that page's entries. The first list stored for a page is kept, and
    /// the cache is emptied on every open.
    /// </summary>
    Dictionary<int, List<RankData>> pageRankMap = new Dictionary<int, List<RankData>>();

    /// <summary>
    /// Page numbers of requests still waiting for a reply, in send order. The handler takes the
    /// front of this queue, so pairing relies on replies coming back in send order.
    /// </summary>
    Queue<int> mPendingPages = new Queue<int>();

    CompeteRankData mCompeteRankData;
    UIScrollView mScrollView;
    PlayerCompeteData mCompeteData;

    /// <summary>
    /// Set by the top and my-position buttons so the next refresh scrolls back to the start;
    /// cleared once applied.
    /// </summary>
    bool bReseptScroll = false;
    /// <summary>
    /// Set by the my-position button so the next refresh also scrolls the player's own row into
    /// view.
    /// </summary>
    bool mMyPostion = false;

    public override void Init()
    {
        mInstanceList = new List<CompeteRankItem>();
        mRankItemPref = Resources.Load("UIs/Compete/RankItem") as GameObject;
        AddEventHandler(CompeteEvent.CompeteRankDataResponse.ToString(), CompeteRankDataHandle);
        mScrollView = mScrollPanel.GetComponent<UIScrollView>();
        // The end of a drag drives paging through OnDragScrollFinish.
        mScrollView.onDragFinished = OnDragScrollFinish;
    }

    protected override void OnOpen(params object[] args)
    {
        mScrollPanel.depth = myPanel.depth + 1;
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
        mCurrenPage = 1;
        // Emptying the cache makes each opening fetch fresh pages rather than showing those from
        // the last visit.
        pageRankMap.Clear();

        requestData(mCurrenPage);
    }

    void CompeteRankDataHandle(params object[] args)
    {
        mCompeteRankData = Singleton<DataManager>.Instance.getData<CompeteRankData>();
        // The response is filed under the page of the oldest pending request, and shown only if
        // that page is still the current one.
        int page = mPendingPages.Count > 0 ? mPendingPages.Dequeue() : mCurrenPage;
        if (!pageRankMap.ContainsKey(page))
        {
            pageRankMap.Add(page,mCompeteRankData.RankDataList);
        }
        if (page == mCurrenPage)
        {
            RefreshPanel(mCurrenPage);
        }
    }

    void RefreshPanel(int page)
    {
        mCompeteData = Singleton<DataManager>.Instance.getData<PlayerCompeteData>();
        List<RankData> rankDataList = new List<RankData>();
        pageRankMap.TryGetValue(mCurrenPage, out rankDataList);
        // When the page has at least as many entries as the pool, every pooled row is refilled and
        // new rows are created for the rest. Otherwise the surplus pooled rows are hidden: a pool
        // of 10 and a page of 4 refills rows 0 to 3 and hides rows 4 to 9.
        if (rankDataList.Count >= mInstanceList.Count)
        {
            for (int i = 0; i < rankDataList.Count; i++)
            {
                if (i < mInstanceList.Count)
                {
                    mInstanceList[i].gameObject.SetActive(true);
                    mInstanceList[i].GetComponent<CompeteRankItem>().InitItem(rankDataList[i], mCompeteData.ArenaData.Rank);
                    // Names rankItem100, rankItem101 and so on share one width, so name order
                    // matches list order.
                    mInstanceList[i].name = string.Format("rankItem{0}", 100 + i);
                }
                else
                {
                    GameObject tItem = NGUITools.AddChild(mGrid.gameObject, mRankItemPref);
                    var rankItem = tItem.GetComponent<CompeteRankItem>();
                    rankItem.name = string.Format("rankItem{0}", 100 + i);
                    rankItem.InitItem(rankDataList[i], mCompeteData.ArenaData.Rank);
                    mInstanceList.Add(rankItem);
                }
            }
        }
        else
        {
            for (int i = 0; i < mInstanceList.Count; i++)
            {
                if (i < rankDataList.Count)
                {
                    mInstanceList[i].gameObject.SetActive(true);
                    mInstanceList[i].GetComponent<CompeteRankItem>().InitItem(rankDataList[i], mCompeteData.ArenaData.Rank);
                }
                else
                {
                    mInstanceList[i].gameObject.SetActive(false);
                }
            }
        }
        mGrid.Reposition();

        if (bReseptScroll)
        {
            bReseptScroll = false;
            mScrollView.ResetPosition();
        }

        if (mMyPostion)
        {
            mMyPostion = false;
            // Resetting first makes the drag amount apply from the top. The player's place within
            // the page becomes a fraction: rank 25 gives (24 % 10) + 1 = 5, so 0.5, and rank 30
            // gives 10, so 1.0, the bottom.
            mScrollView.ResetPosition();
            int pos = (((mCompeteData.ArenaData.Rank - 1) % 10) + 1);
            float mPosY = (float)pos / 10;
            mScrollView.SetDragAmount(0, mPosY, false);
        }
    }

    public void OnCloseButton()
    {
        // Closing waits for the reverse scale tween, then CloseWindow runs from the tween's
        // finished callback. OnOpen clears that callback so it doesn't fire when the window opens.
        mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();
    }

    public void OnTopButton()
    {
        bReseptScroll = true;
        requestData(1);
    }

    public void OnMyPosButton()
    {
        bReseptScroll = true;
        mMyPostion = true;
        // Only ranks 1 to 100 exist in the list (10 pages of 10), so a higher rank gets a tip
        // instead of a page change.
        if(mCompeteData.ArenaData.Rank>100)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("NotInRank"));
        }
        else
        {
            // Page of a rank at ten per page: rank 25 gives 24 / 10 + 1 = 3, and rank 10 gives 1.
            int page = (mCompeteData.ArenaData.Rank - 1) / 10 + 1;
            mCurrenPage = page;
            requestData(page);
        }
    }

    public void OnDragScrollFinish()
    {
        // A drag that leaves the panel above 525 units asks for the next page, and one below -100
        // asks for the previous page. Anything in between does nothing.
        if (mScrollPanel.transform.localPosition.y > 525f)
        {
            //向上推
            int page = mCurrenPage + 1;
            if (page == 1)
            {
                return;
            }
            page = Mathf.Max(page, 1);
            // Page 11 and beyond are refused with a tip and the current page stays.
            if (page > 10)
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("MaxRank"));
            }
            else
            {
                mCurrenPage = page;
                requestData(mCurrenPage);
            }
        }
        else if (mScrollPanel.transform.localPosition.y < -100f)
        {
            int page = mCurrenPage - 1;
            // Clamped at 1, so dragging down on the first page asks for page 1 again, which the
            // cache serves directly.
            page = Mathf.Max(page, 1);
            mCurrenPage = page;
            requestData(mCurrenPage);
        }
    }

    protected override void OnClose()
    {
        // Rows are destroyed on close, so the next open builds them again from the prefab.
        ClearInstanceList();
    }

    private void ClearInstanceList()
    {
        foreach (CompeteRankItem tItem in mInstanceList)
        {
            Destroy(tItem.gameObject);
        }
        mInstanceList.Clear();
    }

    private void requestData(int page)
    {
        //如果已经上传过该信息就不要重新再请求
        if(pageRankMap.ContainsKey(page))
        {
            mCurrenPage = page;
            RefreshPanel(page);
        }
        else
        {
            mCurrenPage = page;
            // The page is queued before the request goes out, so the response handler can tell
            // which page the reply belongs to. The page size of 10 matches the paging math above.
            mPendingPages.Enqueue(page);
            CompeteRankData.RequestRankData(page, 10);
        }
    }
}
