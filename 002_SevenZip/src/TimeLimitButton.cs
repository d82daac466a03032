/*
 * Shows or hides three time-limited buttons in TimeLimitGrid from server check results. While
 * enabled, it listens for the relic defend, score battle and boss battle notifier events and for
 * WorldUI's show and hide events. Each handler toggles one button and repositions the grid. The
 * score battle handler also sends the boss battle check request once the guild level reaches the
 * open level of boss slot 0.
 */
using System;

public class TimeLimitButton : MonoNotifier
{
    public UIGrid TimeLimitGrid;
    public UISprite TimeLimitBtn1;//遗迹保卫
    public UISprite TimeLimitBtn2;//积分赛
    public UISprite TimeLimitBtn3;//社团BOSS
    public WorldUI mWorldUI;
    private int ScoreBattleState;

    void Start()
    {
        
    }

    /// <summary>
    /// Each subscription here has a matching removal in OnDisable, and the two lists must stay in
    /// step.
    /// </summary>
    void OnEnable()
    {
        mWorldUI.showWorldEvent += OnOpen;
        mWorldUI.hideWorldEvent += OnHide;
        AddEventHandler(RelicDefendEvent.ViewRelicDefendResponse.ToString(), RelicDefendHandle);
        AddEventHandler(ScoreBattleEvent.Check.ToString(), ScoreBattleHandle);
        AddEventHandler(BossBattleEvent.UpdateDetail.ToString(), BossBattleHandle);
    }

    void OnDisable()
    {
        mWorldUI.showWorldEvent -= OnOpen;
        mWorldUI.hideWorldEvent -= OnHide;
        RemoveEventHandler(RelicDefendEvent.ViewRelicDefendResponse.ToString(), RelicDefendHandle);
        RemoveEventHandler(ScoreBattleEvent.Check.ToString(), ScoreBattleHandle);
        RemoveEventHandler(BossBattleEvent.UpdateDetail.ToString(), BossBattleHandle);
    }


    private static int Index=0;
    

    private void OnOpen()
    {
    }

    /// <summary>
    /// Stops the limit-check timer, which WorldUI.initWorldUI starts, whenever the world UI is
    /// hidden.
    /// </summary>
    private void OnHide()
    {
        Singleton<TimerManager>.Instance.StopCheckLimitTimer();
    }

    private void TimeLimitCheckHandler()
    {
        if (PlayerDetailData.getCurrent() == null) return;
        //遗迹保卫
        if (PlayerDetailData.getCurrent().level > 15)
        {
            ViewRelicDefendData.RequestData();
        }

        if (PlayerDetailData.getCurrent().level > 20)
        {
            //积分赛和boss战
            SocialityAssetsData.RequestAssets();
            ScoreBattleCheckData.requestScoreBattleCheckData();
        }
    }


    public void RelicDefendHandle(params object[] args)
    {
        // The relic defend button shows only when the cached view data has Status 1.
        bool isable = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicDefendData.Status == 1;
        TimeLimitBtn1.gameObject.SetActive(isable);//遗迹保卫
        TimeLimitGrid.Reposition();
    }

    public void ScoreBattleHandle(params object[] args)
    {
        ScoreBattleState = ScoreBattleCheckData.getCurrent().state;//获得开启状态
        int career = SocialityInfoData.getCurrent().career;
        if (career == 2)//团长
        {
            // Career 2 sees the score battle button in states 0, 1 and 2; every other career sees
            // it only in state 2.
            TimeLimitBtn2.gameObject.SetActive(ScoreBattleState == 0 || ScoreBattleState == 1 || ScoreBattleState == 2);
            TimeLimitGrid.Reposition();
        }
        else
        {
            TimeLimitBtn2.gameObject.SetActive(ScoreBattleState == 2);
            TimeLimitGrid.Reposition();
        }
        if (SocialityInfoData.getCurrent().level >= GuildBossConfigDataStore.getSlotOpenLevel(0))
        {
            BossBattleCheckData.requestBossBattleCheckData();
        }
    }

    public void BossBattleHandle(params object[] args)
    {
        bool isBoss = BossBattleCheckData.getCurrent().isFighting;
        TimeLimitBtn3.gameObject.SetActive(isBoss);
        TimeLimitGrid.Reposition();
    }
}
