/*
 * Shows the score-battle ranking in five tabbed groups, ten rows per page, using a fixed pool of
 * ten RankScoreBattleItem rows. OpenGroup fetches ScoreBattleRankListData from DataManager, and it
 * must run before any tab change, drag or button, because RefreshGroup and the rank lookups read
 * it. Dragging the scroll panel past set heights moves one page forward or back. OnMyPositonButton
 * finds which group holds the player's guild, switches to that tab and page, and scrolls to the
 * guild's row.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankScoreBattleGroup : MonoBehaviour
{
    public UIScrollView mScrollView;
    public UIPanel mScrollPanel;
    public UIGrid mGrid;
    public TabView mTableView;

    public GameObject mRankBaseItemPref;

    private int mCurrenPage = 0;
    /// <summary>
    /// Rows per page and also the size of the item pool built in Awake.
    /// </summary>
    private int pageCount = 10;

    private List<RankScoreBattleItem> mInstanceItemList = new List<RankScoreBattleItem>();
    private List<ScoreBattleRankData> mRankDataList = new List<ScoreBattleRankData>();

    /// <summary>
    /// Set only by OnMyPositonButton. It tells the next RefreshGroup to scroll to the player's row
    /// and then clears itself.
    /// </summary>
    private bool bMyPostion = false;
    private ScoreBattleRankListData mRankListData;

    void Awake()
    {
        // Builds the ten pooled rows under the grid once. The prefab itself is then hidden so it
        // never shows as a row.
        for (int i = 0; i < pageCount; i++)
        {
            GameObject obj = NGUITools.AddChild(mGrid.gameObject, mRankBaseItemPref);
            obj.name = string.Format("RankBase{0}", i);
            RankScoreBattleItem item = obj.GetComponent<RankScoreBattleItem>();
            item.gameObject.SetActive(false);
            mInstanceItemList.Add(item);
        
        }
        mRankBaseItemPref.SetActive(false);

        mTableView.chooseEvent += ChooseSingleGroup;

        mScrollView.onDragFinished += OnScrollDragOver;
    }

    public void ChooseSingleGroup(int index)
    {
        // Switching tabs returns to the first page, unless a my-position jump is pending, in which
        // case the page chosen for it is kept.
        if (!this.bMyPostion)
        {
            mCurrenPage = 0;
        }
        RefreshGroup();
        mScrollView.ResetPosition();
        mGrid.Reposition();
    }

    public void OpenGroup()
    {
        this.gameObject.SetActive(true);

        mRankListData = Singleton<DataManager>.Instance.getData<ScoreBattleRankListData>();

        RefreshGroup();

        this.mScrollView.ResetPosition();
        mGrid.Reposition();
    }

    public void CloseGroup()
    {
        this.gameObject.SetActive(false);
    }

    private void RefreshGroup()
    {
        int tGrpupIndex = this.mTableView.GetCurrentIndex();
        // Tab indexes 0 to 4 map to the five group lists. Any other index leaves the previously
        // selected list in place.
        switch (tGrpupIndex)
        {
            case 0:
                this.mRankDataList = mRankListData.Group5List;
                break;
            case 1:
                this.mRankDataList = mRankListData.Group10List;
                break;
            case 2:
                this.mRankDataList = mRankListData.Group15List;
                break;
            case 3:
                this.mRankDataList = mRankListData.Group20List;
                break;
            case 4:
                this.mRankDataList = mRankListData.Group25List;
                break;
        }

        // Page p shows entries p×10 to p×10+9. For example, page 2 shows list indexes 20 to 29,
        // and pooled rows past the end of the list are hidden.
        int nOffset = mCurrenPage * this.pageCount;
        for (int i = 0; i < this.pageCount; i++)
        {
            if (i < this.mInstanceItemList.Count)
            {
                mInstanceItemList[i].gameObject.SetActive(true);

                if (nOffset + i < this.mRankDataList.Count)
                {
                   
                    mInstanceItemList[i].InitItemByScoreBattleData(this.mRankDataList[nOffset + i]);

                }
                else
                {
                    mInstanceItemList[i].gameObject.SetActive(false);
                }

            }
        }

        if (this.bMyPostion == true)
        {
            this.bMyPostion = false;
            this.mScrollView.ResetPosition();
            // Converts the rank to its 1-based slot within the page, as a fraction of ten. Rank 23
            // gives (22 % 10) + 1 = 3, so the vertical drag amount is 0.3.
            float nSetValue = (GetMyRank() - 1) % 10 + 1;
            nSetValue /= 10.0f;
            this.mScrollView.SetDragAmount(0.0f, nSetValue, false);
        }
    }

    public void OnScrollDragOver()
    {
        // Dragging the panel above y 380 asks for the next page. Page indexes above 9 are refused,
        // which caps browsing at 100 entries, and so is a page whose first index is at or past the
        // list's end.
        if (this.mScrollPanel.transform.localPosition.y > 380f)
        {
            int nValue = mCurrenPage + 1;
            nValue = Mathf.Max(nValue, 0);
            if (nValue > 9)
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("MaxRank"));
            }
            else if (nValue * this.pageCount >= this.mRankDataList.Count)
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("LastPage"));
            }
            else
            {
                mCurrenPage = nValue;
                RefreshGroup();
            }
        }
        else if (this.mScrollPanel.transform.localPosition.y < -80f)
        {
            int nValue = mCurrenPage - 1;
            nValue = Mathf.Max(nValue, 0);
            mCurrenPage = nValue;
            RefreshGroup();
        }
    }

    #region 按钮事件
	//我的位置
    public void OnMyPositonButton()
    {
        // -1 means the player's guild appears in none of the groups.
        if (GetMyRank() == -1)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("NotInRank"));
            return;
        }

        this.bMyPostion = true;
        int tRank = GetMyRank();

        // Integer division gives the zero-based page. Ranks 1 to 10 map to page 0, and rank 23
        // maps to page 2.
        int nGroupRange = ((tRank - 1) / 10);
        this.mCurrenPage = nGroupRange;

        int nGroup = GetMySocialityGroup();
        this.mTableView.setChoosedTab(nGroup);

        this.RefreshGroup();
    }
    // 返回排行榜头部   

    public void OnTopPositionButton()
    {
        this.mCurrenPage = 0;
        RefreshGroup();
        mGrid.Reposition();
        mScrollView.ResetPosition();
    }

    #endregion

    private int GetMyRank()
    {
        int tMyRank = -1;
        // The player's guildID is compared with each entry's allianceID.
        long tMyID = PlayerDetailData.getCurrent().guildID;      

        List<ScoreBattleRankData> tRankList = new List<ScoreBattleRankData>();

        // If no group contains the guild, tRankList stays the empty list and -1 is returned.
        int nGroup = GetMySocialityGroup();

        switch (nGroup)
        {
            case 0:
                tRankList = mRankListData.Group5List;
                break;
            case 1:
                tRankList = mRankListData.Group10List;
                break;
            case 2:
                tRankList = mRankListData.Group15List;
                break;
            case 3:
                tRankList = mRankListData.Group20List;
                break;
            case 4:
                tRankList = mRankListData.Group25List;
                break;
        }

        foreach (ScoreBattleRankData tData in tRankList)
        {
            if (tData.allianceID == tMyID)
            {
                tMyRank = tData.Rank;
                break;
            }
        }

        return tMyRank;
    }

    private int GetMySocialityGroup()
    {
        int nGroup = -1;
        long tMyID = PlayerDetailData.getCurrent().guildID;

        foreach (ScoreBattleRankData tData in mRankListData.Group5List)
        {
            if (tData.allianceID == tMyID)
            {
                nGroup = 0;
                break;
            }
        }

        foreach (ScoreBattleRankData tData in mRankListData.Group10List)
        {
            if (tData.allianceID == tMyID)
            {
                nGroup = 1;
                break;
            }
        }

        foreach (ScoreBattleRankData tData in mRankListData.Group15List)
        {
            if (tData.allianceID == tMyID)
            {
                nGroup = 2;
                break;
            }
        }

        foreach (ScoreBattleRankData tData in mRankListData.Group20List)
        {
            if (tData.allianceID == tMyID)
            {
                nGroup = 3;
                break;
            }
        }

        foreach (ScoreBattleRankData tData in mRankListData.Group25List)
        {
            if (tData.allianceID == tMyID)
            {
                nGroup = 4;
                break;
            }
        }

        return nGroup;
    }
}
