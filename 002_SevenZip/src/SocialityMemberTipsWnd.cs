/*
 * Popup about one member. OnOpen takes the player ID and the job, compares the viewer's career
 * with that job to choose which management buttons to show, and requests that player's competitor
 * data behind a wait dialog. The response handler fills in the name, level, icon, combat value and
 * defence heroes. The buttons send appoint or kick requests, with handing over the chief role and
 * kicking confirmed first through a yes/no dialog; the member panel closes this popup when the
 * results arrive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SocialityMemberTipsWnd : UIWindow
{
    public TweenScale mTweenScale;
    public UILabel NameLable;
    public UILabel LevelLabel;
    public UILabel FightLabel;
    public UITexture IconSprite;
    public List<CompeteHeroIcon> HeroList;

    public GameObject mChiefBtn;
    public GameObject mPromoteBtn;
    public GameObject mKickBtn;
    public UILabel mPromoteLabel;

    private QueryCompetitorData mQueryCompetitorData;
    private SocialityInfoData mInfoData;
    private long playerId;
    private SocialityMemberJob mJob;
    protected override void OnOpen(params object[] args)
    {
        // Unboxing requires args[0] to be a boxed long and args[1] a boxed int, as
        // SocialityMemberPhototype.OnClick passes them; any other boxed type throws
        // InvalidCastException.
        playerId = (long)args[0];
        mInfoData = DataManager.Instance.getData<SocialityInfoData>();

		mJob = (SocialityMemberJob)(int)args[1];

        SocialityMemberJob jobSelf = (SocialityMemberJob)mInfoData.career;
        // Compares the enum values: when the viewer's job value is not greater than the target's,
        // no management buttons are shown.
        if (jobSelf <= mJob)
        {
            mChiefBtn.SetActive(false);
            mPromoteBtn.SetActive(false);
            mKickBtn.SetActive(false);
        }
        else if (jobSelf == SocialityMemberJob.SocialityMember_Elder)
        {
            mChiefBtn.SetActive(false);
            mPromoteBtn.SetActive(false);
            mKickBtn.SetActive(true);
        }
        else if (jobSelf == SocialityMemberJob.SocialityMember_Chief)
        {
            mChiefBtn.SetActive(true);
            mPromoteBtn.SetActive(true);
            mKickBtn.SetActive(true);
            // The promote button toggles rank: a common member is offered elder, and an elder is
            // offered demotion to member.
            if (mJob == SocialityMemberJob.SocialityMember_Common)
            {
                mPromoteLabel.text = Localization.Get("AppointForElder");
            }
            else if (mJob == SocialityMemberJob.SocialityMember_Elder)
            {
                mPromoteLabel.text = Localization.Get("AppointForMember");
            }
        }

        // Registered on open and removed in OnClose, so only an open popup reacts to competitor
        // data.
        AddEventHandler(CompeteEvent.QueryCompetitorDataResponse.ToString(), QueryCompetiorHandel);

        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
        QueryCompetitorData.RequestQueryCompetitorData(playerId);
    }

    protected override void OnClose()
    {
        RemoveEventHandler(CompeteEvent.QueryCompetitorDataResponse.ToString(), QueryCompetiorHandel);
    }

    private void QueryCompetiorHandel(params object[] args)
    {
        UIWindowManager.Instance.CloseWindow(WindowID.DlgTipWait, false);
        RefreshPanel();
    }

    public void RefreshPanel(params object[] args)
    {
        // Clears any close callback that OnCloseButton added, so playing forward does not close
        // the window when the tween finishes.
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();

        mQueryCompetitorData = DataManager.Instance.getData<QueryCompetitorData>();
        NameLable.text = mQueryCompetitorData.PlayerData.PlayerName;
        LevelLabel.text = Tools.ToLevelString(mQueryCompetitorData.PlayerData.Level);
        IconSprite.mainTexture = ResourceLoader.loadHeroIcon(mQueryCompetitorData.PlayerData.Avatar);
        FightLabel.text = mQueryCompetitorData.CombatValue.ToString();

        // The hero IDs are sorted with HeroDataStore.compareHero, and slot i shows the hero whose
        // ID is tHeroIDs[i]. The icons therefore follow the sorted order while the source list
        // keeps its order. With 5 slots and 3 heroes, slots 3 and 4 are hidden.
        List<int> tHeroIDs = new List<int>();
        foreach (DefendHeroInfo heroInfo in mQueryCompetitorData.DefendHeroList)
        {
            tHeroIDs.Add(heroInfo.HeroId);
        }
        tHeroIDs.Sort(HeroDataStore.compareHero);

        for (int i = 0; i < HeroList.Count; i++)
        {
            if (i < mQueryCompetitorData.DefendHeroList.Count)
            {
                HeroList[i].gameObject.SetActive(true);
                HeroList[i].InitIcon(mQueryCompetitorData.DefendHeroList.Find((obj) => { return obj.HeroId == tHeroIDs[i]; }));
            }
            else
            {
                HeroList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Closing waits for the reverse scale tween and then closes the window from its finished
    /// callback.
    /// </summary>
    public void OnCloseButton()
    {
        mTweenScale.onFinished.Add(new EventDelegate(OnCloseWindow));
        mTweenScale.PlayReverse();
    }

    private void OnCloseWindow()
    {
        UIWindowManager.Instance.CloseWindow(WindowID.SocialityMemberTipsWnd);
    }

    /// <summary>
    /// A common member is appointed elder; any other job is appointed common member.
    /// </summary>
    public void OnClickPromote()
    {
        if (mJob == SocialityMemberJob.SocialityMember_Common)
        {
            SocialityAppointData.RequireAppoint(playerId, (int)SocialityMemberJob.SocialityMember_Elder);
        }
        else
        {
            SocialityAppointData.RequireAppoint(playerId, (int)SocialityMemberJob.SocialityMember_Common);
        }
        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
    }

    public void OnClickChief()
    {
        String message = String.Format(Localization.Get("SureChangeChief"),mQueryCompetitorData.PlayerData.PlayerName);
        DlgYesNoUIData data = new DlgYesNoUIData(OnDlgChiefResponse, null, message, DlgYesNoType.YesNo, string.Empty, string.Empty, true);
        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipYesNo, data);
    }

    /// <summary>
    /// Only result 1 sends the chief appointment; any other result does nothing.
    /// </summary>
    public void OnDlgChiefResponse(int result)
    {
        if (result == 1)
        {
            SocialityAppointData.RequireAppoint(playerId, (int)SocialityMemberJob.SocialityMember_Chief);
            UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
        }
    }

    public void OnClickKick()
    {
        String message = String.Format(Localization.Get("SureKickSociaty"), mQueryCompetitorData.PlayerData.PlayerName);
        DlgYesNoUIData data = new DlgYesNoUIData(OnDlgResponse, null, message, DlgYesNoType.YesNo, string.Empty, string.Empty, true);
        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipYesNo, data);

    }
    /// <summary>
    /// Only result 1 sends the kick request and shows the wait dialog.
    /// </summary>
    public void OnDlgResponse(int result)
    {
        if (result == 1)
        {
            SocialityMemberDissMissData.RequestKickOutSociality(playerId);
            UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
        }

    }
}
