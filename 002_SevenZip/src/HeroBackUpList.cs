/*
 * Manages a slide-out list of backup heroes. isListShow records which way tweenPos last played,
 * and forward means shown. The list acts as its own ListView delegate: initHeroBackUpList stores
 * the ids and reloads, and the ListView then asks for the count and for one HeroBackUpCell per id.
 * A chosen row's index is forwarded through chooseEvent.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroBackUpList : MonoNotifier, ListViewDelegate
{
    public TweenPosition tweenPos;
    /// <summary>
    /// Tracks the tween direction so openList and closeList do nothing when the list is already in
    /// the requested state.
    /// </summary>
    public bool isListShow = false;

    public ListView heroList;

    public GameObject backUpCell;

    public event EventWithOneArg<int> chooseEvent;

    private List<int> heroIDList;

    public void initHeroBackUpList(List<int> pHeroIDs)
    {
        heroIDList = pHeroIDs;

        // The delegate is set before reloadData, because the reload calls back into numberOfCells
        // and configCellWithIndex.
        heroList.setDelegate(this);
        heroList.reloadData();
    }

    public void switchList()
    {
        isListShow = !isListShow;
        tweenPos.Play(isListShow);
    }

    public void openList()
    {
        if (!isListShow)
        {
            isListShow = true;
            tweenPos.Play(true);
        }
    }

    public void closeList()
    {
        if (isListShow)
        {
            isListShow = false;
            tweenPos.Play(false);
        }
    }

    private void chooseHero(int pIndex)
    {
        if (chooseEvent != null)
            chooseEvent(pIndex);
    }

    #region ListViewDelegate Implement

    public int numberOfCells(UIGrid pContainer)
    {
        // heroIDList is set only by initHeroBackUpList, so the list must be initialized before it
        // loads.
        return heroIDList.Count;
    }

    public ListCell configCellWithIndex(UIGrid pContainer, int pIndex)
    {
        // Builds a row from the hero's card data (star, quality, level) and its metadata, which
        // gives the icon for the avatar index.
        HeroBackUpCell cell = NGUITools.AddChild(pContainer.gameObject, backUpCell).GetComponent<HeroBackUpCell>();
        HeroCardUnitData heroData = HeroCardData.getHeroCardUnitData(heroIDList[pIndex]);

        HeroMetadata metaData = HeroDataStore.getDataByHeroID(heroIDList[pIndex]);

        cell.configHeroBackUpCell(
                                HeroDataStore.getIconOfAvatarIndex(metaData, heroData.heroBaseData.avatarIndex),
                                heroData.heroBaseData.star,
                                heroData.heroBaseData.quality,
                                heroData.heroBaseData.heroLevel);
        // The row's index goes through chooseHero to chooseEvent, so subscribers receive list
        // positions, not hero ids.
        cell.chooseEvent += chooseHero;

        return cell as ListCell;
    }

    public void finishLoading(UIGrid pContainer)
    {
    }

    #endregion

}
