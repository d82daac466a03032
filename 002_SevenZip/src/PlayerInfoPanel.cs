/*
 * Displays the player's profile (name, icon, team level, id and experience progress) and opens the
 * related sub-windows and account actions. OnOpen reads PlayerDetailData once, fills the labels
 * and hides the icon and name sub-panels. It also picks the account wording by channel and shows
 * the code and bulletin buttons according to which functions are open. The icon, name and code
 * panels receive this panel's depth so they can layer above it. The account button logs out when
 * there is no SDK account, opens the account center on the YD and GV channels, and switches user
 * otherwise.
 */
using UnityEngine;

public class PlayerInfoPanel : UIDialog
{
    public TweenScale mTweenScale;
    public UITexture Icon;
    public UILabel NameLabel;
    public UILabel TeamLevel;
    public UILabel AccountLabel;
    public UISlider LevelSlider;
    public UILabel LevelSliderLabe;

    public ChangeIconPanel mChangeIconPanel;
    public ChangeNamePanel mChangeNamePanel;
    public InputCodePanel mInputCodePanel;
    public UILabel accountCenterLabel;
    public UILabel accountCenterLabel2;
    public GameObject hasCode;
    public GameObject hasNoCode;
    public GameObject announceButton;

    private PlayerDetailData mPlayerDetailData;
    
    protected override void OnOpen(params object[] args)
    {
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
        mPlayerDetailData = DataManager.Instance.getData<PlayerDetailData>();

        NameLabel.text = mPlayerDetailData.playerName;
        Icon.mainTexture = ResourceLoader.loadHeroIcon(mPlayerDetailData.playerIcon);
        TeamLevel.text = mPlayerDetailData.level.ToString();
        AccountLabel.text = mPlayerDetailData.playerID.ToString();

        long tRequired = PlayerExpDataStore.getRequiredExpOfLevel(mPlayerDetailData.level);
        long tLevel;
        // Only the out value is used; it becomes the numerator of the progress bar and label.
        PlayerExpDataStore.getLevelAndLeftExpByExp(mPlayerDetailData.exp, out tLevel);
        // A required amount of zero or less is shown as an empty bar labelled 0/MAX.
        if (tRequired <= 0)
        {
            LevelSlider.value = 0f;
            LevelSliderLabe.text = "0/MAX";
        }
        else
        {
            // Example: an out value of 300 and a requirement of 1200 give a slider value of 0.25
            // and the label 300/1200.
            LevelSlider.value = tRequired == 0 ? 0f : (float)tLevel / tRequired;
            LevelSliderLabe.text = tLevel.ToString() + "/" + tRequired.ToString();
        }

        // Both sub-panels start hidden each time the info panel opens.
        mChangeIconPanel.gameObject.SetActive(false);
        mChangeNamePanel.gameObject.SetActive(false);
        
        // YD and GV channels label the account button as user center and all others as switch
        // user, matching the branches in OnAccountCenter.
        if (GameConfig.Instance.gameChannel.Equals(GameChannel.YD.ToString()) || GameConfig.Instance.gameChannel.Equals(GameChannel.GV.ToString()))
        {
            accountCenterLabel.text = Localization.Get("PlayerInfo_UserCenter");
            accountCenterLabel2.text = Localization.Get("PlayerInfo_UserCenter");
        }
        else
        {
            accountCenterLabel.text = Localization.Get("PlayerInfo_SwitchUser");
            accountCenterLabel2.text = Localization.Get("PlayerInfo_SwitchUser");
        }

        // hasCode and hasNoCode are mutually exclusive, depending on whether the Key function is
        // open.
        hasCode.SetActive(FunctionDataStore.isFunctionOpen((int)FunctionType.Key));
        hasNoCode.SetActive(!FunctionDataStore.isFunctionOpen((int)FunctionType.Key));
        announceButton.SetActive(FunctionDataStore.isFunctionOpen((int)FunctionType.Bulletin));
    }

    public void ModifyIconButton()
    {
        // Passing myPanel.depth lets the sub-panel set its own depth one above this one.
        mChangeIconPanel.OpenWindow(myPanel.depth);
    }

    public void ModifyNameButton()
    {
        mChangeNamePanel.OpenWindow(myPanel.depth);
    }

    public void OnCodeButton()
    {
        // Reads the depth from the UIPanel component, where the other two buttons use
        // myPanel.depth.
        mInputCodePanel.OpenWindow(gameObject.GetComponent<UIPanel>().depth);
    }

    public void OnAccountCenter()
    {
        // Without an SDK account the button logs out, whatever the channel.
        if (!SDKInterface.Instance.hasSDKAccount)
        {
            GameStateManager.Instance.logOut();
        }
        else if (GameConfig.Instance.gameChannel.Equals(GameChannel.YD.ToString()) || GameConfig.Instance.gameChannel.Equals(GameChannel.GV.ToString()))
        {
            SDKInterface.Instance.openAccount();
        }
        else
        {
            SDKInterface.Instance.switchUser();
        }
    }

    public void OnSetButton()
    {
        UIWindowManager.Instance.OpenWindow(WindowID.SettingPanel);
    }
    public void OnAnnounceButton()
    {
        UIWindowManager.Instance.OpenWindow(WindowID.AnnouncePanel);
    }
    public void OnFaceBookPage()
    {
        // Opens the page link for the current language; any other language opens nothing.
        if (GameCore.singleTon().mCurrentLanguage == LanguageType.Chinese)
            Application.OpenURL(ConstDataStore.getDefault().facebookLinkChinese);
        else if (GameCore.singleTon().mCurrentLanguage == LanguageType.English)
            Application.OpenURL(ConstDataStore.getDefault().facebookLinkEnglish);
        else if (GameCore.singleTon().mCurrentLanguage == LanguageType.Thai)
            Application.OpenURL(ConstDataStore.getDefault().facebookLinkTH);
        else if (GameCore.singleTon().mCurrentLanguage == LanguageType.Vietnamese)
            Application.OpenURL(ConstDataStore.getDefault().facebookLinkVI);
    }

    public void OnCloseButton()
    {
        // Appends CloseWindow without clearing; OnOpen clears the list on the next open.
        mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();
    }    
}
