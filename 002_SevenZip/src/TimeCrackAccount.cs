/*
 * Builds the result screen of a TimeCrack run. OnOpen takes a TimeCrackAccoutUIData from args[0]
 * and removes item cells left by the previous showing. It sets the wave text, title and layout by
 * bSuccess, totals coin and diamond rewards, and adds one grid cell per distinct item id. StarShow
 * then plays the win sound and effect and delays PlayAnimation by one second on success, or calls
 * it at once on failure. PlayAnimation chains the tweens purely through their delays, and the quit
 * and again buttons raise exitEvent and againEvent for whoever subscribed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Carries one run's result into TimeCrackAccount.OnOpen. The constructor creates both lists empty,
/// so the summing loops run zero times instead of throwing when nothing is added.
/// </summary>
public class TimeCrackAccoutUIData
{
    public bool bSuccess;
    public int CurrentWave;
    public int TotalWave;

    public int EarnDiamond;
    public int EarnCoin;
    public List<ResourceData> WaveRewardList;
    public List<ResourceData> ExtraRewardList;

    public TimeCrackAccoutUIData()
    {
        WaveRewardList = new List<ResourceData>();
        ExtraRewardList = new List<ResourceData>();
    }
}

public class TimeCrackAccount : UIWindow
{
    public UILabel WaveLabel;
    public UILabel Title;
    public UILabel ExtraTips;
    public UILabel NormalEarnCoinLabel;
    public UILabel ExtraCoinLabel;
    public UILabel ExtarDiamondLabel;
    public UIPanel WaveRewardPanel;
    public UIGrid WaveRewardGrid;
    public GameObject ExtraRewardObject;
    public GameObject WaveRewardObject;
    public GameObject DropItemObject;
    [SerializeField]
    private GameObject itemPref;
    [SerializeField]
    private GameObject winEffPrefab;

    private TimeCrackAccoutUIData mUIData;
    private int NormalEarnCoinNum;
    private int ExtraEarnCoinNum;
    private int ExtraDiamondNum;

    public TweenScale mTopTweenScale;
    public TweenAlpha mNormalTweenAlpha;
    public TweenAlpha mExtraTweenAlpha;
    public TweenAlpha mItemListAlpha;
    public TweenAlpha mButtonAlpha;
    public event EventWithNoArgs exitEvent;
    public event EventWithNoArgs againEvent;
    /// <summary>
    /// This is cleared at the start of each OnOpen, so each run shows only its own counts.
    /// </summary>
    private Dictionary<int, int> mGetWaveItems = new Dictionary<int, int>();

    public override void Init()
    {
        base.Init();
    }

    protected override void OnOpen(params object[] args)
    {
        mUIData = (TimeCrackAccoutUIData)args[0];
        mGetWaveItems.Clear();
        // Walks the children backwards so each removal doesn't shift the indices still to visit;
        // DestroyImmediate removes them now, before new cells are added and laid out in this same
        // call.
        for (int i = WaveRewardGrid.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(WaveRewardGrid.transform.GetChild(i).gameObject);
        }

        // Example: CurrentWave 7 of TotalWave 10 shows 7/10 on success and 6/10 on failure.
        WaveLabel.text = (mUIData.bSuccess == true ? mUIData.CurrentWave.ToString() : (mUIData.CurrentWave - 1).ToString()) + "/" + mUIData.TotalWave.ToString();

        // Puts the reward panel one depth above the window's panel so the item cells draw over it.
        WaveRewardPanel.depth = myPanel.depth + 1;

        Title.text = mUIData.bSuccess == true ? Localization.Get("TimeCarckTitleSuccess") : Localization.Get("TimeCrackTitleOver");
        WaveLabel.parent.transform.localPosition = (mUIData.bSuccess == true ? new Vector3(-120.0F, -65.0F, 0.0F) : new Vector3(-40.0F, -65.0F, 0.0F));
        ExtraTips.gameObject.SetActive(mUIData.bSuccess == true);
        ExtraRewardObject.SetActive(mUIData.bSuccess == true);
        DropItemObject.transform.localPosition = mUIData.bSuccess == true ? new Vector3(0.0F, 0.0F, 0.0F) : new Vector3(0.0F, 90.0F,0.0F);

        NormalEarnCoinNum = 0;
        ExtraEarnCoinNum = 0;
        ExtraDiamondNum = 0;
        // Item rewards are merged by Value1 with Value2 summed, so (12, 2) and (12, 3) become one
        // cell showing 5. Gold adds Value1 to the normal coin total, and other types are skipped.
        foreach(var tempData in mUIData.WaveRewardList)
        {
            if(tempData.Type == ResourceType.Item)
            {
                if(mGetWaveItems.ContainsKey(tempData.Value1))
                {
                    mGetWaveItems[tempData.Value1] += tempData.Value2;
                }
                else
                {
                    mGetWaveItems.Add(tempData.Value1, tempData.Value2);
                }
            }
            else if(tempData.Type == ResourceType.Gold)
            {
                NormalEarnCoinNum += tempData.Value1;
            }
        }

        // Only Gold and Diamond from the extra list are counted; these totals are computed even on
        // failure, when ExtraRewardObject is hidden.
        foreach(var tempData in mUIData.ExtraRewardList)
        {
            if(tempData.Type == ResourceType.Gold)
            {
                ExtraEarnCoinNum += tempData.Value1;
            }
            else if(tempData.Type == ResourceType.Diamond)
            {
                ExtraDiamondNum += tempData.Value1;
            }
        }

        NormalEarnCoinLabel.text = "x" + NormalEarnCoinNum.ToString();
        ExtraCoinLabel.text = "x" + ExtraEarnCoinNum.ToString();
        ExtarDiamondLabel.text = "x" + ExtraDiamondNum.ToString();

        if(mGetWaveItems.Count > 0)
        {
            foreach(var tempData in mGetWaveItems)
            {
                GameObject tempItem = NGUITools.AddChild(WaveRewardGrid.gameObject, itemPref);
                tempItem.GetComponent<TimeAccountItem>().configRewardCell(tempData.Key, tempData.Value);
                // Called once per new cell; the last call lays out the complete grid.
                WaveRewardGrid.Reposition();
            }
        }
        StarShow();
    }

    public void StarShow()
    {
        if(mUIData.bSuccess == true)
        {
            Singleton<SoundManager>.Instance.playBattleSound(BattleSoundType.Win);
            GameObject tempEff = GameObject.Instantiate(winEffPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            // PlayAnimation is invoked by method name, so renaming it breaks this without a
            // compile error; the one-second wait starts after the win effect is spawned.
            Invoke("PlayAnimation", 1.0f);
        }
        else
        {
            PlayAnimation();
        }        
    }

    /// <summary>
    /// Timeline on success: top scale runs 0 to 0.3 s, normal 0.3 to 0.8, extra 0.8 to 1.3, item
    /// list 1.3 to 1.8 and buttons 1.8 to 2.3. On failure the extra tween is not played, so the
    /// item list starts at 0.8 and the buttons at 1.3.
    /// </summary>
    public void PlayAnimation()
    {
        mTopTweenScale.delay = 0.0F;
        mTopTweenScale.duration = 0.3F;
        mNormalTweenAlpha.delay = mTopTweenScale.duration;
        mNormalTweenAlpha.duration = 0.5F;
        if (mUIData.bSuccess == true)
        {
            mExtraTweenAlpha.delay = mTopTweenScale.duration + mNormalTweenAlpha.duration;
            mExtraTweenAlpha.duration = 0.5F;
            mItemListAlpha.delay = mTopTweenScale.duration + mNormalTweenAlpha.duration + mExtraTweenAlpha.duration;
            mItemListAlpha.duration = 0.5F;
            mButtonAlpha.delay = mTopTweenScale.duration + mNormalTweenAlpha.duration + mExtraTweenAlpha.duration + mItemListAlpha.duration;
            mButtonAlpha.duration = 0.5F;
            mTopTweenScale.from = Vector3.zero;
            mNormalTweenAlpha.from = 0.0F;
            mExtraTweenAlpha.from = 0.0F;
            mItemListAlpha.from = 0.0F;
            mButtonAlpha.from = 0.0F;
            mTopTweenScale.PlayForward();
            mNormalTweenAlpha.PlayForward();
            mExtraTweenAlpha.PlayForward();
            mItemListAlpha.PlayForward();
            mButtonAlpha.PlayForward();
        }
        else
        {
            mItemListAlpha.delay = mTopTweenScale.duration + mNormalTweenAlpha.duration;
            mItemListAlpha.duration = 0.5F;
            mButtonAlpha.delay = mTopTweenScale.duration + mNormalTweenAlpha.duration + mItemListAlpha.duration;
            mButtonAlpha.duration = 0.5F;
            mTopTweenScale.from = Vector3.zero;
            mNormalTweenAlpha.from = 0.0F;
            mItemListAlpha.from = 0.0F;
            mButtonAlpha.from = 0.0F;
            mTopTweenScale.PlayForward();
            mNormalTweenAlpha.PlayForward();
            mItemListAlpha.PlayForward();
            mButtonAlpha.PlayForward();
        }
    }

    public void OnQuitButton()
    {
        // An event is null when nothing subscribed, so a button press then does nothing.
        if(exitEvent != null)
        {
            exitEvent();
        }
    }

    public void OnAgainButton()
    {        
        if (againEvent != null)
        {
            againEvent();
        }
    }
}
