/*
 * Level-up notice. From the old and new levels in args[0] and args[1], it sums the gold, diamond
 * and energy rewards of each level from the old level up to, but not including, the new one. It
 * shows the new level's unlocked-function text. It plays an effect and a sound and raises the
 * castle-tips and task-change events. Closing stops the effect and then tweens out.
 */
using UnityEngine;

public class DlgTipsTeamUpdate : UITips
{
    public TweenScale mTweenScale;

    public UILabel BeforeLevel;
    public UILabel NowLevel;

    public UILabel GainCoin;
    public UILabel GainDiamond;
    public UILabel GainEnergy;
    public UILabel DescribleLabel;

    public GameObject DiamondObj;
    public UIGrid mGrid;
    public GameObject RewardGroupRoot;

    protected override void OnOpen(params object[] args)
    {
        GetComponent<UIPanel>().depth = 250;
        int beforeLevel = (int)args[0];
        int nowLevel = (int)args[1];

        BeforeLevel.text = Tools.ToLevelString(beforeLevel);
        NowLevel.text = Tools.ToLevelString(nowLevel);


        int coinCount = 0;
        int diamondCount = 0;
        int energyCount = 0;
        // For example, 3 to 5 sums rows 3 and 4. If nowLevel is not above beforeLevel, all totals
        // stay 0. Each row must exist, since there is no null check here.
        for (int i = beforeLevel; i < nowLevel; i++)
        {
            PlayerExpMetadata tMetaData = PlayerExpDataStore.getDataByLevel(i);
            // upReward and upRewardNumber are parallel arrays. Resource types other than gold,
            // diamond and energy are ignored.
            for (int j = 0; j < tMetaData.upReward.Length; j++)
            {
                if (tMetaData.upReward[j] == (int)ResourceType.Gold)
                {
                    coinCount += tMetaData.upRewardNumber[j];
                }

                if (tMetaData.upReward[j] == (int)ResourceType.Diamond)
                {
                    diamondCount += tMetaData.upRewardNumber[j];
                }

                if (tMetaData.upReward[j] == (int)ResourceType.Energy)
                {
                    energyCount += tMetaData.upRewardNumber[j];
                }
            }
        }

        PlayerExpMetadata tMetaData1 = PlayerExpDataStore.getDataByLevel(nowLevel);
        if (tMetaData1 != null)
        {
            //开放功能内容
            if (tMetaData1.openFunction.Length > 3)
            {
                DescribleLabel.gameObject.SetActive(true);
                DescribleLabel.text = Localization.Get(tMetaData1.openFunctionID.ToString());
                RewardGroupRoot.transform.localPosition = Vector3.zero;
            }
            else
            {
                DescribleLabel.gameObject.SetActive(false);
                RewardGroupRoot.transform.localPosition = new Vector3(0, -40, 0);
            }
        }

        GainCoin.text = coinCount.ToString();
        GainDiamond.text = diamondCount.ToString();
        // The diamond row hides at zero. Coin and energy show even when zero.
        DiamondObj.SetActive(!(diamondCount == 0));
        GainEnergy.text = energyCount.ToString();

        // Lays out the grid after DiamondObj may have changed state.
        mGrid.Reposition();

        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();

        Singleton<UIEffectMgr>.Instance.PlayEffect(EffType.CardEff);
        Singleton<SoundManager>.Instance.playEffectSound(EffectSoundType.PlayerUpgrade);

        // Raised on every open, so listeners refresh after each level-up.
        RaiseEvent(MainCastleUIEvent.RefreshTips.ToString());

        RaiseEvent(TaskEvent.TaskChange.ToString());
    }

    public void OnCloseButton()
    {
        Singleton<UIEffectMgr>.Instance.StopEffect(EffType.CardEff);
        mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();
    }
}
