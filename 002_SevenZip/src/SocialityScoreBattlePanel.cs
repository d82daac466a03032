/*
 * Hosts the guild score battle window and shows one of three parts according to the battle state
 * in the current check data. Sign-up and wait both use the sign-up part with different configs,
 * and fight and over both use the fight part. New check data is requested on a repeating timer and
 * whenever a part raises forceRefreshEvent, and each Check reply redraws the part that matches the
 * new state. isRefreshing keeps forced refreshes from firing while a request is outstanding.
 */
using UnityEngine;

public class SocialityScoreBattlePanel : UIWindow {

    public ScoreBattleSignUpPart signUpPart;
    public ScoreBattleMatchPart matchPart;
    public ScoreBattleFightPart fightPart;

    private ScoreBattleState currentState = ScoreBattleState.None;
    private bool isRefreshing = false;

    void Awake() {
    }

    void OnEnable() {
        AddEventHandler(ScoreBattleEvent.Check.ToString(), refreshDataBack);
        // refreshState repeats on this object while it is enabled and is stopped in OnDisable, so
        // a disabled window stops requesting.
        TimedDelayCall.startCallingRepeat(gameObject, 30, refreshState, 30, int.MaxValue);
    }
    void OnDisable() {
        RemoveEventHandler(ScoreBattleEvent.Check.ToString(), refreshDataBack);
        TimedDelayCall.stopCalling(gameObject, refreshState);
    }

    protected override void OnOpen(params object[] args) {
        WorldUI worldui = Singleton<UIWindowManager>.Instance.worldUIInstance;
        worldui.ShowSingleResource(ResourceType.None);

        // Subscribed on open and removed in OnClose, so reopening the window does not stack
        // handlers.
        signUpPart.forceRefreshEvent += forceRefresh;
        matchPart.forceRefreshEvent += forceRefresh;
        fightPart.forceRefreshEvent += forceRefresh;

        currentState = (ScoreBattleState)ScoreBattleCheckData.getCurrent().state;
        showCurrentPart();
    }

    protected override void OnClose() {
        WorldUI worldui = Singleton<UIWindowManager>.Instance.worldUIInstance;
        worldui.RecoveryResourceBar();

        signUpPart.forceRefreshEvent -= forceRefresh;
        matchPart.forceRefreshEvent -= forceRefresh;
        fightPart.forceRefreshEvent -= forceRefresh;
    }

    protected override void OnFocusIn() {
        WorldUI worldui = Singleton<UIWindowManager>.Instance.worldUIInstance;
        worldui.ShowSingleResource(ResourceType.None);
    }

    //打开规则界面
    public void openRule() {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RulePanel, new object[] { RuleType.GuildContestRule });
    }

    //判断阶段显示对应界面
    void showCurrentPart() {
        // States without a case, such as None, leave the visible parts as they are.
        switch (currentState) {
            case ScoreBattleState.SignUp:
                signUpPart.gameObject.SetActive(true);
                matchPart.gameObject.SetActive(false);
                fightPart.gameObject.SetActive(false);
                signUpPart.initSignUpPart(ScoreBattleSignUpConfig.configScoreBattleSignUpWithData(ScoreBattleCheckData.getCurrent()));
                break;
            case ScoreBattleState.Match:
                signUpPart.gameObject.SetActive(false);
                matchPart.gameObject.SetActive(true);
                fightPart.gameObject.SetActive(false);
                matchPart.initMatchPart(ScoreBattleMatchConfig.configScoreBattleMatchWithData(ScoreBattleCheckData.getCurrent()));
                break;
            case ScoreBattleState.Fight:
                signUpPart.gameObject.SetActive(false);
                matchPart.gameObject.SetActive(false);
                fightPart.gameObject.SetActive(true);
                fightPart.initFightPart(ScoreBattleFightConfig.configScoreBattleFightWithData(ScoreBattleCheckData.getCurrent()));
                break;
            // Over reuses the fight part, but with a result config.
            case ScoreBattleState.Over:
                signUpPart.gameObject.SetActive(false);
                matchPart.gameObject.SetActive(false);
                fightPart.gameObject.SetActive(true);
                fightPart.initFightPart(ScoreBattleFightConfig.configScoreBattleResultWithData(ScoreBattleCheckData.getCurrent()));
                break;
            case ScoreBattleState.Wait:
                signUpPart.gameObject.SetActive(true);
                matchPart.gameObject.SetActive(false);
                fightPart.gameObject.SetActive(false);
                signUpPart.initSignUpPart(ScoreBattleSignUpConfig.configScoreBattleWaitWithData(ScoreBattleCheckData.getCurrent()));
                break;
        }
    }

    void forceRefresh() {
        if (!isRefreshing) {
            // Skipped while a request is already outstanding, since that reply will redraw anyway.
            // currentState is cleared before the new request.
            currentState = ScoreBattleState.None;
            refreshState();
        }
    }

    // 刷新活动状态
    void refreshState() {
        // Set before the request and cleared only in refreshDataBack, so the flag also covers the
        // timer's periodic requests.
        isRefreshing = true;
        ScoreBattleCheckData.requestScoreBattleCheckData();
    }

    void refreshDataBack(params object[] pArgs) {
        currentState = (ScoreBattleState)ScoreBattleCheckData.getCurrent().state;
        showCurrentPart();
        // Clearing the flag lets the next forceRefresh send a request again.
        isRefreshing = false;
    }

    // 关闭
    public void OnClickClose() {
        CloseWindow();
    }
}
