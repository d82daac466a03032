/*
 * Shows the matching phase of a score battle: the countdown, the chosen members, their total
 * battle point and guild counts. ScoreBattleMatchConfig sums up a ScoreBattleCheckData.
 * ScoreBattleMatchPart fills the labels and acts as ListViewDelegate for the member list. Tapping
 * a cell sends an allied-data request; the CheckAllied event then opens a member detail pop-up. As
 * in the fight part, the timer calls for a forced refresh when it reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreBattleMatchConfig {

	public bool beenChoosed;
	public long timeLeft;
	public int participants;
	public int totalBattlePoint;
	public int joinedGuilds;
	public int compansationScore;
	public List<GuildMember> memberInfos;

	public static ScoreBattleMatchConfig configScoreBattleMatchWithData(ScoreBattleCheckData pCheckData){

		ScoreBattleMatchConfig tConfig = new ScoreBattleMatchConfig();

		// True when the current player's ID is among the chosen members. If not, a notice is shown
		// at the end of initMatchPart.
		tConfig.beenChoosed = pCheckData.members.Find(delegate(GuildMember obj) {
				return obj.playerID == PlayerDetailData.getCurrent().playerID;
		}) != null;
		tConfig.timeLeft = pCheckData.timeLeft;
		tConfig.participants = pCheckData.participantCount;
		tConfig.joinedGuilds = pCheckData.joinedGuilds;
		tConfig.compansationScore = pCheckData.compansationScore;
		tConfig.memberInfos = new List<GuildMember>(pCheckData.members);

		// The total is the sum of all chosen members' battle points, for example 1200 + 800 + 950
		// = 2950.
		tConfig.totalBattlePoint = 0;
		foreach(GuildMember member in tConfig.memberInfos){
			tConfig.totalBattlePoint += member.battlePoint;
		}

		return tConfig;
	}
}

public class ScoreBattleMatchPart : MonoNotifier, ListViewDelegate {

	private ScoreBattleMatchConfig config;

	public UILabel labelTime;
	public UILabel labelTotalBattlePoint;
	public UILabel labelParticipants;
	public UILabel labelTeamNumber;
	public UILabel labelJoinedGuild;
	public UILabel labelCompasationScore;

	public ListView memberListView;
	public GameObject memberListCell;

	public GameObject memberDetailPrefab;

	private TimerCounter timerCounter;

	public event EventWithNoArgs forceRefreshEvent;

	private void OnEnable(){
		AddEventHandler(ScoreBattleEvent.CheckAllied.ToString(), alliedDataBack);
		
		// The first enable adds the TimerCounter and later enables fetch it. Either way setTime is
		// attached to the same component that OnDisable detaches from.
		if(timerCounter == null){
			timerCounter = gameObject.AddComponent<TimerCounter>();
		}else{
			timerCounter = gameObject.GetComponent<TimerCounter>();
		}
		
		timerCounter.countEvent += setTime;
	}
	
	private void OnDisable(){
		RemoveEventHandler(ScoreBattleEvent.CheckAllied.ToString(), alliedDataBack);
		
		timerCounter.countEvent -= setTime;
	}

	public void initMatchPart(ScoreBattleMatchConfig pConfig){

		config = pConfig;

		labelTime.text = UsefulMath.getTime(config.timeLeft);
		labelTotalBattlePoint.text = Localization.Get("ScoreBattle_TotalBP")+config.totalBattlePoint.ToString();
		// The participant count is shown as both the number chosen and the total, for example
		// 10/10.
		labelParticipants.text = Localization.Get("ScoreBattle_ChoosedMember")+config.participants+"/"+config.participants;
		labelTeamNumber.text = string.Format(Localization.Get("ScoreBattle_Stage"), config.participants);
		// A guild count of zero is shown as a "counting" text instead of 0.
		labelJoinedGuild.text = (config.joinedGuilds == 0 ? Localization.Get("ScoreBattle_Counting") : config.joinedGuilds.ToString());
		labelCompasationScore.text = config.compansationScore.ToString();

		// The list is rebuilt only when the member count changes; a same-count refresh fills the
		// old cells with the new members.
		if(memberListView.getCells() == null || memberListView.getCells().Count != config.memberInfos.Count){
			memberListView.setDelegate(this);
			memberListView.reloadData();
		}else{
			foreach(ListCell cell in memberListView.getCells()){
				((MemberMatchCell)cell).initMemberMatchCell(MemberMatchConfig.configMemberMatchWithData(config.memberInfos[cell.index]));
			}
		}

		// Each call restarts the countdown from the new timeLeft with 1000 ms ticks.
		timerCounter.startCountSeconds(config.timeLeft, 1000, true);

		// Guide step 1001 opens the help panel once, while the guide is still pending.
		if(GuideManager.Instance.CheckGuideSimple(1001)){
			GuideManager.Instance.FinishGuideSimple(1001);
			onOpenHelp();
		}

		if(!config.beenChoosed){
			UIWindowManager.Instance.OpenWindow(WindowID.DlgTipYesNo, new DlgYesNoUIData(null, "", Localization.Get("ScoreBattle_NotChoosed"), DlgYesNoType.Confirm));
		}
	}
	
	private void chooseMember(int pIndex){
		// The cell index is used directly as an index into memberInfos, since the cells were built
		// in that order.
		sendAlliedData(config.memberInfos[pIndex].playerID);
	}
	
	public void onOpenHelp(){
		UIWindowManager.Instance.OpenWindow(WindowID.ScoreBattleHelpPanel, HelpType.Step2);
	}

	private void setTime(long pMS){
		labelTime.text = UsefulMath.getTime(pMS);

		if(pMS <= 0 && forceRefreshEvent != null){
			forceRefreshEvent();
		}
	}

	/// <summary>
	/// The list view asks for this count on reloadData and then calls configCellWithIndex once for
	/// each index.
	/// </summary>
	public int numberOfCells(UIGrid pContainer) {
		return config.memberInfos.Count;
	}
	
	public ListCell configCellWithIndex(UIGrid pContainer, int pIndex) {
		MemberMatchCell matchCell = NGUITools.AddChild(pContainer.gameObject, memberListCell).GetComponent<MemberMatchCell>();
		matchCell.initMemberMatchCell(MemberMatchConfig.configMemberMatchWithData(config.memberInfos[pIndex]));
		// Each new cell reports taps to chooseMember. Cells reused through the refresh path keep
		// the handler they got when they were built.
		matchCell.chooseEvent += chooseMember;
		return matchCell;
	}
	
	public void finishLoading(UIGrid pContainer) {}
	
	private void sendAlliedData(long pTargetID){
		// The wait dialog stays open until alliedDataBack closes it when the CheckAllied event
		// arrives.
		UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);		
		ScoreBattleAlliedData.requestScoreBattleAlliedData(pTargetID);
	}
	
	private void alliedDataBack(params object[] pArgs){
		
		UIWindowManager.Instance.CloseWindow(WindowID.DlgTipWait, false);
		
		ScoreBattleMemberDetail memberDetail = NGUITools.AddChild(gameObject, memberDetailPrefab).GetComponent<ScoreBattleMemberDetail>();
		memberDetail.initScoreBattleMemberDetail(ScoreBattleMemberConfig.configScoreBattleMember(ScoreBattleAlliedData.getCurrent()));
	}
}
