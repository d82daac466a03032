/*
 * Shows another player's profile, fetched by the player id passed as args[0] to OnOpen. OnOpen
 * subscribes to the competitor-query response, shows the wait dialog and sends the query. The
 * response closes the dialog and calls RefreshPanel, which fills the labels, defender icons and
 * button states and stores the target's id and name for the action buttons. The friend- and
 * alliance-apply confirmations are subscribed in OnEnable/OnDisable, separately from the query
 * subscription made in OnOpen/OnClose. Viewing your own profile swaps OtherObj for MiniObj.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleInfoPanel : UIWindow {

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

	public UIButton FightButton;
	public UIButton ChatButton;
	public UIButton ApplyFriendButton;
	public UIButton ApplyGroupButton;

	private long mTargetId;
	private string mTargetName;

    public GameObject OtherObj;
    public GameObject MiniObj;


	public void OnEnable()
	{
		AddEventHandler(FriendEvent.FriendApply.ToString(), new NotifyManager.StandardDelegate(FriendApplyHandle));
		AddEventHandler(SocialityEvent.SocialityApplyRequest.ToString(), new NotifyManager.StandardDelegate(SocialityApplyHandle));
	}

	public void OnDisable()
	{
		RemoveEventHandler(FriendEvent.FriendApply.ToString(), new NotifyManager.StandardDelegate(FriendApplyHandle));
		RemoveEventHandler(SocialityEvent.SocialityApplyRequest.ToString(), new NotifyManager.StandardDelegate(SocialityApplyHandle));
	}

	protected override void OnOpen(params object[] args)
	{
		// The argument must be a boxed long; a boxed int would make this unboxing cast throw.
		long tTargetId = (long)args[0];

		AddEventHandler(CompeteEvent.QueryCompetitorDataResponse.ToString(), new NotifyManager.StandardDelegate(QueryCompetiorHandel));

        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
		QueryCompetitorData.RequestQueryCompetitorData(tTargetId);
	}

	protected override void OnClose ()
	{
		RemoveEventHandler(CompeteEvent.QueryCompetitorDataResponse.ToString (), new NotifyManager.StandardDelegate (QueryCompetiorHandel));
	}

	private void QueryCompetiorHandel(params object[] args)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow (WindowID.DlgTipWait, false);

		RefreshPanel ();
	}

	public void RefreshPanel(params object[] args)
	{
		mTweenScale.onFinished.Clear ();
		mTweenScale.PlayForward ();


		mQueryCompetitorData = Singleton<DataManager>.Instance.getData<QueryCompetitorData>();

		// fill the info
		NameLable.text = mQueryCompetitorData.PlayerData.PlayerName;
		LevelLabel.text = Tools.ToLevelString(mQueryCompetitorData.PlayerData.Level);
		IconSprite.mainTexture = ResourceLoader.loadHeroIcon(mQueryCompetitorData.PlayerData.Avatar);
		ScoreLabel.text = mQueryCompetitorData.CompetitorArenaInfo.Score.ToString();
		RankLabel.text = mQueryCompetitorData.CompetitorArenaInfo.Rank.ToString(); 


		FightLabel.text = mQueryCompetitorData.CombatValue.ToString();
		GroupLabel.text = mQueryCompetitorData.allianceName;

		// Orders the defenders by HeroDataStore.compareHero, then looks up each slot's hero by id.
		// With 5 slots and 3 defenders, slots 0–2 show the sorted heroes and slots 3–4 are hidden.
		// Defenders beyond the slot count are not shown.
		List<int> tHeroIDs = new List<int> ();
		foreach (DefendHeroInfo item in mQueryCompetitorData.DefendHeroList) {
				tHeroIDs.Add(item.HeroId);
		}

		tHeroIDs.Sort(HeroDataStore.compareHero);

		for(int i=0; i<HeroList.Count; i++)
		{
			if(i<mQueryCompetitorData.DefendHeroList.Count)
			{
				HeroList[i].gameObject.SetActive(true);
				HeroList [i].InitIcon (mQueryCompetitorData.DefendHeroList.Find (o => o.HeroId == tHeroIDs [i]));
			}
			else
			{
				HeroList[i].gameObject.SetActive(false);
			}
		}

		mTargetId = mQueryCompetitorData.PlayerData.PlayerId;
		mTargetName = mQueryCompetitorData.PlayerData.PlayerName;
		
		// Fighting needs at least one defender and the world map state; OnFightBtn checks the
		// state again at click time.
		FightButton.isEnabled = mQueryCompetitorData.DefendHeroList.Count > 0 && Singleton<GameStateManager>.Instance.currentState == GameStateType.WorldMapState;
		// A zero means no application is pending yet, so the button stays usable.
		ApplyGroupButton.isEnabled = mQueryCompetitorData.allianceApply == 0 ;
		ApplyFriendButton.isEnabled = mQueryCompetitorData.friendApply == 0;

        if (mTargetId == PlayerDetailData.getCurrent().playerID)
        {
            OtherObj.SetActive(false);
            MiniObj.SetActive(true);
        }
        else
        {
            OtherObj.SetActive(true);
            MiniObj.SetActive(false);
        }

	}

	public void OnCloseButton()
	{
		// CloseWindow runs only after the reverse tween ends.
		mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
		mTweenScale.PlayReverse();
	}

	public void OnFightBtn()
	{

		if (Singleton<GameStateManager>.Instance.currentState == GameStateType.WorldMapState)
		{
			GameCore.singleTon().FriendTargetId = mTargetId;
			Singleton<GameStateManager>.Instance.changeState(GameStateType.FriendFightBattleMapState);
		}
	}

	public void OnChatBtn()
	{
        // Places this window two depths below the chat panel so the chat draws on top while this
        // window closes.
        myPanel.depth = ChatPanel.GetChatPanel().myPanel.depth - 2;
		ChatPanel.OpenPrivateChat (mTargetId, mTargetName);
        OnCloseButton();
	}

	public void OnApplyFriendBtn()
	{
		FriendApplyData.RequestReplyApplyData (mTargetId);
	}

	public void OnApplyGroupBtn()
	{
		// An allianceID of zero or less sends no request.
		if (mQueryCompetitorData.allianceID > 0) {
			SocialityApplyData.RequestApply (mQueryCompetitorData.allianceID);
		}

	}

	public void FriendApplyHandle(params object[] args)
	{
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, "Apply Successfull!");
		// Disabled only when the confirmation notification arrives, not when the button is
		// clicked.
		ApplyFriendButton .isEnabled = false;
	}

	public void SocialityApplyHandle(params object[] args)
	{
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, "Apply Successfull!");
		ApplyGroupButton.isEnabled = false;
	}
}
