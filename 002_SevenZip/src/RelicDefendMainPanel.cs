/*
 * Drives the relic defence battle screen. Init registers the response handlers and builds three
 * rune slots. OnOpen hides the resource bar, requests battle info, starts a repeating tick and
 * creates the map model once. Battle-info, back-to-castle and data-change events run
 * ViewRelicBattleInfoHandle. On the first response after opening it initialises the map towers,
 * then RefreshPanel copies the cached DataManager data into labels, sliders, tower widgets and the
 * map. Update redraws timers from that cache each frame, the tick re-requests data and pops queued
 * messages, and button handlers send attack, shield and join requests or open other windows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RelicDefendMainPanel : UIWindow
{
	/// <summary>
	/// Ticks between battle-info requests in RequestBattleInfoData. It also bounds the countdown in
	/// RefreshTime, which shows 9 down to 1 and then 10 on the request tick.
	/// </summary>
	public const int REFRESH_RATIO = 10;

	public UILabel ScourgeScoreLabel;

	public UILabel SentinelScoreLabel;

	public UISlider ScoreSlider;

	public UILabel OwnHonourLabel;

	public UISprite BelongCastle;

	public UITexture Icon;

	public GameObject RebirthTimeRootObj;

	public UIGrid RebirthGrid;

	public UILabel Team1RebirthTime;

	public UILabel Team2RebirthTime;

	public UILabel StraightWinLabel;

	public UILabel StraightLoseLabel;

	public UILabel LoseAddAttrLabel;

	public UILabel LoseAddHP;

	public UILabel LoseAddDefend;

	public UILabel LoseAddAttack;

	/// <summary>
	/// RefreshPanel indexes this by TowerId / 2 - 1 for towers whose CampId is 1, so IDs 2, 4 and 6
	/// land on entries 0, 1 and 2.
	/// </summary>
	public List<RelicDefendTower> SourgeTowers;

	/// <summary>
	/// RefreshPanel indexes this by TowerId / 2 for towers whose CampId is 0, so IDs 1, 3 and 5
	/// land on entries 0, 1 and 2.
	/// </summary>
	public List<RelicDefendTower> SentinelTowers;

	private RelicBattleView mRelicBattleView;

	/// <summary>
	/// Created on the first OnOpen and reused on later opens. After OnCloseButton destroys it,
	/// Unity's == null check is true and OnOpen makes a new one.
	/// </summary>
	private GameObject MapModelInstance;

	public GameObject MapModelPrefab;

	public GameObject TopLeftObj;

	public GameObject BottomRightObj;

	/// <summary>
	/// Reference to DataManager's battle info, set by RefreshPanel. It is null until the first
	/// refresh, so Update and the tick check it before use.
	/// </summary>
	private ViewRelicBattleInfoData mBattleInfoData;

	public GameObject PVPFightLogPrefab;

	public UILabel RefreshTime;

	/// <summary>
	/// Tick counter for RequestBattleInfoData, reset to 0 on each OnOpen.
	/// </summary>
	private int mTotalAccountTime;

	public GameObject InBattleLogMsgObj;

	public GameObject NotJoinLogMsgObj;

	public UILabel LeftTimeLabel;

	public GameObject RunesRootObj;

	public GameObject RuneItemPrefab;

	public UIGrid RuneGrid;

	/// <summary>
	/// The three rune slots created in Init; RefreshRuneData shows only as many slots as there are
	/// runes.
	/// </summary>
	private List<RuneItem> RuneItemList;

	public UILabel RoushanScoreLabel;

	public UIButton ShieldButton;

	public UISlider RoushanScoreSlider;

	/// <summary>
	/// True from OnOpen until the first battle-info response, which then runs InitMapModel once
	/// before RefreshPanel.
	/// </summary>
	private bool bFirstRequest;

	public UIButton RecoveryBtn;

	public GameObject NoJoinObj;

	public GameObject InBattleObj;

	/// <summary>
	/// Stays -1 until RefreshPanel sees join data while in battle, then holds the joined camp ID.
	/// </summary>
	private int myCampId = -1;

	public override void Init()
	{
		// This response, the back-to-castle response and the data-change event all route to
		// ViewRelicBattleInfoHandle.
		AddEventHandler(RelicDefendEvent.ViewRelicBattleInfoResponse.ToString(), ViewRelicBattleInfoHandle);
		AddEventHandler(RelicDefendEvent.RelicBattleEndResponse.ToString(), RelicBattleEndHandle);
		AddEventHandler(RelicDefendEvent.RelicBackToCastleResponse.ToString(), ViewRelicBattleInfoHandle);
		AddEventHandler(RelicDefendEvent.ViewKillRankDataResponse.ToString(), ViewKillRankDataHandle);
		AddEventHandler(RelicDefendEvent.RelicAttackTowerResponse.ToString(), RelicAttackTowerHandle);
		AddEventHandler(RelicDefendEvent.RelicAttackMonsterResponse.ToString(), RelicAttackMonsterHandle);
		AddEventHandler(RelicDefendEvent.RelicAttackRoushanResponse.ToString(), RelicAttackRoushanHandle);
		AddEventHandler(RelicDefendEvent.RuneDataChange.ToString(), RuneDataChangHandle);
		AddEventHandler(RelicDefendEvent.BattleInfoDataChange.ToString(), ViewRelicBattleInfoHandle);
		AddEventHandler(RelicDefendEvent.JoinRelicDefendResponse.ToString(), JoinRelicDefendHandle);
		RuneItemList = new List<RuneItem>();
		// The template is hidden, so only the three clones, each activated after it is added, show
		// in the grid.
		RuneItemPrefab.SetActive(false);
		for (int i = 0; i < 3; i++)
		{
			GameObject gameObject = NGUITools.AddChild(RuneGrid.gameObject, RuneItemPrefab);
			gameObject.SetActive(true);
			RuneItemList.Add(gameObject.GetComponent<RuneItem>());
		}
		RuneGrid.Reposition();
	}

	protected override void OnOpen(params object[] args)
	{
		Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(ResourceType.None);
		bFirstRequest = true;
		// bFirstRequest is set before the request so that whichever battle-info response arrives
		// first runs InitMapModel.
		RequestData();
		mTotalAccountTime = 0;
		// Starts the repeating tick on this GameObject; RequestBattleInfoData stops it itself once
		// the cached battle Status is 0.
		TimedDelayCall.startCallingRepeat(base.gameObject, 0f, RequestBattleInfoData, 1f, int.MaxValue);
		if (MapModelInstance == null)
		{
			MapModelInstance = (GameObject)UnityEngine.Object.Instantiate(MapModelPrefab);
		}
		mRelicBattleView = MapModelInstance.GetComponent<RelicBattleView>();
		// The view is re-initialised on every open with the two corner anchors.
		mRelicBattleView.initRelicBattleView(TopLeftObj.transform, BottomRightObj.transform);
		Singleton<GuideManager>.Instance.CheckGuide(GuideTirggerType.RelicDefendBattle, true);
	}

	protected override void OnFocusIn()
	{
		Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(ResourceType.None);
	}

	protected override void OnClose()
	{
		Singleton<UIWindowManager>.Instance.worldUIInstance.RecoveryResourceBar();
	}

	private void RequestData()
	{
		ViewRelicBattleInfoData.RequestData();
	}

	private void RequestBattleInfoData()
	{
		// With REFRESH_RATIO 10, ticks 10, 20, 30 and so on send a request and the label shows 10;
		// ticks 1 to 9 show 9 down to 1.
		mTotalAccountTime++;
		if (mTotalAccountTime % REFRESH_RATIO == 0)
		{
			ViewRelicBattleInfoData.RequestData();
		}
		RefreshTime.text = (REFRESH_RATIO - (mTotalAccountTime % REFRESH_RATIO)).ToString();
		// Remainders 1, 4 and 7 give three message checks per ten ticks, and each check shows at
		// most one queued message.
		if (mTotalAccountTime % REFRESH_RATIO == 1 || mTotalAccountTime % REFRESH_RATIO == 4 || mTotalAccountTime % REFRESH_RATIO == 7)
		{
			CheckBattleLog();
		}
		// Once the cached battle reports Status 0 the tick stops, so no further requests,
		// countdown updates or messages follow.
		if (mBattleInfoData != null && mBattleInfoData.Status == 0)
		{
			TimedDelayCall.stopCalling(base.gameObject, RequestBattleInfoData);
		}
	}

	private void CheckBattleLog()
	{
		// Takes the oldest message (index 0) and shows it under the in-battle or not-joined
		// container according to bInBattle. It then removes the message so the next check shows
		// the next one.
		if (mBattleInfoData != null && mBattleInfoData.MessageList.Count > 0)
		{
			bool flag = mBattleInfoData.bInBattle == 1;
			GameObject parent = ((!flag) ? NotJoinLogMsgObj : InBattleLogMsgObj);
			GameObject gameObject = NGUITools.AddChild(parent.gameObject, PVPFightLogPrefab);
			RelicPVPMessageItem component = gameObject.GetComponent<RelicPVPMessageItem>();
			// The item's own panel is set one above this window's panel so it renders on top.
			component.GetComponent<UIPanel>().depth = myPanel.depth + 1;
			component.InitItem(mBattleInfoData.MessageList[0].mPVPMessageData);
			component.PlayJumpEffct();
			mBattleInfoData.MessageList.Remove(mBattleInfoData.MessageList[0]);
		}
	}

	/// <summary>
	/// Rebuilds the panel from the cached battle info. The joined-only block is skipped when no
	/// join data is cached yet; the score, tower and rebirth updates still run.
	/// </summary>
	private void RefreshPanel()
	{
		mBattleInfoData = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicBattleInfoData;
		// bInBattle 1 shows the joined layout; any other value shows the not-joined layout.
		bool flag = mBattleInfoData.bInBattle == 1;
		NoJoinObj.SetActive(!flag);
		InBattleObj.SetActive(flag);
		if (flag && Singleton<DataManager>.Instance.mRelicDefendData.mJoinRelicDefendData != null)
		{
			int campId = Singleton<DataManager>.Instance.mRelicDefendData.mJoinRelicDefendData.CampId;
			// Camp 0 gets one sprite name and every other camp the other.
			BelongCastle.spriteName = ((campId != 0) ? "yijibaoweizhan_tianzai" : "yijibaoweizhan_jinwei");
			myCampId = Singleton<DataManager>.Instance.mRelicDefendData.mJoinRelicDefendData.CampId;
			OwnHonourLabel.text = mBattleInfoData.BattleTotalHonour.ToString() + "/" + mBattleInfoData.MaxHonour.ToString();
			// The win label shows when WinCount is positive or when both counts are zero;
			// otherwise the lose label shows. Both texts are filled either way.
			bool flag2 = mBattleInfoData.WinCount > 0 || (mBattleInfoData.WinCount == 0 && mBattleInfoData.StraightLoseCount == 0);
			StraightWinLabel.gameObject.SetActive(flag2);
			StraightWinLabel.text = string.Format(Localization.Get("Relic_ContinuousWin"), mBattleInfoData.WinCount.ToString());
			StraightLoseLabel.gameObject.SetActive(!flag2);
			StraightLoseLabel.text = string.Format(Localization.Get("Relic_ContinuousLose"), mBattleInfoData.StraightLoseCount.ToString());
			// The buff descriptions come from the table row keyed by the current losing streak.
			FallNumMetadata data = FallNumDataStore.getData(mBattleInfoData.StraightLoseCount);
			LoseAddHP.text = data.stageBuffDescription;
			LoseAddAttack.text = data.stageBuffDescription;
			LoseAddDefend.text = data.stageBuffDescription;
			LoseAddAttrLabel.text = Localization.Get(FallNumDataStore.getData(mBattleInfoData.StraightLoseCount).stageBuffDescriptionID.ToString());
			Icon.mainTexture = ResourceLoader.loadHeroIcon(PlayerDetailData.getCurrent().playerIcon);
			int gainShieldCount = mBattleInfoData.GainShieldCount;
			// With no shield yet, progress is RoushanScore against the level-1 credit. With n from
			// 1 to 9, it is the score above level n's credit against level n+1's credit: for n =
			// 2, score 350, credits 300 and 200 give 50/200 = 0.25. At 10 the bar is full and the
			// button hidden; other counts leave these widgets unchanged.
			if (gainShieldCount == 0)
			{
				float roushanScore = mBattleInfoData.RoushanScore;
				float needCredit = GainShieldDataStore.getMetadata(1).needCredit;
				RoushanScoreLabel.text = roushanScore.ToString() + "/" + needCredit;
				RoushanScoreSlider.value = roushanScore / needCredit;
				// The shield button appears only once progress reaches 1.
				ShieldButton.gameObject.SetActive(RoushanScoreSlider.value >= 1f);
			}
			else if (gainShieldCount <= 9)
			{
				float num = mBattleInfoData.RoushanScore - GainShieldDataStore.getMetadata(gainShieldCount).needCredit;
				float needCredit2 = GainShieldDataStore.getMetadata(gainShieldCount + 1).needCredit;
				RoushanScoreLabel.text = num.ToString() + "/" + needCredit2;
				RoushanScoreSlider.value = num / needCredit2;
				ShieldButton.gameObject.SetActive(RoushanScoreSlider.value >= 1f);
			}
			else if (gainShieldCount == 10)
			{
				RoushanScoreLabel.text = mBattleInfoData.RoushanScore.ToString();
				RoushanScoreSlider.value = 1f;
				ShieldButton.gameObject.SetActive(false);
			}
			RefreshRuneData();
			RefreshButtons();
		}
		ScourgeScoreLabel.text = mBattleInfoData.ScourgeScore.ToString();
		SentinelScoreLabel.text = mBattleInfoData.SentinelScore.ToString();
		// The slider shows Sentinel's share of the total. Equal scores, including 0 and 0 (which
		// avoids dividing by zero), give 0.5, and a zero on one side pins it to 0 or 1. Otherwise
		// Scourge 30 and Sentinel 10 give 10 / 40 = 0.25.
		if (mBattleInfoData.ScourgeScore == mBattleInfoData.SentinelScore)
		{
			ScoreSlider.value = 0.5f;
		}
		else if (mBattleInfoData.SentinelScore == 0)
		{
			ScoreSlider.value = 0f;
		}
		else if (mBattleInfoData.ScourgeScore == 0)
		{
			ScoreSlider.value = 1f;
		}
		else
		{
			ScoreSlider.value = (float)mBattleInfoData.SentinelScore / (float)(mBattleInfoData.ScourgeScore + mBattleInfoData.SentinelScore);
		}
		// Towers with CampId 1 go to SourgeTowers and CampId 0 to SentinelTowers; other camps are
		// skipped. Each computed index must fall inside its list.
		foreach (RelicTowerData towerData in mBattleInfoData.TowerDataList)
		{
			if (towerData.CampId == 1)
			{
				SourgeTowers[towerData.TowerId / 2 - 1].RefreshTowerInfo(towerData);
			}
			else if (towerData.CampId == 0)
			{
				SentinelTowers[towerData.TowerId / 2].RefreshTowerInfo(towerData);
			}
		}
		// SetMapModel updates the 3D towers from the same DataManager list that was just cached
		// above.
		SetMapModel();
		// The rebirth block shows when either team has a positive rebirth time; Update then
		// toggles each label separately.
		RebirthTimeRootObj.SetActive(mBattleInfoData.Team1RebirthTime > 0 || mBattleInfoData.Team2RebirthTime > 0);
		RebirthGrid.Reposition();
	}

	private void RefreshButtons()
	{
		// Scans each team for a hero whose HPRatio is strictly between 0 and 1, stopping at the
		// first match. With no team data, both flags stay false.
		ViewRelicTeamData mViewRelicTeamData = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicTeamData;
		bool isActive = false;
		bool isActive2 = false;
		if (mViewRelicTeamData != null)
		{
			foreach (RelicHeroState team2HeroState in mViewRelicTeamData.Team2HeroStateList)
			{
				if (team2HeroState.HPRatio < 1f && team2HeroState.HPRatio > 0f)
				{
					isActive = true;
					break;
				}
			}
			foreach (RelicHeroState team1HeroState in mViewRelicTeamData.Team1HeroStateList)
			{
				if (team1HeroState.HPRatio < 1f && team1HeroState.HPRatio > 0f)
				{
					isActive2 = true;
					break;
				}
			}
		}
	}

	private void RefreshRuneData()
	{
		// Slot i shows rune i while runes remain: two runes show slots 0 and 1 and hide slot 2,
		// and runes past the third get no slot. A rune State of 1 is passed as true.
		for (int i = 0; i < RuneItemList.Count; i++)
		{
			if (i < mBattleInfoData.RuneDataList.Count)
			{
				RuneItemList[i].gameObject.SetActive(true);
				RuneItemList[i].InitItem(mBattleInfoData.RuneDataList[i].Id, mBattleInfoData.RuneDataList[i].RuneId, mBattleInfoData.RuneDataList[i].State == 1);
				RuneItemList[i].ClickEvent = OnClickRune;
			}
			else
			{
				RuneItemList[i].gameObject.SetActive(false);
			}
		}
		RunesRootObj.SetActive(mBattleInfoData.RuneDataList.Count > 0);
	}

	private void InitMapModel()
	{
		// Sets each map tower's starting HP fraction from HP / TotalHP; for example, 300 of 1200
		// gives 0.25. IDs 2, 4 and 6 are the scourge top, middle and bottom towers, IDs 1, 3 and 5
		// the sentinel ones, and other IDs are ignored.
		foreach (RelicTowerData towerData in Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicBattleInfoData.TowerDataList)
		{
			if (towerData.TowerId == 2)
			{
				float init = (float)towerData.HP / (float)towerData.TotalHP;
				mRelicBattleView.scourge_topTower.setInitState(init);
			}
			else if (towerData.TowerId == 4)
			{
				float init2 = (float)towerData.HP / (float)towerData.TotalHP;
				mRelicBattleView.scourge_middleTower.setInitState(init2);
			}
			else if (towerData.TowerId == 6)
			{
				float init3 = (float)towerData.HP / (float)towerData.TotalHP;
				mRelicBattleView.scourge_bottomTower.setInitState(init3);
			}
			else if (towerData.TowerId == 1)
			{
				float init4 = (float)towerData.HP / (float)towerData.TotalHP;
				mRelicBattleView.sentinel_topTower.setInitState(init4);
			}
			else if (towerData.TowerId == 3)
			{
				float init5 = (float)towerData.HP / (float)towerData.TotalHP;
				mRelicBattleView.sentinel_middleTower.setInitState(init5);
			}
			else if (towerData.TowerId == 5)
			{
				float init6 = (float)towerData.HP / (float)towerData.TotalHP;
				mRelicBattleView.sentinel_bottomTower.setInitState(init6);
			}
		}
	}

	private void SetMapModel()
	{
		// Uses the same ID-to-tower mapping as InitMapModel but sets the current fraction, and
		// runs on every RefreshPanel.
		foreach (RelicTowerData towerData in Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicBattleInfoData.TowerDataList)
		{
			if (towerData.TowerId == 2)
			{
				float percent = (float)towerData.HP / (float)towerData.TotalHP;
				mRelicBattleView.scourge_topTower.setCurrentState(percent);
			}
			else if (towerData.TowerId == 4)
			{
				float percent2 = (float)towerData.HP / (float)towerData.TotalHP;
				mRelicBattleView.scourge_middleTower.setCurrentState(percent2);
			}
			else if (towerData.TowerId == 6)
			{
				float percent3 = (float)towerData.HP / (float)towerData.TotalHP;
				mRelicBattleView.scourge_bottomTower.setCurrentState(percent3);
			}
			else if (towerData.TowerId == 1)
			{
				float percent4 = (float)towerData.HP / (float)towerData.TotalHP;
				mRelicBattleView.sentinel_topTower.setCurrentState(percent4);
			}
			else if (towerData.TowerId == 3)
			{
				float percent5 = (float)towerData.HP / (float)towerData.TotalHP;
				mRelicBattleView.sentinel_middleTower.setCurrentState(percent5);
			}
			else if (towerData.TowerId == 5)
			{
				float percent6 = (float)towerData.HP / (float)towerData.TotalHP;
				mRelicBattleView.sentinel_bottomTower.setCurrentState(percent6);
			}
		}
	}

	private void Update()
	{
		if (mBattleInfoData == null)
		{
			return;
		}
		// While LeftTime is -1 or lower, a battle-end request is sent on each Update call.
		if (mBattleInfoData.LeftTime <= -1)
		{
			RelicBattleEndData.RequestData();
		}
		// Times are multiplied by 1000 before getMinuteTime. Rebirth labels are coloured green and
		// shown only while their time is positive.
		LeftTimeLabel.text = UsefulMath.getMinuteTime(mBattleInfoData.LeftTime * 1000);
		string text = Tools.ChangeColor(UsefulMath.getMinuteTime(mBattleInfoData.Team1RebirthTime * 1000), TextColor.Green);
		string text2 = Tools.ChangeColor(UsefulMath.getMinuteTime(mBattleInfoData.Team2RebirthTime * 1000), TextColor.Green);
		Team1RebirthTime.text = text;
		Team2RebirthTime.text = text2;
		Team1RebirthTime.gameObject.SetActive(mBattleInfoData.Team1RebirthTime > 0);
		Team2RebirthTime.gameObject.SetActive(mBattleInfoData.Team2RebirthTime > 0);
	}

	private void OnQuitJoinBattleHandle()
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.RelicSelectTeamPanel);
	}

	private void OnSaveTeamHandle(List<int> pTeam1, List<int> pTeam2)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.RelicSelectTeamPanel);
		// The player stays in the camp already joined (-1, not joined yet, lets the server choose).
		JoinRelicDefendData.RequestData(pTeam1, pTeam2, Singleton<DataManager>.Instance.mRelicDefendData.GetMyCamp());
	}

	public void OnExitHandle()
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.RelicViewTeamPanel);
	}

	public void ViewKillRankDataHandle(params object[] args)
	{
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RelicKillRankPanel);
	}

	public void ViewRelicBattleInfoHandle(params object[] args)
	{
		if (bFirstRequest)
		{
			bFirstRequest = false;
			InitMapModel();
		}
		RefreshPanel();
	}

	public void RelicAttackTowerHandle(params object[] args)
	{
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RelicReadyFightPanel, RelicBuildingType.ScourgeCenterTower);
	}

	public void RelicAttackRoushanHandle(params object[] args)
	{
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RelicReadyFightPanel, RelicBuildingType.RoushanPoint);
	}

	public void RelicAttackMonsterHandle(params object[] args)
	{
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RelicReadyFightPanel, RelicBuildingType.MonsterPoint);
	}

	public void RelicBattleEndHandle(params object[] args)
	{
		// The end window gets a UI wrapper of the cached end data. Its exit event runs
		// OnCloseButton, which closes this window and destroys the map.
		RelicBattleEndUIData pData = new RelicBattleEndUIData(Singleton<DataManager>.Instance.mRelicDefendData.mRelicBattleEndData);
		RelicBattleEndPanel relicBattleEndPanel = (RelicBattleEndPanel)Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RelicBattleEndPanel, pData);
		relicBattleEndPanel.exitEvent += OnCloseButton;
	}

	public void RuneDataChangHandle(params object[] args)
	{
		RefreshRuneData();
	}

	public void JoinRelicDefendHandle(params object[] args)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		// Camp 0 is announced as Sentinel in green and other camps as Scourge in red. TaskChange
		// is then raised for task listeners.
		int campId = Singleton<DataManager>.Instance.mRelicDefendData.mJoinRelicDefendData.CampId;
		string pArg = ((campId != 0) ? Tools.ChangeColor(Localization.Get("Scourge"), TextColor.Red) : Tools.ChangeColor(Localization.Get("Sentinel"), TextColor.Green));
		string pTxt = string.Format(Localization.Get("RelicCastleResult"), pArg);
		DlgYesNoUIData pData = new DlgYesNoUIData(null, string.Empty, pTxt, DlgYesNoType.Confirm);
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, pData);
		RaiseEvent(TaskEvent.TaskChange.ToString());
	}

	public void OnClickRune(long pID)
	{
		// A state of -1 opens nothing; otherwise the rune info dialog opens in Lock mode with the
		// rune's ID, RuneId and state.
		int runeState = ViewRelicBattleInfoData.GetRuneState(pID);
		if (runeState != -1)
		{
			int runeIdByID = ViewRelicBattleInfoData.GetRuneIdByID(pID);
			RuneInfoUIData pParam = new RuneInfoUIData(ShowRuneUIType.Lock);
			pParam.Id = pID;
			pParam.RuneId = runeIdByID;
			pParam.State = runeState;
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgRuneInfo, pParam);
		}
	}

	public void OnGetShieldButton()
	{
		RelicGetImmortalShieldData.RequestData();
	}

	public void OnTopFight()
	{
		// Camp 1 targets tower 1 and other camps tower 2; pairs 1/2, 3/4 and 5/6 are top, middle
		// and bottom, as in SetMapModel. The second argument is 2 here and in OnBottomFight.
		int num = ((Singleton<DataManager>.Instance.mRelicDefendData.mJoinRelicDefendData.CampId == 1) ? 1 : 2);
		RelicAttackTowerData.RequestData(num, 2);
	}

	public void OnCenterFight()
	{
		// The second argument is 1 when team 1 has heroes, else 2; camp 1 targets tower 3 and
		// other camps tower 4.
		int num = ((Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicTeamData.Team1HeroList.Count > 0) ? 1 : 2);
		int num2 = ((Singleton<DataManager>.Instance.mRelicDefendData.mJoinRelicDefendData.CampId == 1) ? 3 : 4);
		RelicAttackTowerData.RequestData(num2, num);
	}

	public void OnBottomFight()
	{
		int num = ((Singleton<DataManager>.Instance.mRelicDefendData.mJoinRelicDefendData.CampId == 1) ? 5 : 6);
		RelicAttackTowerData.RequestData(num, 2);
	}

	public void OnRoushanButton()
	{
		// Only team 1 may attack Roushan, and only team 2 the monster point below. With an empty
		// team, a tip is shown instead of a request.
		if (Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicTeamData.Team1HeroList.Count > 0)
		{
			RelicAttackRoushanData.RequestData(1);
		}
		else
		{
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("OnlyTeam1AttackRoushan"));
		}
	}

	public void OnMonsterButton()
	{
		if (Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicTeamData.Team2HeroList.Count > 0)
		{
			RelicAttackMonsterData.RequestData(2);
		}
		else
		{
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("OnlyTeam2AttackMonster"));
		}
	}

	public void OnCloseButton()
	{
		// Destroying the map instance makes the next OnOpen create a fresh one.
		CloseWindow();
		UnityEngine.Object.Destroy(MapModelInstance);
	}

	public void OnLookTeam()
	{
	}

	public void OnBackCityButton()
	{
	}

	public void OnRebirthButton()
	{
	}

	public void OnRecoveryButton()
	{
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RelicBackCastlePanel);
	}

	public void OnShopButton()
	{
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RelicShopPanel);
	}

	public void OnJoinBattleBtn()
	{
		// Saving closes the select window and sends the join request, whose response reaches
		// JoinRelicDefendHandle.
		RelicSelectTeamPanel relicSelectTeamPanel = (RelicSelectTeamPanel)Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RelicSelectTeamPanel);
		relicSelectTeamPanel.saveTeamEvent += OnSaveTeamHandle;
		relicSelectTeamPanel.SelectTeamExitEvent += OnQuitJoinBattleHandle;
	}

	public void OnTopLogButton()
	{
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RelicFightLogPanel);
	}

	public void OnKillRankButton()
	{
		ViewKillRankData.RequestData();
	}
}
