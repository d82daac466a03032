/*
 * Switches the boss battle window between the boss choose part and the fight part. It shows the
 * fight part while BossBattleCheckData reports an active fight and the choose part otherwise.
 * While enabled, it polls the server for check data on a repeating 30-second schedule. Each
 * UpdateDetail event closes the wait dialog and redraws the current part. The resource bar shows
 * diamonds and energy only on the fight part.
 */
using UnityEngine;
using System.Collections.Generic;

public class SocialityBossBattlePanel : UIWindow {
    public BossBattleChoosePart             choosePart;
    public BossBattleFightPart              fightPart;

    private bool                            isCurrentFightPart;

    private void Awake() {
    }

    private void OnEnable() {
        AddEventHandler(BossBattleEvent.UpdateDetail.ToString(), updateBossBattle);

        // A boss picked in the choose part opens the fight part for that boss ID.
        choosePart.chooseBossEvent += showFight;

        // refreshState is called repeatedly every 30 seconds until OnDisable stops it.
        TimedDelayCall.startCallingRepeat(gameObject, 30f,
            refreshState, 30f, int.MaxValue);
    }

    private void OnDisable() {
        RemoveEventHandler(BossBattleEvent.UpdateDetail.ToString(), updateBossBattle);

        choosePart.chooseBossEvent -= showFight;

        TimedDelayCall.stopCalling(gameObject, refreshState);
    }

    protected override void OnOpen(params object[] args) {
        if (BossBattleCheckData.getCurrent().isFighting) {
            Singleton<UIWindowManager>.Instance.worldUIInstance.ShowMultipleResource(new List<ResourceType> { ResourceType.Diamond, ResourceType.Energy });
        } else {
            Singleton<UIWindowManager>.Instance.worldUIInstance.ShowMultipleResource(null);
        }
        showCurrentPart();
    }

    protected override void OnClose() {
        Singleton<UIWindowManager>.Instance.worldUIInstance.RecoveryResourceBar();
    }
        
    /// <summary>
    /// Gaining focus requests fresh check data and resets the resource bar to match the cached
    /// fight state.
    /// </summary>
    protected override void OnFocusIn() {
        refreshState();
        if (BossBattleCheckData.getCurrent().isFighting) {
            Singleton<UIWindowManager>.Instance.worldUIInstance.ShowMultipleResource(new List<ResourceType> { ResourceType.Diamond, ResourceType.Energy });
        } else {
            Singleton<UIWindowManager>.Instance.worldUIInstance.ShowMultipleResource(null);
        }
    }

    private void showCurrentPart() {
        if (BossBattleCheckData.getCurrent().isFighting) {
            showFight(BossBattleCheckData.getCurrent().currentBossID);
        } else {
            showChoose();
        }
    }

    private void showChoose() {
        Singleton<UIWindowManager>.Instance.worldUIInstance.ShowMultipleResource(null);

        isCurrentFightPart = false;
        choosePart.gameObject.SetActive(true);
        fightPart.gameObject.SetActive(false);

        choosePart.initChoosePart(BossBattleChooseConfig.configBossBattleChoose(BossBattleCheckData.getCurrent()));
    }

    /// <summary>
    /// The fight part is activated before it is initialised, so its OnEnable creates the timers
    /// that initBossBattleFightPart needs.
    /// </summary>
    private void showFight(int pBossID) {
        Singleton<UIWindowManager>.Instance.worldUIInstance.ShowMultipleResource(new List<ResourceType> { ResourceType.Diamond, ResourceType.Energy });

        isCurrentFightPart = true;
        choosePart.gameObject.SetActive(false);
        fightPart.gameObject.SetActive(true);
        fightPart.initBossBattleFightPart(BossBattleFightConfig.configBossBattleFight(BossBattleCheckData.getCurrent(), pBossID));
    }

    private void refreshState() {
        BossBattleCheckData.requestBossBattleCheckData();
    }

    /// <summary>
    /// If the fight ended while the fight part is showing, the panel keeps that part instead of
    /// jumping to the choose part. closeBossBattle then handles returning to it.
    /// </summary>
    private void updateBossBattle(params object[] pArgs) {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
        if (BossBattleCheckData.getCurrent().isFighting == false && isCurrentFightPart) {
            return;
        }
        showCurrentPart();
    }

    public void openRule() {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RulePanel, RuleType.GuildBossChallengeRule);
    }

    /// <summary>
    /// When a finished fight is still shown, the first close only returns to the choose part.
    /// Otherwise it clears the background mask types set by BossBattleFightPart.fight and closes
    /// the window.
    /// </summary>
    public void closeBossBattle() {
        if (BossBattleCheckData.getCurrent().isFighting == false && isCurrentFightPart) {
            showChoose();
            return;
        }
        GameCore.singleTon().maskBGTypes = null;
        CloseWindow();
    }
}
