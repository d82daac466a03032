/*
 * Shows two scrolling kill-rank lists, one per side, from the view data held in DataManager's
 * relic defend data. Init must run before OnOpen, because OnOpen fills the two pooled item lists
 * that Init creates. Each open reuses pooled rows in order, clones the hidden template for any
 * extra row, and hides surplus rows, so a pool never shrinks. After filling, both grids are
 * flagged for reposition and both scroll views are reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class RelicKillRankPanel : UIWindow
{
    public UIScrollView             SentinelScrollPanel;
    public UIGrid                   mSentinelGrid;
    public UIScrollView             ScourgeScollPanel;
    public UIGrid                   mScourgeGrid;
    public GameObject               mSentinelItemPref;
    public GameObject               mScourgeItemPref;

    private List<RelicKillRankItem> scourgeInstanceList;
    private List<RelicKillRankItem> sentinelInstanceList;
    private ViewKillRankData        mRankData;

    public override void Init()
    {
        scourgeInstanceList = new List<RelicKillRankItem>();
        sentinelInstanceList = new List<RelicKillRankItem>();
        // The templates stay hidden in the scene, so a clone made from one starts inactive and is
        // switched on right after creation.
        mSentinelItemPref.SetActive(false);
        mScourgeItemPref.SetActive(false);   
    }

    protected override void OnOpen(params object[] args)
    {
        // The window sits one depth above the main relic defend panel, and both scroll panels sit
        // one above the window, so the lists draw over its frame.
        myPanel.depth = Singleton<UIWindowManager>.Instance.GetWindowDepth(WindowID.ReliceDefendMainPanle) + 1;
        SentinelScrollPanel.GetComponent<UIPanel>().depth = myPanel.depth + 1;
        ScourgeScollPanel.GetComponent<UIPanel>().depth = myPanel.depth + 1;

        mRankData = Singleton<DataManager>.Instance.mRelicDefendData.mViewKillRankData;

        for (int i = 0; i < mRankData.ScourgeRankList.Count; i++)
        {
            if (i < scourgeInstanceList.Count)
            {
                RelicKillRankItem item = scourgeInstanceList[i];
                item.gameObject.SetActive(true);
                item.InitItem(mRankData.ScourgeRankList[i]); 
            }
            else
            {
                GameObject childObj = NGUITools.AddChild(mScourgeGrid.gameObject, mScourgeItemPref);
                childObj.SetActive(true);
                RelicKillRankItem item = childObj.GetComponent<RelicKillRankItem>();
                item.InitItem(mRankData.ScourgeRankList[i]); 
                scourgeInstanceList.Add(item);
            }
        }
        // Example: if eight rows were pooled by an earlier open and five ranks arrive now, the
        // rows at index 5, 6 and 7 are hidden but kept for reuse.
        if (scourgeInstanceList.Count > mRankData.ScourgeRankList.Count)
        {
            for (int i = mRankData.ScourgeRankList.Count; i < scourgeInstanceList.Count; i++)
            {
                scourgeInstanceList[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < mRankData.SentinelRankList.Count; i++)
        {
            if (i < sentinelInstanceList.Count)
            {
                RelicKillRankItem item = sentinelInstanceList[i];
                item.gameObject.SetActive(true);
                item.InitItem(mRankData.SentinelRankList[i]);
            }
            else
            {
                GameObject childObj = NGUITools.AddChild(mSentinelGrid.gameObject, mSentinelItemPref);
                childObj.SetActive(true);
                RelicKillRankItem item = childObj.GetComponent<RelicKillRankItem>();
                item.InitItem(mRankData.SentinelRankList[i]);
                sentinelInstanceList.Add(item);
            }
        }
        if (sentinelInstanceList.Count > mRankData.SentinelRankList.Count)
        {
            for (int i = mRankData.SentinelRankList.Count; i < sentinelInstanceList.Count; i++)
            {
                sentinelInstanceList[i].gameObject.SetActive(false);
            }
        }
        // repositionNow makes each grid lay out again on its next update, after the rows were
        // switched on or off above.
        mSentinelGrid.repositionNow = true;
        mScourgeGrid.repositionNow = true;
        SentinelScrollPanel.ResetPosition();
        ScourgeScollPanel.ResetPosition();
    }

    public void OnCloseButton()
    {
        CloseWindow();
    }
}
