/*
 * Drives the fight screen of a score battle: a friend map and an enemy map of garrisons, the
 * clock, star totals, and the result and reward pop-ups. initFightPart fills everything from a
 * ScoreBattleFightConfig. OnEnable and OnDisable attach the tab, map, timer and server-event
 * handlers. Tapping a garrison runs checkGarrison, then sendCheckGarrisonData, then waits for the
 * CheckGarrison event, and garrisonDataBack opens a detail pop-up whose fight button leads to
 * fight. The hasShowedUp and alreadyShowResult flags last only for one enabled period, because
 * OnDisable clears them.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreBattleFightPart : MonoNotifier {

	private ScoreBattleFightConfig config;

	public GameObject helpButton;
	public GameObject resultPart;

	public TabViewButton mapTab;
	public ScoreBattleMap mapCom;

	public UILabel labelTime;
	public UILabel labelGainStar;
	public UILabel labelAttackCount;
	public UILabel labelFriendStar;
	public UILabel labelEnemyStar;
	public UILabel labelFriendName;
	public UILabel labelEnemyName;
	public UILabel labelTimeToNext;

	[SerializeField]private GameObject garrisonDetailPrefab;
	[SerializeField]private GameObject resultDetailPrefab;
	[SerializeField]private GameObject logDetailPrefab;
	
	public event EventWithNoArgs forceRefreshEvent;

	/// <summary>
	/// This field is not read anywhere in this class.
	/// </summary>
	private List<GuildGarrison> currentGarrisonList;
	/// <summary>
	/// Chooses which garrison list is shown and searched. Tab index 0 means the friend map and
	/// index 1 the enemy map.
	/// </summary>
	private bool isInFriendMap;

	/// <summary>
	/// These flags make the first-map choice and the result pop-up happen once per enabled period.
	/// OnDisable resets both.
	/// </summary>
	private bool hasShowedUp;
	private bool alreadyShowResult;

	private TimerCounter timerCounter;

	public void initFightPart(ScoreBattleFightConfig pConfig){

		config = pConfig;

		// The starting map is chosen only on the first init after enabling. Later refreshes keep
		// the map the player picked, so a finished battle opens on the friend map and a running
		// one on the enemy map.
		if(!hasShowedUp){
			hasShowedUp = true;
			isInFriendMap = config.isResult;
		}

		mapTab.setInitTab((isInFriendMap ? 0 : 1));
		// The map panel is drawn one depth below this part's parent panel; ScoreBattleMap
		// subtracts the 1.
		mapCom.initScoreBattleMap(ScoreBattleMapConfig.configScoreBattleMap(isInFriendMap, (isInFriendMap ? config.friendGarrisons : config.enemyGarrisons), config.lockList, transform.parent.GetComponent<UIPanel>().depth));

		helpButton.SetActive(!config.isResult);
		resultPart.SetActive(config.isResult);

		if(!config.isResult){
			labelTime.text = UsefulMath.getTime(config.timeLeft);
		}else{
			labelTime.text = Localization.Get("ScoreBattle_GameOver");
			// In a finished battle the clock counts down to the next battle, so the main time
			// label shows a game-over text instead.
			labelTimeToNext.text = string.Format(Localization.Get("ScoreBattle_NextCount"), Tools.ChangeColor(UsefulMath.getTime(config.timeLeft).ToString(), TextColor.Yellow));
		}

		labelGainStar.text = config.gainStars.ToString();
		// The limit of 2 attacks is written into the text; config.attackCount is the number left.
		labelAttackCount.text = config.attackCount + "/2";
		labelFriendStar.text = config.friendStars.ToString();
		labelEnemyStar.text = config.enemyStars.ToString();
		labelFriendName.text = config.friendName;
		labelEnemyName.text = config.enemyName;

		// Restarts the countdown from config.timeLeft with 1000 ms ticks. Each tick calls setTime.
		timerCounter.startCountSeconds(config.timeLeft, 1000, true);

		// The result pop-up is added as a child only once per enabled period, even if the part is
		// refreshed many times.
		if(config.isResult && !alreadyShowResult){
			alreadyShowResult = true;
			ScoreBattleResultDetail resultDetail = NGUITools.AddChild(gameObject, resultDetailPrefab).GetComponent<ScoreBattleResultDetail>();
			resultDetail.initScoreBattleResultDetail(ScoreBattleResultConfig.configScoreBattleResult(ScoreBattleCheckData.getCurrent()));
		}

		if(ScoreBattleEndData.getCurrent() != null && ScoreBattleEndData.getCurrent().hasUnShowedContribution()){
			// gainStar is read before takeContributionAway is called. The dialog shows both
			// values, and the dialog is only opened when hasUnShowedContribution reports an
			// amount.
			int gainStars = ScoreBattleEndData.getCurrent().gainStar;
			int gainContribution = ScoreBattleEndData.getCurrent().takeContributionAway();
			UIWindowManager.Instance.OpenWindow(WindowID.DlgTipYesNo, new DlgYesNoUIData(null, Localization.Get("ScoreBattle_ContributionReward"), string.Format(Localization.Get("ScoreBattle_RewardTip"), Tools.ChangeColor(gainStars.ToString(), TextColor.Green), 
			                                                              Tools.ChangeColor(gainContribution.ToString(), TextColor.Green)), DlgYesNoType.Confirm));
		}

		// Guide step 1002 opens the help panel automatically, but only during a running battle and
		// only while that guide is still pending.
		if(!config.isResult && GuideManager.Instance.CheckGuideSimple(1002)){
			GuideManager.Instance.FinishGuideSimple(1002);
			onOpenHelp();
		}
	}
	
	private void OnEnable(){
		AddEventHandler(ScoreBattleEvent.CheckGarrison.ToString(), garrisonDataBack);

		// On the first enable a TimerCounter is added. On later enables the one already on this
		// GameObject is fetched, so the handler below is attached to the same timer that OnDisable
		// detaches from.
		if(timerCounter == null){
			timerCounter = gameObject.AddComponent<TimerCounter>();
		}else{
			timerCounter = gameObject.GetComponent<TimerCounter>();
		}
		
		mapTab.chooseEvent += chooseMap;
		mapCom.checkGarrisonEvent += checkGarrison;
		timerCounter.countEvent += setTime;
	}
	
	private void OnDisable(){
		RemoveEventHandler(ScoreBattleEvent.CheckGarrison.ToString(), garrisonDataBack);
		
		mapTab.chooseEvent -= chooseMap;
		mapCom.checkGarrisonEvent -= checkGarrison;
		timerCounter.countEvent -= setTime;

		hasShowedUp = false;
		alreadyShowResult = false;
	}

	public void chooseMap(int pIndex){
		// Rebuilds the map from the chosen side's garrison list. The lock list and panel depth are
		// the same as in initFightPart.
		isInFriendMap = (pIndex == 0 ? true : false);
		mapCom.initScoreBattleMap(ScoreBattleMapConfig.configScoreBattleMap(isInFriendMap, (isInFriendMap ? config.friendGarrisons : config.enemyGarrisons), config.lockList, transform.parent.GetComponent<UIPanel>().depth));
	}
	
	private void checkGarrison(long pPlayerID){

		// If another player already holds this target, the name of that attacker is shown and no
		// server request is sent.
		if(config.isTargetUnderAttack(pPlayerID)){
			UIWindowManager.Instance.OpenWindow(WindowID.DlgTipNomal, string.Format(Localization.Get("ScoreBattle_UnderAttack"), Tools.ChangeColor(config.attackerNameOfTarget(pPlayerID), TextColor.FriendColor)));
			return;
		}

		sendCheckGarrisonData(pPlayerID);
	}
	
	public void onOpenHelp(){
		UIWindowManager.Instance.OpenWindow(WindowID.ScoreBattleHelpPanel, HelpType.Step3);
	}
	
	private void setTime(long pMS){

		if(!config.isResult){
			labelTime.text = UsefulMath.getTime(pMS);
		}else{
			labelTimeToNext.text = string.Format(Localization.Get("ScoreBattle_NextCount"), Tools.ChangeColor(UsefulMath.getTime(pMS), TextColor.Yellow));
		}

		// When the countdown reaches zero, the owner is asked to reload through forceRefreshEvent,
		// so the screen can move to its next phase.
		if(pMS <= 0 && forceRefreshEvent != null){
			forceRefreshEvent();
		}
	}
	
	private void fight(){

		// Attacks are refused once no attack count is left. The target is then looked up on the
		// current map using the ID from the last garrison reply.
		if(config.attackCount <= 0){
			UIWindowManager.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("ScoreBattle_UsedUpChances"));
			return;
		}

		GuildGarrison garrison = null;
		if(isInFriendMap){
			garrison = config.friendGarrisons.Find(delegate(GuildGarrison obj) {
					return obj.player.playerID == ScoreBattleGarrisonData.getCurrent().targetID;
				});
		}else{
			garrison = config.enemyGarrisons.Find(delegate(GuildGarrison obj) {
					return obj.player.playerID == ScoreBattleGarrisonData.getCurrent().targetID;
				});
		}

		// A garrison with no stars left to take cannot be attacked, so the screen stays put
		// instead of switching state.
		if(garrison.leftStar <= 0){
			UIWindowManager.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("ScoreBattle_NoNeed"));
			return;
		}

		GameStateManager.Instance.changeState(GameStateType.ScoreBattleMapState);

	}
	
	public void openLog(){
		ScoreBattleLogDetail logDetail = NGUITools.AddChild(gameObject, logDetailPrefab).GetComponent<ScoreBattleLogDetail>();

		logDetail.initScoreBattleLogDetail(ScoreBattleLogConfig.configScoreBattleLog(config.reportList));
	}

	private void sendCheckGarrisonData(long pTargetID){
		// The wait dialog stays open until garrisonDataBack closes it when the server reply
		// arrives.
		UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);		
		ScoreBattleGarrisonData.requestScoreBattleGarrisonData(pTargetID);
	}
	
	private void garrisonDataBack(params object[] pArgs){
		
		UIWindowManager.Instance.CloseWindow(WindowID.DlgTipWait, false);
		
		GuildMemberGlance player = null;
		// The player is looked up in the list of the map being shown, using the target ID of the
		// latest garrison reply.
		if(isInFriendMap){
			player = config.friendGarrisons.Find(delegate(GuildGarrison obj) {
			     	return obj.player.playerID == ScoreBattleGarrisonData.getCurrent().targetID;
				}).player;	
		}else{
			player = config.enemyGarrisons.Find(delegate(GuildGarrison obj) {
				return obj.player.playerID == ScoreBattleGarrisonData.getCurrent().targetID;
			}).player;		
		}
		
		// Each AttackResult starts with an empty name and 0 stars. A missing report leaves it that
		// way, and the detail view then shows no stars.
		ReportItem tReportItem = null;

		AttackResult first = new AttackResult();
		tReportItem = config.getFirstAttackOfAttacker(player.playerID);
		if(tReportItem != null){
			first.playerName = tReportItem.defenderName;
			first.stars = tReportItem.star;
			// fakeStar is the part of the stars that brought no new gain. With star 3 and gainStar
			// 1, fakeStar is 2, and the detail view dims the first 2 stars.
			first.fakeStar = tReportItem.star - tReportItem.gainStar;
		}

		AttackResult second = new AttackResult();
		tReportItem = config.getSecondAttackOfAttacker(player.playerID);
		if(tReportItem != null){
			second.playerName = tReportItem.defenderName;
			second.stars = tReportItem.star;
			second.fakeStar = tReportItem.star - tReportItem.gainStar;
		}

		AttackResult enemy = new AttackResult();
		tReportItem = config.getEnemyBestAttackOfDefender(player.playerID);
		if(tReportItem != null){
			enemy.playerName = tReportItem.attackerName;
			enemy.stars = tReportItem.star;
		}

		ScoreBattleGarrisonDetail garrisonDetail = NGUITools.AddChild(gameObject, garrisonDetailPrefab).GetComponent<ScoreBattleGarrisonDetail>();
		garrisonDetail.initScoreBattleGarrisonDetail(ScoreBattleGarrisonConfig.configScoreBattleGarrison(player, ScoreBattleGarrisonData.getCurrent(), 
		                                                                                                 first, second, enemy, !isInFriendMap && config.isInBattle));
		garrisonDetail.fightEvent += fight;
	}
}
