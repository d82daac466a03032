/*
 * Runs the sign-up and waiting phase of the guild score battle. A config object is built from the
 * current check data, and the part shows the countdown, costs, the player's defence heroes and a
 * list of guild members. The chief selects members through MemberSignUpCell switches; switchMember
 * keeps the chosen count, chosen IDs and total battle point in step, and onSignUp sends the IDs
 * only when the count equals the required participants. Server replies arrive through handlers
 * registered in OnEnable: a sign-up reply patches the config in place, while defence changes and
 * the countdown reaching zero raise forceRefreshEvent so the owner reloads everything.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plain state for the sign-up part, filled by one of two factory methods and later patched by
/// updateConfig. totalBattlePoint starts at 0 and is recomputed by the part itself.
/// </summary>
public class ScoreBattleSignUpConfig {
    public bool isWait;
    public bool isMaster;
    public bool hasSignUp;
    public bool beenChoosed;
    public long timeLeft;
    public int participants;
    public int totalBattlePoint;
    public int battlePoint;
    public List<DefenceHero> defenceHeroes;
    public List<GuildMember> memberInfos;
    public long needGoldNum;
    public int needItemNum;
    public long ownGold;
    public int ownItem;
    public bool isGoldEnough;
    public bool isItemEnough;

    public static ScoreBattleSignUpConfig configScoreBattleSignUpWithData(ScoreBattleCheckData pCheckData) {
        ScoreBattleSignUpConfig config = new ScoreBattleSignUpConfig();
        config.isWait = false;
        // The player counts as master only when their guild career equals the chief job value.
        config.isMaster = SocialityInfoData.getCurrent().career == (int)SocialityMemberJob.SocialityMember_Chief;
        config.hasSignUp = pCheckData.hasSignUp;
        if (config.hasSignUp) {
            // After sign-up, the current player is marked chosen when their player ID appears in
            // the check data's members; otherwise beenChoosed is false.
            config.beenChoosed = pCheckData.members.Find(obj => obj.playerID == PlayerDetailData.getCurrent().playerID) == null ? false : true;
        }
        else {
            config.beenChoosed = false;
        }
        config.timeLeft = pCheckData.timeLeft;
        config.participants = pCheckData.participantCount;
        config.totalBattlePoint = 0;
        config.battlePoint = pCheckData.battlePoint;
        config.defenceHeroes = new List<DefenceHero>();
        // Without a set defence the list stays empty, so every defence icon gets hidden.
        if (pCheckData.hasSetDefence) {
            config.defenceHeroes = new List<DefenceHero>(pCheckData.defenceHeroes);
        }
        config.memberInfos = new List<GuildMember>(pCheckData.members);
        // Costs come from the guild's upgrade metadata. For example, owning 800 gold against a
        // cost of 1000 gives isGoldEnough false, which later colours the owned amount red.
        SocialityUpgradeMetadata meta = SocialityInfoData.getCurrent().pUpgradeData;
        config.needGoldNum = meta.regularFundCost;
        config.needItemNum = SocialityUpgradeDataStore.getRegularItemCount(meta);
        config.ownGold = SocialityInfoData.getCurrent().gold;
        config.ownItem = SocialityAssetsData.GetAssetCount(SocialityUpgradeDataStore.getRegularItemID(meta));
        config.isGoldEnough = config.ownGold >= config.needGoldNum;
        config.isItemEnough = config.ownItem >= config.needItemNum;

        return config;
    }

    public static ScoreBattleSignUpConfig configScoreBattleWaitWithData(ScoreBattleCheckData pCheckData) {
        ScoreBattleSignUpConfig config = new ScoreBattleSignUpConfig();
        // The wait variant fixes isMaster, hasSignUp and beenChoosed to false and leaves the cost
        // fields at their defaults of 0 and false.
        config.isWait = true;
        config.isMaster = false;
        config.hasSignUp = false;
        config.beenChoosed = false;
        config.timeLeft = pCheckData.timeLeft;
        config.participants = pCheckData.participantCount;
        config.totalBattlePoint = 0;
        config.battlePoint = pCheckData.battlePoint;
        config.defenceHeroes = new List<DefenceHero>();
        if (pCheckData.hasSetDefence) {
            config.defenceHeroes = new List<DefenceHero>(pCheckData.defenceHeroes);
        }
        config.memberInfos = new List<GuildMember>(pCheckData.members);
        return config;
    }

    public GuildMember getMemberByID(long pMemberID) {
        // Returns null when no member has the ID.
        return memberInfos.Find(obj => obj.playerID == pMemberID);
    }

    /// <summary>
    /// Patches only the fields a sign-up reply can change; timeLeft, participants, isMaster and the
    /// cost fields keep their values. When the reply has no defence set, the previous defence list
    /// stays.
    /// </summary>
    public void updateConfig(ScoreBattleCheckData pCheckData) {
        hasSignUp = pCheckData.hasSignUp;
        battlePoint = pCheckData.battlePoint;
        if (hasSignUp) {
            beenChoosed = pCheckData.members.Find(obj => obj.playerID == PlayerDetailData.getCurrent().playerID) == null ? false : true;
        }
        else {
            beenChoosed = false;
        }
        if (pCheckData.hasSetDefence) {
            defenceHeroes = new List<DefenceHero>(pCheckData.defenceHeroes);
        }
        memberInfos.Clear();
        memberInfos = new List<GuildMember>(pCheckData.members);
    }
}

public class ScoreBattleSignUpPart : MonoNotifier, ListViewDelegate {
    ScoreBattleSignUpConfig config;

    public event EventWithNoArgs forceRefreshEvent;

    public GameObject signUpPart;
    public GameObject waitPart;
    public GameObject signUpBack;
    public GameObject waitBack;
    public UILabel labelTime;
    public UILabel labelTotalBattlePoint;
    public UILabel labelParticipants;
    public UILabel labelBattlePoint;
    public HeroIconItem[] defenceHeroIcons;
    public UILabel labelGold;
    public UILabel labelItem;
    public UILabel labelInformation;

    public GameObject masterPart;
    public GameObject memberPart;
    public GameObject donePart;
    public GameObject notYetPart;
    public GameObject defenceLockMask;
    public UILabel labelDefenceTip;

    public ListView memberListView;
    public GameObject memberListCell;

    public GameObject memberDetailPrefab;

    /// <summary>
    /// choosedMember and choosedIDs are changed together by switchMember and rebuilt from the cells
    /// at the end of updateSignUpState. onSignUp compares the count with the required participants
    /// and sends the IDs.
    /// </summary>
    private int choosedMember;
    private List<long> choosedIDs = new List<long>();

    private TimerCounter timerCounter;

    /// <summary>
    /// Handlers are registered here and removed in OnDisable, so replies reach only an active part.
    /// The TimerCounter component is created once and reused on later enables, and setTime is
    /// attached each time to match the detach in OnDisable.
    /// </summary>
    void OnEnable() {
        AddEventHandler(ScoreBattleEvent.SignUp.ToString(), signUpDataBack);
        AddEventHandler(ScoreBattleEvent.SetDefence.ToString(), setDefenceDataBack);
        AddEventHandler(ScoreBattleEvent.CheckAllied.ToString(), alliedDataBack);
        if (timerCounter == null) {
            timerCounter = this.gameObject.AddComponent<TimerCounter>();
        }
        else {
            timerCounter = this.gameObject.GetComponent<TimerCounter>();
        }
        timerCounter.countEvent += setTime;
    }

    void OnDisable() {
        RemoveEventHandler(ScoreBattleEvent.SignUp.ToString(), signUpDataBack);
        RemoveEventHandler(ScoreBattleEvent.SetDefence.ToString(), setDefenceDataBack);
        RemoveEventHandler(ScoreBattleEvent.CheckAllied.ToString(), alliedDataBack);
        timerCounter.countEvent -= setTime;
    }

    public void initSignUpPart(ScoreBattleSignUpConfig pConfig) {
        config = pConfig;

        signUpPart.SetActive(!config.isWait);
        waitPart.SetActive(config.isWait);
        signUpBack.SetActive(!config.isWait);
        waitBack.SetActive(config.isWait);
        labelTime.text = UsefulMath.getTime(config.timeLeft);
        labelTotalBattlePoint.text = Localization.Get("ScoreBattle_TotalBP") + config.totalBattlePoint;
        // choosedMember still holds the value from any earlier session here; updateSignUpState
        // below rewrites this label.
        labelParticipants.text = Localization.Get("ScoreBattle_ChoosedMember") + choosedMember + "/" + config.participants;
        labelGold.text = Tools.ChangeColor(config.ownGold.ToString(), config.isGoldEnough ? TextColor.White : TextColor.Red) +
            "/"+config.needGoldNum;
        labelItem.text = Tools.ChangeColor(config.ownItem.ToString(), config.isItemEnough ? TextColor.White : TextColor.Red) +
            "/" + config.needItemNum;


        // The chief gets no information text. For others it depends on sign-up: chosen or not
        // chosen after sign-up, and not joined or not in before it, split by whether this is the
        // wait view.
        if (!config.isMaster) {

            if (config.hasSignUp) {
                if (config.beenChoosed) {
                    labelInformation.text = Localization.Get("ScoreBattle_YesIn");
                }
                else {
                    labelInformation.text = Localization.Get("ScoreBattle_NotChoosed");
                }
            }
            else {
                if (config.isWait) {
                    labelInformation.text = Localization.Get("ScoreBattle_NotJoined");
                }
                else {
                    labelInformation.text = Localization.Get("ScoreBattle_NotIn");
                }
            }
        }

        updateDefence();
        updateSignUpState();

        // The countdown starts from timeLeft and reports into setTime, which reads its argument as
        // milliseconds.
        timerCounter.startCountSeconds(config.timeLeft,1000, true);

        //查看攻守编组说明
        if (!config.isWait) {
            // The help panel opens by itself only while the guide step is unfinished. Finishing
            // the step first stops it opening again.
            if (Singleton<GuideManager>.Instance.CheckGuideSimple(GuideWeakStep.SCORE_BATTLE_INTRODUCE)) {
                Singleton<GuideManager>.Instance.FinishGuideSimple(GuideWeakStep.SCORE_BATTLE_INTRODUCE);
                onOpenHelp();
            }
        }
    }

    void updateDefence() {
        labelBattlePoint.text = Localization.Get("Arean_Combat") + config.battlePoint.ToString();

        for (int i = 0; i < defenceHeroIcons.Length; i++) {
            if (i < config.defenceHeroes.Count) {
                DefenceHero defence = config.defenceHeroes[i];
                HeroMetadata heroInfo = HeroDataStore.getDataByHeroID(defence.heroID);
                defenceHeroIcons[i].gameObject.SetActive(true);
                defenceHeroIcons[i].configHeroIconItem(
                    HeroDataStore.getIconOfAvatarIndex(heroInfo, defence.heroAvatarIndex),
                    defence.heroStar, defence.heroQuality, defence.heroLevel);
            }
            else {
                defenceHeroIcons[i].gameObject.SetActive(false);
            }
        }
    }

    void updateSignUpState() {

        // After sign-up the total covers every entry in memberInfos, and the participant label
        // shows the full count, for example 5/5.
        if (config.hasSignUp) {
            config.totalBattlePoint = 0;
            foreach (GuildMember member in config.memberInfos) {
                config.totalBattlePoint += member.battlePoint;
            }
            labelTotalBattlePoint.text = Localization.Get("ScoreBattle_TotalBP") + config.totalBattlePoint;
            labelParticipants.text = Localization.Get("ScoreBattle_ChoosedMember") + config.participants + "/" + config.participants;
        }
        else {
            config.totalBattlePoint = 0;
            // Before registration the total counts only chosen IDs; IDs no longer in memberInfos
            // are skipped.
            foreach (long id in choosedIDs) {
                // For example, if the chosen members hold 1200 and 800 battle point, the total is
                // 2000; if the second member has left, it is 1200.
                GuildMember member = config.getMemberByID(id);
                if (member != null) {
                    config.totalBattlePoint += member.battlePoint;
                }
            }
            labelTotalBattlePoint.text = Localization.Get("ScoreBattle_TotalBP") + config.totalBattlePoint;
            labelParticipants.text = Localization.Get("ScoreBattle_ChoosedMember") + choosedMember + "/" + config.participants;
        }

        masterPart.SetActive(config.isMaster);
        memberPart.SetActive(!config.isMaster);

        donePart.SetActive(config.hasSignUp);
        notYetPart.SetActive(!config.hasSignUp);

        // Once signed up and chosen, the lock mask shows and the tip switches to the red lock
        // text; otherwise the green defence tip shows.
        defenceLockMask.SetActive(config.hasSignUp && config.beenChoosed);
        labelDefenceTip.text = (config.hasSignUp && config.beenChoosed) ? Tools.ChangeColor(Localization.Get("ScoreBattle_DefenceLockTip"), TextColor.Red) :
            Tools.ChangeColor(Localization.Get("ScoreBattle_DefenceTip"), TextColor.Green);


        //刷新成员列表
        List<ListCell> cells = memberListView.getCells();
        // The list is rebuilt only when the cell count differs from the member count, say 5 cells
        // for 6 members. Otherwise each existing cell is re-initialised in place, which keeps its
        // isChoosed flag.
        bool needReload = cells == null || cells.Count != config.memberInfos.Count;
        if (needReload) {
            memberListView.setDelegate(this);
            memberListView.backToTop();
            memberListView.reloadData();
        }
        else {
            for (int i = 0; i < memberListView.getCells().Count; i++) {
                MemberSignUpCell cell = (MemberSignUpCell)memberListView.getCells()[i];
                cell.initMemberSignUpCell(MemberSignUpConfig.configMemberSignUpWithData(config.memberInfos[i],
                    config.isMaster, config.hasSignUp));
            }
        }

        // The chosen count and IDs are rebuilt from the cells' isChoosed flags, pairing cell i
        // with memberInfos[i]. This keeps them matching what the list shows for later switchMember
        // and onSignUp calls.
        choosedMember = 0;
        choosedIDs.Clear();
        for (int i = 0; i < memberListView.getCells().Count; i++) {
            MemberSignUpCell cell = (MemberSignUpCell)memberListView.getCells()[i];
            if (cell.isChoosed) {
                choosedMember += 1;
                choosedIDs.Add(config.memberInfos[i].playerID);
            }
        }
    }

    /// <summary>
    /// Updates the running count, IDs and total by one member instead of recounting. For example,
    /// with 5 participants and 2 chosen, turning on a member with 900 battle point gives 3/5 and
    /// adds 900 to the total.
    /// </summary>
    void switchMember(int pIndex,bool pIsOn) {
        if (pIsOn) {
            choosedIDs.Add(config.memberInfos[pIndex].playerID);
            choosedMember += 1;
            config.totalBattlePoint += config.memberInfos[pIndex].battlePoint;
        }
        else {
            choosedIDs.Remove(config.memberInfos[pIndex].playerID);
            choosedMember -= 1;
            config.totalBattlePoint -= config.memberInfos[pIndex].battlePoint;
        }

        labelTotalBattlePoint.text = Localization.Get("ScoreBattle_TotalBP") + config.totalBattlePoint;
        labelParticipants.text = Localization.Get("ScoreBattle_ChoosedMember") + choosedMember + "/" + config.participants;
    }

    /// <summary>
    /// Asks the server for the tapped member's details; the popup appears in alliedDataBack.
    /// </summary>
    void chooseMember(int pIndex) {
        sendAlliedData(config.memberInfos[pIndex].playerID);
    }

    //点击报名按钮
    public void onSignUp() {
        // Sign-up needs exactly the participant count. With 5 required and 3 chosen, the tip names
        // 2 in red; with 6 chosen, it names 1 too many.
        if (choosedMember < config.participants) {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] 
            {
                string.Format(Localization.Get("ScoreBattle_YouNeedMore"),Tools.ChangeColor((config.participants-choosedMember).ToString(),TextColor.Red))
            });
            return;
        }
        if (choosedMember > config.participants) {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] 
            {
                string.Format(Localization.Get("ScoreBattle_YouNeedLess"),Tools.ChangeColor((choosedMember-config.participants).ToString(),TextColor.Red))
            });
            return;
        }

        // Only after the player confirms does resultHandler send the request.
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, new object[] 
                {new DlgYesNoUIData(resultHandler, Localization.Get("ScoreBattle_SignUpTip"), Localization.Get("ScoreBattle_SignUpSure"), DlgYesNoType.YesNo, "", "",true)});
    }

    void resultHandler(int pResult) {
        // A result of 1 is the confirm choice; any other result sends nothing.
        if (pResult == 1) {
            sendSignUpData();
        }
    }

    //点击成员编组按钮
    public void onSetDefence() {
        // The formation panel's sureEvent hands the chosen hero list to sendSetDefence.
        FormationPanelRoot root = (FormationPanelRoot)Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.FormationPanel);
        root.initFormationPanel(BattleFormationType.ScoreDefence);
        root.sureEvent += sendSetDefence;
    }

    //打开规则界面
    public void onOpenHelp() {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.ScoreBattleHelpPanel, new object[] { HelpType.Step1 });
    }

    //倒计时
    void setTime(long pMS) {
        labelTime.text = UsefulMath.getTime(pMS);

        // When the countdown reaches zero or below, forceRefreshEvent asks the owner to request
        // fresh check data and redraw.
        if (pMS <= 0) {
            if (forceRefreshEvent != null) {
                forceRefreshEvent();
            }
        }            
    }

    #region 成员列表

    public int numberOfCells(UIGrid pContainer) {
        return config.memberInfos.Count;
    }
    /// <summary>
    /// Each cell is a new child of the grid, built from the memberListCell prefab. Its switch and
    /// choose events are hooked to this part, so switchMember and chooseMember receive the cell's
    /// index.
    /// </summary>
    public ListCell configCellWithIndex(UIGrid pContainer, int pIndex) {
        GameObject memberObject = NGUITools.AddChild(pContainer.gameObject, memberListCell);
        MemberSignUpCell cell = memberObject.GetComponent<MemberSignUpCell>();
        cell.initMemberSignUpCell(MemberSignUpConfig.configMemberSignUpWithData(config.memberInfos[pIndex],
            config.isMaster, config.hasSignUp));
        cell.switchEvent += switchMember;
        cell.chooseEvent += chooseMember;
        return cell;
    }
    public void finishLoading(UIGrid pContainer) { }

    #endregion

    #region 数据相关

    //报名按钮消息
    void sendSignUpData() {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        // choosedIDs is sent as it stands; onSignUp has already checked choosedMember against
        // participants.
        ScoreBattleSignUpData.requestScoreBattleSignUpData(choosedIDs);
    }

    void signUpDataBack(params object[] pArgs) {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
        // The reply is read from ScoreBattleCheckData.getCurrent(), and updateSignUpState then
        // redraws the list, labels and selections from the patched config.
        config.updateConfig(ScoreBattleCheckData.getCurrent());
        updateSignUpState();
    }

    //编组成员
    void sendSetDefence(List<int> pDefendHeroList) {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        ScoreBattleDefenceData.requestScoreBattleDefenceData(pDefendHeroList);
    }

    void setDefenceDataBack(params object[] pArgs) {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
        // Instead of patching the config, the owner is asked to reload the whole panel with fresh
        // check data.
        if (forceRefreshEvent != null) {
            forceRefreshEvent();
        }
    }

    //查看队友布阵
    void sendAlliedData(long pTargetID) {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        ScoreBattleAlliedData.requestScoreBattleAlliedData(pTargetID);
    }

    void alliedDataBack(params object[] pArgs) {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
        // The detail popup is added as a child of this part and built from the latest allied data;
        // it removes itself through closeDetail.
        ScoreBattleMemberDetail detail = NGUITools.AddChild(gameObject, memberDetailPrefab).GetComponent<ScoreBattleMemberDetail>();
        detail.initScoreBattleMemberDetail(ScoreBattleMemberConfig.configScoreBattleMember(ScoreBattleAlliedData.getCurrent()));
    }

    #endregion
}
