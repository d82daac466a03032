/*
 * Settings window: music and sound switch through SoundManager, two notification flags live in
 * PlayerPrefs as 0 or 1 and are passed to the SDK each time they are redrawn, and the quality tab
 * saves a one-based effect level that picks the water type. Choosing a different language asks for
 * confirmation, then logs out and saves the new language.
 */
using UnityEngine;

public class SettingPanel : UIWindow
{
    public TweenScale mTweenScale;
    public UIScrollView mScrollView;
    public UIPanel mScrollPanel;
    public TabViewButton qualityTab;

    public UIToggle MusicToggle;
    public UIToggle SoundToggle;
    public UIToggle GainEnergyToggle;
    public UIToggle ShopRefreshToggle;


    public GameObject MutLanguageObj;
    public UIGrid mLanguageGrid;
    public GameObject Language_ChObj;
    public GameObject Language_EnObj;
    public GameObject Language_ThObj;
    public GameObject Language_VnObj;



    private LanguageType mWillSetLanguageType;

    public override void Init()
    {
    }
    protected override void OnOpen(params object[] args)
    {
        // Always placed one level above the player info panel's depth.
        myPanel.depth = Singleton<UIWindowManager>.Instance.GetWindowDepth(WindowID.PlayerInfoPanel) + 1;
        mScrollPanel.depth = myPanel.depth + 1;
        MutLanguageObj.SetActive(GameCore.singleTon().isMultipleLanguage);
        Language_ChObj.SetActive(GameCore.singleTon().bShowCh);
        Language_EnObj.SetActive(GameCore.singleTon().bShowEn);
        Language_ThObj.SetActive(GameCore.singleTon().bShowTh);
        Language_VnObj.SetActive(GameCore.singleTon().bShowVn);
        // Repositioning after the visibility changes lets the shown language buttons close the
        // gaps left by hidden ones.
        mLanguageGrid.Reposition();

        mScrollView.ResetPosition();
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
		// The stored level starts at 1 and the tab index at 0, so the default level 1 selects tab
		// 0.
		qualityTab.setInitTab(PlayerPrefs.GetInt(PlayerPrefType.EffectQuality.ToString(), 1) - 1);
		qualityTab.chooseEvent += setQuality;

        RefreshMusicState();
        RefreshSoundState();
        RefreshGainEnergyState();
        RefreshShopState();
        
    }

    public void CloseButton()
    {
        mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();
    }

    public void setQuality(int pTab)
    {
        // Tab 2 gives level 3, which turns on the advanced water; tabs 0 and 1 use normal water.
        int qualityLevel = pTab + 1;
        PlayerPrefs.SetInt(PlayerPrefType.EffectQuality.ToString(), qualityLevel);
        if (qualityLevel >= 3)
        {
            Singleton<UIWindowManager>.Instance.worldMapInstance.showAdvancedWater();
        }
        else
        {
            Singleton<UIWindowManager>.Instance.worldMapInstance.showNormalWater();
        }
    }

    /// <summary>
    /// 设置语言
    /// </summary>
    public void OnSetLanguage(LanguageType tLanguage)
    {
        // Picking the language already in use only shows the success note, with no logout.
        if (GameCore.singleTon().mCurrentLanguage == tLanguage)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal,Localization.Get("SetLanguageSuccess"));
            return;
        }
        mWillSetLanguageType = tLanguage;
        // The chosen language is kept in mWillSetLanguageType until OnConfirmHandler gets result
        // 1.
        DlgYesNoUIData tYesNoData = new DlgYesNoUIData(OnConfirmHandler, Localization.Get("LanguageSelect"), Localization.Get("SetLanguageSuccess") + Localization.Get("Restart"), DlgYesNoType.Confirm);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, tYesNoData);
    }

    /// <summary>
    /// 中文
    /// </summary>
    public void OnSetChinese()
    {
        OnSetLanguage(LanguageType.Chinese);
    }
    /// <summary>
    /// 英语
    /// </summary>
    public void OnSetEnglish()
    {
        OnSetLanguage(LanguageType.English);
    }
    /// <summary>
    /// 泰语
    /// </summary>
    public void OnSetThai()
    {
        OnSetLanguage(LanguageType.Thai);
    }
    public void OnSetVn()
    {
        OnSetLanguage(LanguageType.Vietnamese);
    }

    public void OnMusicButton()
    {
        // The toggles are read back from SoundManager, not from the UIToggle, so they show the
        // state that was actually applied.
        Singleton<SoundManager>.Instance.setMusicOn(!Singleton<SoundManager>.Instance.isMusicOn());
        RefreshMusicState();
    }

    public void OnSoundButton()
    {
        Singleton<SoundManager>.Instance.setSoundOn(!Singleton<SoundManager>.Instance.isSoundOn());
        RefreshSoundState();
    }

    public void OnGainEngeyButton()
    {
        SetOppositeValue(PlayerPrefType.GainEnergy);
        RefreshGainEnergyState();
    }

    public void OnShopRefreshButton()
    {
        SetOppositeValue(PlayerPrefType.ShopRefresh);
        RefreshShopState();
    }

    void SetOppositeValue(PlayerPrefType type)
    {
        // A missing key reads as 1 (on) here, matching the Refresh methods.
        int tNum = PlayerPrefs.GetInt(type.ToString(), 1);
        PlayerPrefs.SetInt(type.ToString(), GetOppositeNum(tNum));
    }

    /// <summary>
    /// 0 becomes 1, and any other value becomes 0, so a stored 1 or 5 both become 0.
    /// </summary>
    int GetOppositeNum(int num)
    {
        if (num == 0)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    void RefreshMusicState()
    {
        MusicToggle.value = Singleton<SoundManager>.Instance.isMusicOn();
    }

    void RefreshSoundState()
    {
        SoundToggle.value = Singleton<SoundManager>.Instance.isSoundOn();
    }

    void RefreshGainEnergyState()
    {
        // Each redraw also pushes the flag to the SDK, so the notification setting is applied
        // again on every open and every toggle.
        bool tReceivable = PlayerPrefs.GetInt(PlayerPrefType.GainEnergy.ToString(), 1) == 1;
        GainEnergyToggle.value = tReceivable;
        SDKInterface.Instance.enableTakeEnergyNotify(tReceivable);
    }

    void RefreshShopState()
    {
        bool tReceivable = PlayerPrefs.GetInt(PlayerPrefType.ShopRefresh.ToString(), 1) == 1;
        ShopRefreshToggle.value = tReceivable;
        SDKInterface.Instance.enableRefreshShopNotify(tReceivable);
    }

    void OnConfirmHandler(int result)
    {
        if (result == 1)
        {
            // The logout path depends on whether an SDK account exists; the language is saved
            // after either logout call.
            if (!SDKInterface.Instance.hasSDKAccount)
            {
                Singleton<GameStateManager>.Instance.logOut();
            }
            else
            {
                SDKInterface.Instance.logout();
            }
            Tools.SaveLanguage(mWillSetLanguageType);
        }
    }
}
