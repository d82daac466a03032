/*
 * Shows a damage statistics window that compares the heroes on both sides of a battle. Summoned
 * and shaped heroes are left out. On open it plays a scale tween forward, copies hero data from
 * HeroManager into a StaticUIData, reads whether kill counts should appear, and draws tab 0. Each
 * tab click runs chooseTab again. chooseTab picks total, physical or magic damage, finds one
 * maximum across both teams, and sizes each cell's bar against that maximum. Closing plays the
 * tween in reverse and closes the window only when the reverse tween finishes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HurtStatisticsPanel : UIWindow
{
    public TabView mTabView;

    public TweenScale mTweenScale;

    /// <summary>
    /// Fixed slots for each team. Slots past the number of heroes on that side are hidden through
    /// SetNoData.
    /// </summary>
    public List<StatisticsCell> FriendCells;
    public List<StatisticsCell> EmeryCells;
    /// <summary>
    /// Snapshot built by LoadData. chooseTab reads it, so LoadData must run first.
    /// </summary>
    private StaticUIData mStaticUIData;
    private bool mShowKillCount;

    protected override void OnOpen(params object[] args)
    {
        // Tab clicks redraw every cell, passing the chosen tab index as pIndex.
        mTabView.chooseEvent += chooseTab;

        // Removes the CloseWindow callback that OnCloseButton may have added, so the forward play
        // does not close the window when it ends.
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();

        // Must run before chooseTab, which reads mStaticUIData and mShowKillCount.
        LoadData();
        mShowKillCount = Singleton<GameStateManager>.Instance.needShowKillCount();
        chooseTab(0);
    }

    protected override void OnClose()
    {
        base.OnClose();
    }

    private void chooseTab(int pIndex)
    {
        // One maximum is shared by friends and enemies, so both teams are drawn on the same scale.
        // Index 0 selects total damage, 1 physical, and any other value magic.
        float max = 0.0f;

        for (int i = 0; i < FriendCells.Count; i++)
        {

            if (i < mStaticUIData.friendDataList.Count)
            {
                FriendCells[i].InitCell(mStaticUIData.friendDataList[i].heroName, mStaticUIData.friendDataList[i].heroIcon, mStaticUIData.friendDataList[i].heroStar, mStaticUIData.friendDataList[i].heroQuality, mStaticUIData.friendDataList[i].heroLevel);

                if (pIndex == 0)
                {
                    max = Mathf.Max(max, mStaticUIData.friendDataList[i].totalDamage);
                }
                else if (pIndex == 1)
                {
                    max = Mathf.Max(max, mStaticUIData.friendDataList[i].phyDamage);
                }
                else
                {
                    max = Mathf.Max(max, mStaticUIData.friendDataList[i].magDamage);
                }

                FriendCells[i].SetFirstBlood(mShowKillCount, mStaticUIData.friendDataList[i].bFirstBlood);
                FriendCells[i].SetKillCount(mShowKillCount, mStaticUIData.friendDataList[i].KillCount);
            }
            else
            {
                FriendCells[i].SetNoData();
            }
        }

        for (int i = 0; i < EmeryCells.Count; i++)
        {

            if (i < mStaticUIData.emeryDataList.Count)
            {
                EmeryCells[i].InitCell(mStaticUIData.emeryDataList[i].heroName, mStaticUIData.emeryDataList[i].heroIcon, mStaticUIData.emeryDataList[i].heroStar, mStaticUIData.emeryDataList[i].heroQuality, mStaticUIData.emeryDataList[i].heroLevel);

                if (pIndex == 0)
                {
                    max = Mathf.Max(max, mStaticUIData.emeryDataList[i].totalDamage);
                }
                else if (pIndex == 1)
                {
                    max = Mathf.Max(max, mStaticUIData.emeryDataList[i].phyDamage);
                }
                else
                {
                    max = Mathf.Max(max, mStaticUIData.emeryDataList[i].magDamage);
                }


                EmeryCells[i].SetFirstBlood(mShowKillCount, mStaticUIData.emeryDataList[i].bFirstBlood);
                EmeryCells[i].SetKillCount(mShowKillCount, mStaticUIData.emeryDataList[i].KillCount);
            }
            else
            {
                EmeryCells[i].SetNoData();
            }
        }


        // A second pass is needed because SetValue needs the maximum, and that is known only after
        // both teams have been scanned. Example: friend total 300 and enemy total 600 give bars of
        // 0.5 and 1.0.
        for (int i = 0; i < FriendCells.Count; i++)
        {
            if (i < mStaticUIData.friendDataList.Count)
            {
                if (pIndex == 0)
                {
                    FriendCells[i].SetValue(mStaticUIData.friendDataList[i].totalDamage, max);
                }
                else if (pIndex == 1)
                {
                    FriendCells[i].SetValue(mStaticUIData.friendDataList[i].phyDamage, max);
                }
                else
                {
                    FriendCells[i].SetValue(mStaticUIData.friendDataList[i].magDamage, max);
                }
            }
        }

        for (int i = 0; i < EmeryCells.Count; i++)
        {
            if (i < mStaticUIData.emeryDataList.Count)
            {
                if (pIndex == 0)
                {
                    EmeryCells[i].SetValue(mStaticUIData.emeryDataList[i].totalDamage, max);
                }
                else if (pIndex == 1)
                {
                    EmeryCells[i].SetValue(mStaticUIData.emeryDataList[i].phyDamage, max);
                }
                else
                {
                    EmeryCells[i].SetValue(mStaticUIData.emeryDataList[i].magDamage, max);
                }
            }
        }
    }

    private void LoadData()
    {
        // A new snapshot is built on each open, so the panel shows the heroes as they are at that
        // moment.
        mStaticUIData = new StaticUIData();

        foreach (Hero hero in Singleton<HeroManager>.Instance.getFriends())
        {
            // Summoned and shaped units are left out of both lists, so they get no cell.
            if (hero.isSummoned || hero.isShaped)
                continue;

            mStaticUIData.friendDataList.Add(BasicStaticData.ParseData(hero.property));
        }

        foreach (Hero hero in Singleton<HeroManager>.Instance.getEnemies())
        {
            if (hero.isSummoned || hero.isShaped)
                continue;

            mStaticUIData.emeryDataList.Add(BasicStaticData.ParseData(hero.property));
        }


    }

    /// <summary>
    /// Handler for the close button. The window closes only when the reverse scale tween finishes.
    /// </summary>
    public void OnCloseButton()
    {

        mTweenScale.onFinished.Clear();
        mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();

    }

}
