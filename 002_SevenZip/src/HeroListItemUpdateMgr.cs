/*
 * Extends NGUI's wrap content to bind pooled HeroView objects to a list of hero cards.
 * InitShowHeroList binds views in order and records which card index each view shows. The wrap
 * callback rebinds a view each time it is recycled, and RefreshHeroViewList reinitialises every
 * view from that record. Clicking a hero opens its info window.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class HeroListItemUpdateMgr : UIWrapContent
{
    

    public List<HeroCardUnitData> mShowHeroCardList = new List<HeroCardUnitData>();
    
    private List<HeroView> mHeroViewList = new List<HeroView>();

    /// <summary>
    /// Maps each view to the card index it currently shows. It is cleared on every InitShowHeroList
    /// and updated as views wrap.
    /// </summary>
    private Dictionary<HeroView, int> mViewHeroIndex = new Dictionary<HeroView, int>();

    private bool bUpdate = false;

    private int mListCount;

    private UIScrollView mScrollView;

    void Start()
    {
        base.Start();
        // The wrap callback is set here, so recycled items are rebound to hero data.
        onInitializeItem = InitializeItemHandel;
    }

    public void InitShowHeroList(List<HeroCardUnitData> heroList, List<HeroView> ViewList)
    {
        bUpdate = true;
        mShowHeroCardList = heroList;
        mHeroViewList = ViewList;
        mListCount = heroList.Count;
        mViewHeroIndex.Clear();
        for (int i = 0;i< ViewList.Count;i++)
        {
            // Views beyond the card count stay as they were and get no index entry, so
            // RefreshHeroViewList skips them.
            if (i < heroList.Count)
            {
                ViewList[i].gameObject.SetActive(true);
                ViewList[i].Init(heroList[i].heroBaseData.heroId);
                mViewHeroIndex[ViewList[i]] = i;
                ViewList[i].OnClickDelegate = OnHeroClick;
            }
        }
    }

    /// <summary>
    /// Each view is refreshed with the hero it last showed; views that show no hero are skipped.
    /// </summary>
    public void RefreshHeroViewList()
    {
        for (int i = 0; i < mHeroViewList.Count; i++)
        {
            int heroIndex;
            if (mViewHeroIndex.TryGetValue(mHeroViewList[i], out heroIndex) && heroIndex < mShowHeroCardList.Count)
            {
                mHeroViewList[i].Init(mShowHeroCardList[heroIndex].heroBaseData.heroId);
            }
        }
    }


    public void OnHeroClick(int HeroID)
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.HeroInfoPanel, HeroID,true);
    }

    protected override void UpdateItem(Transform item, int index)
    {
        base.UpdateItem(item, index);
    }

    private void InitializeItemHandel(GameObject go, int wrapIndex, int realIndex)
    {
        bUpdate = realIndex > 0 && realIndex < mShowHeroCardList.Count;
        // Maps any realIndex, including negative values from scrolling backward, into 0 to
        // count-1. For example, with 5 cards and realIndex -7: -7/5 is -1, giving (1+1)*5-7 = 3,
        // and 3 % 5 = 3.
        int realIndexInList = (Mathf.Abs(realIndex/ mListCount) + 1) * mListCount + realIndex;
        realIndexInList = realIndexInList % mListCount;
        HeroView view = go.GetComponent<HeroView>();
        view.Init( mShowHeroCardList[realIndexInList].heroBaseData.heroId);
        mViewHeroIndex[view] = realIndexInList;
        // wrapIndex is the view's slot in the pool, so the list entry for that slot is replaced
        // with the rebound view.
        mHeroViewList[wrapIndex] = view;
        Debug.Log("WarpIndex:   " + wrapIndex);
    }


    protected override void OnMove(UIPanel panel)
    {
        if(!bUpdate)
        {
            if(mScrollView == null)
            {

                mScrollView = panel.GetComponent<UIScrollView>();
            }
            // While bUpdate is false, the scroll view is fetched once from the panel and set to
            // momentum with spring, restricted within the panel.
            mScrollView.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
            mScrollView.restrictWithinPanel = true;
        }
        else
        {

        }
        base.OnMove(panel);
    }
}
