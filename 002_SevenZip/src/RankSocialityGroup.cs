/*
 * Shows the sociality ranking as a single list, ten rows per page, using a pool of ten reused
 * RankScoreBattleItem rows. OpenGroup fetches RankSocialityData from DataManager and draws the
 * first page, and it must run before drags or buttons, which read that data. Dragging the scroll
 * panel past set heights moves a page forward or back. Clicking a row opens the sociality info
 * window for that entry's id.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankSocialityGroup : MonoBehaviour
{
    public UIScrollView mScrollView;
    public UIPanel mScrollPanel;
    public UIGrid mGrid;

    public GameObject mRankBaseItemPref;

    private int mCurrenPage = 0;
    private int pageCount = 10;

    private List<RankScoreBattleItem> mInstanceItemList = new List<RankScoreBattleItem>();

    /// <summary>
    /// Set by OnMyPositonButton so the next RefreshGroup scrolls to the player's row, after which
    /// it clears itself.
    /// </summary>
    private bool bMyPostion = false;
    private RankSocialityData mRankListData;

    void Awake()
    {
        for (int i = 0; i < pageCount; i++)
        {
            GameObject obj = NGUITools.AddChild(mGrid.gameObject, mRankBaseItemPref);
            obj.name = string.Format("RankBase{0}", i);
            RankScoreBattleItem item = obj.GetComponent<RankScoreBattleItem>();
            item.gameObject.SetActive(false);
            mInstanceItemList.Add(item);

        }
        mRankBaseItemPref.SetActive(false);

        mScrollView.onDragFinished += OnScrollDragOver;
    }

    private void RefreshGroup()
    {
        // Page p shows list indexes p×10 to p×10+9. Pooled rows beyond the list's end are hidden.
        int nOffset = mCurrenPage * this.pageCount;
        for (int i = 0; i < this.pageCount; i++)
        {
            if (i < this.mInstanceItemList.Count)
            {
                mInstanceItemList[i].gameObject.SetActive(true);

                if (nOffset + i < this.mRankListData.rankDataList.Count)
                {
                    mInstanceItemList[i].InitItemBySocialityRankData(this.mRankListData.rankDataList[nOffset + i]);
                    // The handler is assigned rather than added, so rows reused across pages never
                    // gather duplicate handlers.
                    mInstanceItemList[i].ClickItemEvent = ViewSocilityHandle;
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
            // Rank 37 gives slot (36 % 10) + 1 = 7, which becomes a vertical drag amount of 0.7.
            float nSetValue = (GetMyRank() - 1) % 10 + 1;
            nSetValue /= 10.0f;
            this.mScrollView.SetDragAmount(0.0f, nSetValue, false);
        }
    }

    public void OpenGroup()
    {
        this.gameObject.SetActive(true);

        mRankListData = Singleton<DataManager>.Instance.getData<RankSocialityData>();

        RefreshGroup();

        this.mScrollView.ResetPosition();
        mGrid.Reposition();
    }

    public void CloseGroup()
    {
        this.gameObject.SetActive(false);
    }

    public void OnScrollDragOver()
    {
        if (this.mScrollPanel.transform.localPosition.y > 380f)
        {
            int nValue = mCurrenPage + 1;
            nValue = Mathf.Max(nValue, 0);
            // Page indexes above 9 are refused, which caps browsing at 100 entries. A page
            // starting at or past the list's end is refused as well.
            if (nValue > 9)
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("MaxRank"));
            }
            else if (nValue * this.pageCount >= this.mRankListData.rankDataList.Count)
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
            // Going back from page 0 stays on page 0.
            nValue = Mathf.Max(nValue, 0);
            mCurrenPage = nValue;
            RefreshGroup();
        }
    }

    void ViewSocilityHandle(long pSocialityId)
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.SocialityViewInfoPanel, pSocialityId);
    }

    #region 按钮事件
	//我的位置
    public void OnMyPositonButton()
    {
        if (GetMyRank() == -1)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("NotInRank"));
            return;
        }

        this.bMyPostion = true;
        int tRank = GetMyRank();

        // Rank 37 gives page (36 / 10) = 3, counting from 0.
        int nGroupRange = ((tRank - 1) / 10);
        this.mCurrenPage = nGroupRange;       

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

        long tMyID = PlayerDetailData.getCurrent().guildID;

        // Returns the Rank of the first entry whose SocialityID equals the player's guildID, or -1
        // if there is none.
        foreach (BaseRankSocialityData tData in mRankListData.rankDataList)
        {
            if (tData.SocialityID == tMyID)
            {
                tMyRank = tData.Rank;
                break;
            }
        }

        return tMyRank;
    }
}
