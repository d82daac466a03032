/*
 * Lists the player's arena defence battles, newest first. Opening clears old rows and requests the
 * log. When the log response event fires, RefreshPanel copies the battle list, sorts it and adds
 * one FightLogItem row per battle to the grid. Rows are destroyed again on close.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightLogPanel : UIWindow {

    public TweenScale mTweenScale;
    public UIPanel mScrollPanel;
    public UIGrid mGrid;

    GameObject mFightItemPref;
    List<GameObject> mInstanceList;

    DefendLogData mDefendLogData;

    public UIScrollView mScrollView;

    public override void Init()
    {
        mInstanceList = new List<GameObject>();
        mFightItemPref = Resources.Load("UIs/Compete/FightLogItem") as GameObject;
        AddEventHandler(CompeteEvent.FightLogResponse.ToString(), RefreshPanel);
    }

    public void OnCloseButton()
    {
        mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();
    }

    protected override void OnOpen(params object[] args)
    {
        // Clearing on open as well as on close keeps rows from an earlier visit from piling up
        // under the new ones.
        ClearInstance();
        mScrollPanel.depth = myPanel.depth + 1;
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
        DefendLogData.RequestDefendLogData();
    }

    private void RefreshPanel(params object[] args)
    {
        mDefendLogData = Singleton<DataManager>.Instance.getData<DefendLogData>();
        List<BattleData> tDataList = new List<BattleData>();
        // Sorting a copy leaves the data object's BattleDataList order unchanged.
        tDataList.AddRange(mDefendLogData.BattleDataList);
        // Descending order: the larger BattleTime sorts first, and equal times compare as 0.
        tDataList.Sort((left, right) =>
        {
            if (left.BattleTime < right.BattleTime)
            {
                return 1;
            }
            else if (left.BattleTime == right.BattleTime)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        });
        for (int i = 0; i < tDataList.Count; i++)
        {

            GameObject tItem = NGUITools.AddChild(mGrid.gameObject, mFightItemPref);
            // Names 100, 101 and so on share one width, so name order matches list order.
            tItem.name = (100 + i).ToString();
            tItem.GetComponent<FightLogItem>().Init(tDataList[i]);
            mInstanceList.Add(tItem);
        }
        // repositionNow makes the grid lay itself out on its next update rather than immediately.
        mGrid.repositionNow = true;
        mScrollView.ResetPosition();
    }

    protected override void OnClose()
    {
        ClearInstance();
    }

    private void ClearInstance()
    {
        foreach (GameObject tItem in mInstanceList)
        {
            Destroy(tItem);
        }
        mInstanceList.Clear();
    }
}
