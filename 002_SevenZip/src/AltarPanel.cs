/*
 * Drives the altar draw screen, which has four altar groups numbered 1 to 4. Groups 1 and 2 are
 * paid for with gold, and groups 3 and 4 with diamonds. Init loads the scene effect prefab and
 * builds the reusable result subpanel. It also subscribes to the altar data response (ShowPanel)
 * and the use response (UseAltarHandle). Opening or regaining focus spawns the scene effect,
 * switches the light map, and either requests altar data behind a wait dialog or refreshes from
 * cached data. A click checks the player's currency before sending a use request. The response
 * hides the buttons and passes the scene to the result panel, whose OK event restores the buttons.
 * Update rewrites the free-draw countdown labels every frame.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 圣坛界面
/// </summary>
public class AltarPanel : UIWindow
{
    /// <summary>
    /// Holds one entry per altar ID, where entry i-1 serves altar ID i. RefreshPanel needs at least
    /// four entries.
    /// </summary>
    public List<AltarGroup> AltarGroupList;

    /// <summary>
    /// Null until the first RefreshPanel. While it is null, OnOpen and OnFocusIn request the data
    /// instead of refreshing, and Update skips its label work.
    /// </summary>
    private OpenAltarData m_openAltarData;

    public UILabel CoinFreeLabel;
    public UILabel DiamondFreeLabel;

    public UIButton CloseButton;

    public TweenPosition Coin1Tween;
    public TweenPosition Coin10Tween;
    public TweenPosition Diamond1Tween;
    public TweenPosition Diamond10Tween;

    private GameObject mScenceEffPref;
    private GameObject mSceneInstance;

    private GameObject AltarResultGroupPrefab;

    private AltarResultPanel mAltarResultPanel;

    public Texture2D MainScenceTexture;
    public Texture2D AltarSceneTexture;

    /// <summary>
    /// Copied into all four tween durations in Init. OnCloseButton waits one tween duration before
    /// closing, so the reverse tween can finish first.
    /// </summary>
    [SerializeField]
    private float playSpeed = 0.4f;

    public override void Init()
    {
        mScenceEffPref = Resources.Load("UIs/Effect/Altar/Altar") as GameObject;
        //圣坛界面
        AltarResultGroupPrefab = Resources.Load("UIs/Altar/AltarResultPanel") as GameObject;
        // The result panel is created once as a hidden child and reused for every draw. Its OK
        // event is wired to OnCloseShowResult before its own Init runs.
        GameObject tGruop = NGUITools.AddChild(base.gameObject, AltarResultGroupPrefab);
        mAltarResultPanel = tGruop.GetComponent<AltarResultPanel>();
        tGruop.gameObject.SetActive(false);
        mAltarResultPanel.OnOkButtonEvent += OnCloseShowResult;
        mAltarResultPanel.Init();

        Coin1Tween.duration = playSpeed;
        Coin10Tween.duration = playSpeed;
        Diamond1Tween.duration = playSpeed;
        Diamond10Tween.duration = playSpeed;

        // Both handlers are registered in Init. The data response ends the wait dialog through
        // ShowPanel, and the use response starts the result display.
        AddEventHandler(AltarDataEvent.AltarDataResponse.ToString(), ShowPanel);
        AddEventHandler(AltarDataEvent.UseAltarDataResponse.ToString(), UseAltarHandle);
    }
    protected override void OnOpen(params object[] args)
    {
        // The scene effect is created on demand. OnClose destroys it, so every opening after a
        // close spawns a new one. While an instance already exists, the null check stops a second
        // copy.
        if (mSceneInstance == null)
        {
            mSceneInstance = Instantiate(mScenceEffPref) as GameObject;
            mSceneInstance.transform.localPosition = ConstNum.ALTAR_SCENE_POS;
        }

        // Only the first visit fetches data. ShowPanel later closes the wait dialog and fills the
        // groups once the response arrives.
        if (m_openAltarData == null)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
            OpenAltarData.RequestOpenAltarData();
        }
        else
        {
            RefreshPanel();
        }

        // The altar light map replaces the main one for as long as the panel is open. OnClose puts
        // MainScenceTexture back.
        Singleton<SceneManager>.Instance.SetLightMapTexture(AltarSceneTexture);

        PlayTweenForward();
        
    }

    /// <summary>
    /// Repeats OnOpen's steps. Returning from a window opened on top, such as the coin shop or VIP
    /// screen, therefore refreshes the groups and replays the button tweens.
    /// </summary>
    protected override void OnFocusIn()
    {
        if (mSceneInstance == null)
        {
            mSceneInstance = Instantiate(mScenceEffPref) as GameObject;
            mSceneInstance.transform.localPosition = ConstNum.ALTAR_SCENE_POS;
        }

        if (m_openAltarData == null)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
            OpenAltarData.RequestOpenAltarData();
        }
        else
        {
            RefreshPanel();
        }

        Singleton<SceneManager>.Instance.SetLightMapTexture(AltarSceneTexture);

        PlayTweenForward();
    }

    private void PlayTweenForward()
    {
        Coin1Tween.PlayForward();
        Coin10Tween.PlayForward();
        Diamond1Tween.PlayForward();
        Diamond10Tween.PlayForward();
        CloseButton.gameObject.SetActive(true);
    }

    private void PlayTweenReverse()
    {
        Coin1Tween.PlayReverse();
        Coin10Tween.PlayReverse();
        Diamond1Tween.PlayReverse();
        Diamond10Tween.PlayReverse();
        CloseButton.gameObject.SetActive(false);
    }

    private void ShowPanel(params object[] args)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
        RefreshPanel();
        
    }

    private void RefreshPanel()
    {
        // Reads the latest altar data into the cached field, which Update and later openings rely
        // on.
        m_openAltarData = Singleton<DataManager>.Instance.getData<OpenAltarData>();

        // Runs i from 1 to 4, giving group i its ID and the shared click callback. Only groups 1
        // and 3 have free or buy states set here; groups 2 and 4 keep whatever Init(i) set.
        for (int i = 1; i < 5; i++)
        {
            AltarGroupList[i - 1].Init(i);
            AltarGroupList[i - 1].ClickGroup = OnClickGroup;

            if (i == 1)
            {
                // Gold altar 1 is free only when its timer has expired and free draws remain. For
                // example, a timer of 0 and a count of 2 gives free use, while a timer of 0 and a
                // count of 0 gives buy.
                if (m_openAltarData.AltarData.goldFreeTime <= 0 && m_openAltarData.AltarData.goldFreeCount > 0)
                {
                    AltarGroupList[i - 1].SetFreeUse();
                }
                else
                {
                    AltarGroupList[i - 1].SetBuy();
                }

            }
            if (i == 3 )
            {
                // For diamond altar 3, an expired timer gives free use. Otherwise the first-use
                // state appears when bDiamondFirst is set, and the buy state appears when it is
                // not.
                if (m_openAltarData.AltarData.diamondFreeTime <= 0)
                {
                    AltarGroupList[i - 1].SetFreeUse();
                }
                else if (m_openAltarData.AltarData.bDiamondFirst)
                {
                    AltarGroupList[i - 1].SetFirstUse();
                }
                else
                {
                    AltarGroupList[i - 1].SetBuy();
                }
            }
        }
    }

    public void clickGroup(string pIndexStr)
    {
        // Converts a string index to an altar ID. Text that is not an integer throws
        // FormatException from int.Parse.
        this.OnClickGroup(int.Parse(pIndexStr));
    }

    private void OnClickGroup(int altarId)
    {

        // Validates the cost before sending a request, and any failed check returns without
        // sending. For altar 1, gold is checked only when the draw is not free: either the timer
        // is still running or no free draws remain. When gold is short, whether function 23 is
        // open for the player's level decides the outcome. If it is closed, a "NotEnoughMoney" tip
        // appears; if it is open, the coin purchase panel opens.
        AltarMetadata tAltarMetadata = AltarDataStore.getAltarMetadata(altarId);
        OpenAltarData pOpenAltarData = Singleton<DataManager>.Instance.getData<OpenAltarData>();

        switch (altarId)
        {
            case 1:
                {
                    if (pOpenAltarData.AltarData.goldFreeTime > 0)
                    {
                        if (PlayerDetailData.getCurrent().gold < tAltarMetadata.moneyNumber)
                        {
                            //条数不足
                            string tips = "";
                            bool b = FunctionDataStore.isFunctionOpen(23, PlayerDetailData.getCurrent().level, out tips);
                            if (!b)
                            {
                                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("NotEnoughMoney"));
                                return;
                            }
                            else
                            {
                                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.BuyCoinPanel);
                                return;
                            }

                        }
                    }
                    else if (pOpenAltarData.AltarData.goldFreeCount <= 0)
                    {
                        if (PlayerDetailData.getCurrent().gold < tAltarMetadata.moneyNumber)
                        {
                            //次数不足
                            string tips = "";
                            bool b = FunctionDataStore.isFunctionOpen(23, PlayerDetailData.getCurrent().level, out tips);
                            if (!b)
                            {
                                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("NotEnoughMoney"));
                                return;
                            }
                            else
                            {
                                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.BuyCoinPanel);
                                return;
                            }

                        }
                    }
                    break;
                }
            case 2:
                {
                    if (PlayerDetailData.getCurrent().gold < tAltarMetadata.moneyNumber)
                    {
                        //条数不足
                        string tips = "";
                        bool b = FunctionDataStore.isFunctionOpen(23, PlayerDetailData.getCurrent().level, out tips);
                        if (!b)
                        {
                            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("NotEnoughMoney"));
                            return;
                        }
                        else
                        {
                            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.BuyCoinPanel);
                            return;
                        }

                    }
                    break;
                }
            case 3:
                {
                    if (tAltarMetadata.altarID == 3)
                    {
                        // For altar 3, diamonds are checked only while the free timer is running.
                        // A short balance opens the VIP system window with argument 1 instead of
                        // drawing.
                        if (pOpenAltarData.AltarData.diamondFreeTime > 0 && PlayerDetailData.getCurrent().diamond < tAltarMetadata.moneyNumber)
                        {
                            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.VipSystem, 1);
                            return;
                        }
                    }
                    break;
                }
            case 4:
                {
                    // Altar 4 always checks diamonds, because it has no free path here.
                    if (PlayerDetailData.getCurrent().diamond < tAltarMetadata.moneyNumber)
                    {
                        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.VipSystem, 1);
                        return;
                    }
                    break;
                }
        }
        // Reached only when every check passes. The use response then comes back through
        // UseAltarHandle.
        Singleton<SoundManager>.Instance.playerUISound(UISoundType.Click);
        UseAltarData.RequestUseAltarData(altarId);
    }

    void Update()
    {
        if (m_openAltarData == null || m_openAltarData.AltarData == null)
        {
            return;
        }

        // The gold label has three states: a running timer shows a red countdown, an expired timer
        // with no count left shows the over text, and otherwise it shows the remaining count
        // against the literal 5.
        if (m_openAltarData.AltarData.goldFreeTime <= 0)
        {
            if (m_openAltarData.AltarData.goldFreeCount == 0)
            {
                CoinFreeLabel.text = string.Format(Localization.Get("FreeTimesOver"));
            }
            else
            {
                CoinFreeLabel.text = string.Format(Localization.Get("FreeTimes"), m_openAltarData.AltarData.goldFreeCount, 5);
            }
        }
        else
        {
            // The timer value is divided by 1000 before GetTimeStr formats it, so 90000 is
            // formatted as 90.
            CoinFreeLabel.text = string.Format(Localization.Get("TimeAfterFree"), Tools.ChangeColor(Tools.GetTimeStr(m_openAltarData.AltarData.goldFreeTime / 1000, true), TextColor.Red));
        }



        if (m_openAltarData.AltarData.diamondFreeTime <= 0)
        {
            DiamondFreeLabel.text = string.Format(Localization.Get("FreeTimes"), 1, 1);
            // Once expired, the diamond timer is clamped to 0 in the cached data. The label then
            // shows 1 of 1 free draw.
            m_openAltarData.AltarData.diamondFreeTime = 0;
        }
        else
        {
            DiamondFreeLabel.text = string.Format(Localization.Get("TimeAfterFree"), Tools.ChangeColor(Tools.GetTimeStr(m_openAltarData.AltarData.diamondFreeTime / 1000, true), TextColor.Red));
        }

    }

    public void UseAltarHandle(params object[] args)
    {
        // Raises a task change before the results are shown, so task progress can react to the
        // draw.
        RaiseEvent(TaskEvent.TaskChange.ToString());
        OnStartShowResult();

    }

    private void OnStartShowResult()
    {
        // The buttons and the close button tween away while the result panel plays over the shared
        // scene instance. The castle tips are asked to refresh as well.
        PlayTweenReverse();
        mAltarResultPanel.showResult(mSceneInstance);
        RaiseEvent(MainCastleUIEvent.RefreshTips.ToString());
    }

    private void OnCloseShowResult()
    {
        // Runs when the result panel's OK button is pressed. The buttons return and the group
        // states are re-read, since the draw may have used up a free draw, and then the result
        // panel hides itself.
        PlayTweenForward();
        RefreshPanel();
        mAltarResultPanel.OnClose();
    }


    protected override void OnClose()
    {

        // Destroys the scene effect created by OnOpen or OnFocusIn and restores the main light
        // map, so the castle scene looks as it did before.
        base.OnClose();
        if (mSceneInstance != null)
        {
            DestroyObject(mSceneInstance);
        }
        Singleton<SceneManager>.Instance.SetLightMapTexture(MainScenceTexture);
    }

    public void OnCloseButton()
    {
        PlayTweenReverse();
        // CloseWindow is invoked by name after Coin10Tween.duration, which equals playSpeed, so
        // the window disappears only after the reverse tween.
        Invoke("CloseWindow",Coin10Tween.duration);
    }

    private void OnNotEnoughDiamondDlg(int result)
    {
        // A result of 1 confirms and opens the VIP system window. Any other result just returns.
        if (result == 1)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.VipSystem, 1);
        }
        else
        {
            return;
        }

    }

    private void OnNotEnoughCoinDlg(int result)
    {
        // A result of 1 confirms. If function 23 is closed for the player's level, the tips text
        // produced by that check is shown; if it is open, the coin purchase panel opens.
        if (result == 1)
        {
            string tips = "";
            bool b = FunctionDataStore.isFunctionOpen(23, PlayerDetailData.getCurrent().level, out tips);
            if (!b)
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, tips);
                return;
            }
            else
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.BuyCoinPanel);
            }

        }
        else
        {
            return;
        }  
    }

 
}
