/*
 * Shows another player's arena profile. Opening registers the response handler, shows a wait
 * dialog, sends a query for the user ID given as the first argument and keeps the window at zero
 * scale. When the response event fires, the handler closes the wait dialog and RefreshPanel fills
 * the labels, plays the scale-in tween and lays out the defence heroes. The handler is removed
 * again on close.
 */
using UnityEngine;
using System.Collections.Generic;

public class CompetitorInfoPanel : UIWindow {
    public TweenScale mTweenScale;


    public UILabel NameLable;

    public UILabel GroupLabel;

    public UILabel LevelLabel;

    public UILabel ScoreLabel;

    public UILabel FightLabel;

    public UILabel RankLabel;

    public UITexture IconSprite;

    public List<CompeteHeroIcon> HeroList;

    private QueryCompetitorData mQueryCompetitorData;

    protected override void OnOpen(params object[] args)
    {
        // The argument must be a boxed long, since an unboxing cast throws on any other type, such
        // as a boxed int.
        long userID = (long)args[0];
        AddEventHandler(CompeteEvent.QueryCompetitorDataResponse.ToString(), QueryCompetiorHandel);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        QueryCompetitorData.RequestQueryCompetitorData(userID);
        // Zero scale hides the window until data arrives; RefreshPanel plays the tween that scales
        // it in.
        mTweenScale.transform.localScale = Vector3.zero;

    }

    protected override void OnClose()
    {
        RemoveEventHandler(CompeteEvent.QueryCompetitorDataResponse.ToString(), QueryCompetiorHandel);
    }

    void QueryCompetiorHandel(params object[] args)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait,false);
        RefreshPanel();
    }

    public void RefreshPanel(params object[] args)
    {        
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
        mQueryCompetitorData = Singleton<DataManager>.Instance.getData<QueryCompetitorData>();
        NameLable.text = mQueryCompetitorData.PlayerData.PlayerName;
        LevelLabel.text = Tools.ToLevelString(mQueryCompetitorData.PlayerData.Level);     
        IconSprite.mainTexture = ResourceLoader.loadHeroIcon(mQueryCompetitorData.PlayerData.Avatar);
        ScoreLabel.text = mQueryCompetitorData.CompetitorArenaInfo.Score.ToString();
        RankLabel.text = mQueryCompetitorData.CompetitorArenaInfo.Rank.ToString();
        FightLabel.text = mQueryCompetitorData.CombatValue.ToString();
        GroupLabel.text = mQueryCompetitorData.allianceName;

        List<int> tHeroIDs = new List<int>();
        
        foreach (DefendHeroInfo tHero in mQueryCompetitorData.DefendHeroList)
        {
            tHeroIDs.Add(tHero.HeroId);
        }

        // Sorting a separate ID list leaves the data's DefendHeroList order untouched. Each slot
        // then looks up the hero whose ID sits at that sorted position.
        tHeroIDs.Sort(HeroDataStore.compareHero);

        for (int i = 0; i < HeroList.Count; i++)
        {           
            // Slots beyond the number of defence heroes are hidden.
            if (mQueryCompetitorData.DefendHeroList.Count > i)
            {
                HeroList[i].gameObject.SetActive(true);
                // Find returns the first match, so if two heroes share an ID, both slots show that
                // first entry.
                HeroList[i].InitIcon(mQueryCompetitorData.DefendHeroList.Find(obj => obj.HeroId == tHeroIDs[i]));
            }
            else
            {
                HeroList[i].gameObject.SetActive(false);
            }
        }
    }

    public void OnCloseButton()
    {
        mTweenScale.onFinished.Add( new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();
    }
}
