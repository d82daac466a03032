/*
 * Keeps the player summary panel (icon, name, level, VIP, gold, gems, energy, level bar, comment
 * and welfare buttons) matched to the cached PlayerDetailData. It fills once in Start from
 * whatever is cached, asks for a refresh, and refills whenever the PlayerDetailEvent notification
 * arrives, a subscription held from Awake to OnDestroy. While energy is below full it installs
 * EnergyRecoveryHandle as the TimerManager countdown callback, which changes energy and recovery
 * time on the cached data directly, so Update redraws the energy label and recovery tip every
 * frame.
 */
using UnityEngine;

public class PlayerInformation : MonoNotifier
{
    [SerializeField]
    UITexture spriteIcon;
    [SerializeField]
    UILabel labelName;
    [SerializeField]
    UILabel labelLevel;
    [SerializeField]
    UILabel labelVIP;
    [SerializeField]
    UILabel labelGold;
    [SerializeField]
    UILabel labelGem;
    [SerializeField]
    UILabel labelEnergy;
    [SerializeField]
    UIProgressBar LevelBar;
    [SerializeField]
    private GameObject commentButton;
    [SerializeField]
    private GameObject welfareButton;
    [SerializeField]
    private GameObject EnergyTips;
    [SerializeField]
    private UILabel TipsLabel;
    private int refreshSeconds = 360;
    private int refreshCounter = 0;
    private PlayerDetailData tDetail;
    #region 封包处理
    void Awake()
    {
        AddEventHandler(PlayerDataEvent.PlayerDetailEvent.ToString(), fillPlayerInformation);
    }
    void OnDestroy()
    {
        RemoveEventHandler(PlayerDataEvent.PlayerDetailEvent.ToString(), fillPlayerInformation);
    }
    #endregion
    void Start()
    {
        // Draws whatever is cached before the refresh request; with nothing cached the fill
        // returns at once and the PlayerDetailEvent handler draws later.
        fillPlayerInformation(new object[0]);
        PlayerDetailData.refreshPlayerDetailData();
    }
    void fillPlayerInformation(params object[] arg1)
    {
        tDetail = PlayerDetailData.getCurrent();

        if (tDetail == null)
        {
            return;
        }

        VIPData vipData = Singleton<DataManager>.Instance.getData<VIPData>();

        spriteIcon.mainTexture = ResourceLoader.loadHeroIcon(tDetail.playerIcon);
        labelName.text = tDetail.playerName;
        labelLevel.text = tDetail.level.ToString();
        labelVIP.text = "VIP " + tDetail.vipLevel;
        labelGold.text = tDetail.gold.ToString();
        labelGem.text = tDetail.diamond.ToString();
        labelEnergy.text = tDetail.energy.ToString() + "/" + tDetail.maxEnergy;

        long upLevelNeedExp = PlayerExpDataStore.getRequiredExpOfLevel(tDetail.level);
        long offerExpOfCurrentLevel = 0;
        PlayerExpDataStore.getLevelAndLeftExpByExp(tDetail.exp, out offerExpOfCurrentLevel);
        // Fraction of the current level done: if the level needs 200 exp and 50 are earned within
        // it, the bar shows 0.25.
        LevelBar.value = (float)offerExpOfCurrentLevel / upLevelNeedExp;

        if (!PlayerDetailData.isEnergyFull())
        {
            // Plain assignment replaces any earlier callback, so repeated fills while energy is
            // short leave one handler, not several.
            Singleton<TimerManager>.Instance.EnergyRecoveryCountDown = EnergyRecoveryHandle;
            Singleton<TimerManager>.Instance.startEneryRecoveryTimer();
        }
        
        if (FunctionDataStore.isFunctionOpen(FunctionType.Comment))
        {
            commentButton.SetActive(!tDetail.hasCommented);
        }
        else
        {
            commentButton.SetActive(false);
        }
        welfareButton.SetActive(FunctionDataStore.isFunctionOpen(FunctionType.Welfare));

    }

    /// <summary>
    /// leftRecoverTime is in milliseconds and each call takes 1000 off it; once it is at or below
    /// zero, the next call adds one energy and restarts at 360000, or stops the timer if energy is
    /// full. From 2500 the calls give 1500, 500, -500, then one energy.
    /// </summary>
    private void EnergyRecoveryHandle()
    {
        PlayerDetailData pdetail = PlayerDetailData.getCurrent();
        if (pdetail == null)
        {
            return;
        }
        if (pdetail.leftRecoverTime * 0.001f <= 0.0f)
        {
            if (PlayerDetailData.isEnergyFull())
            {
                Singleton<TimerManager>.Instance.stopEnergyRecoveryTimer();
            }
            else
            {
                pdetail.energy += 1;
                pdetail.leftRecoverTime = 360000;
            }
        }
        else
        {
            pdetail.leftRecoverTime -= 1000;
        }
    }

    void Update()
    {
        if (tDetail != null)
        {
            // Redrawn each frame because the timer callback changes energy without raising an
            // event.
            labelEnergy.text = tDetail.energy.ToString() + "/" + tDetail.maxEnergy;
        }

        if (tDetail == null)
        {
            return;
        }
        if (!PlayerDetailData.isEnergyFull())
        {
            TipsLabel.text = string.Format(Localization.Get("EnergyBuy_RecoveryTime"), UsefulMath.getMinuteTime(tDetail.leftRecoverTime));
        }
        else
        {
            TipsLabel.text = Localization.Get("EnergyBuy_RecoveryFull");
        }

    }

    public void OnTipsButtonPress()
    {
        EnergyTips.SetActive(true);
    }

    public void OnTipsButtonRelase()
    {
        EnergyTips.SetActive(false);
    }

}
