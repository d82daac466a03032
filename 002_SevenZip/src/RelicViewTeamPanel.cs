/*
 * Shows one of two relic defend teams, chosen by a tab, as up to five cells with HP and MP ratios,
 * 3D preview models and a summed combat value. Clicking a hero picks an action from its HP ratio:
 * a defeated hero offers the shield item, a wounded one the chess item, and a full one only shows
 * a note. Either confirmation checks the bag before it sends a recovery request for the current
 * team. mBeChooseHeroId carries the chosen hero from ChooseHero through the dialog to
 * RecoveryHeroHandle, which plays the rebirth effect on that hero's cell once the response
 * arrives.
 */
using UnityEngine;
using System.Collections.Generic;

public class RelicViewTeamPanel : UIWindow
{
    /// <summary>
    /// The bag counts for these two items fill the labels, and the confirm callbacks check them
    /// before sending a request.
    /// </summary>
    private const int RebirthShieldItemId = 20000093;
    private const int RebirthChessItemId = 20000385;

    public UIScrollView mScrollView;
    public UIPanel mHeroListPanel;
    public UIGrid mGrid;
    public UILabel labelPower;
    private List<int> mSelectedTeam1HeroList;
    private List<int> mSelectedTeam2HeroList;

    private List<HeroCardUnitData> mCurrentShowList;

    public GameObject previewPrefab;
    public Transform previewTopLeft;
    public Transform previewBottomRight;

    private RelicFormationPreview preview;

    public GameObject ShieldObject;        //免死金牌
    public UILabel ShildCount;
    public GameObject ChessObject;//棋子
    public UILabel ChessCount;

    public TabView mViewTabView;

    public GameObject mCellAdvancePrefab;
    private List<RelicFormationAdvanceCell> mViewTeamInstanceList;

    public GameObject NoTeamLabel;

    /// <summary>
    /// Stays -1 until a hero is clicked, then keeps that id through the dialog and the server
    /// response.
    /// </summary>
    private int mBeChooseHeroId = -1;

    /// <summary>
    /// One model list per team; ShowModel replaces the list of the team it builds and hides the
    /// models of the other team.
    /// </summary>
    private List<GameObject> mTeam1Models = new List<GameObject>();
    private List<GameObject> mTeam2Models = new List<GameObject>();

    public event EventWithNoArgs ViewTeamExitEvent;

    public override void Init()
    {
        mSelectedTeam1HeroList = new List<int>();
        mSelectedTeam2HeroList = new List<int>();
        mCurrentShowList = new List<HeroCardUnitData>();
        mViewTeamInstanceList = new List<RelicFormationAdvanceCell>();
        // Registered once in Init; OnClose does not remove it, unlike the tab subscription.
        AddEventHandler(RelicDefendEvent.RelicRecoveryHeroResponse.ToString(), RecoveryHeroHandle);
    }

    protected override void OnOpen(params object[] args)
    {
        // Subscribed on every open and removed in OnClose; without the removal a reopened window
        // would get each tab change more than once.
        mViewTabView.chooseEvent += RefreshEventHandle;
        mHeroListPanel.depth = myPanel.depth + 1;
        // The number of cells is fixed at five, and RefreshPanel fills only these, so heroes after
        // the fifth in a team get no cell.
        for (int i = 0; i < 5; i++)
        {
            RelicFormationAdvanceCell tCell = NGUITools.AddChild(mGrid.gameObject, mCellAdvancePrefab).GetComponent<RelicFormationAdvanceCell>();
            tCell.chooseEvent += ChooseHero;
            mViewTeamInstanceList.Add(tCell);
        }

        // A new preview is made on each open and destroyed in OnClose.
        preview = ((GameObject)Instantiate(previewPrefab)).GetComponent<RelicFormationPreview>();

        preview.initFormationPreview(previewTopLeft, previewBottomRight);
        if (preview != null)
        {
            preview.gameObject.SetActive(true);
        }

        // RefreshPanel runs before Reposition so the grid lays out only the cells it made active.
        RefreshPanel();
        mGrid.Reposition();

        //引导
        Singleton<GuideManager>.Instance.CheckGuide(GuideTirggerType.RelicDefendTeam);
    }

    protected override void OnClose()
    {
        foreach (RelicFormationAdvanceCell instance in mViewTeamInstanceList)
        {
            Destroy(instance.gameObject);
        }
        mViewTeamInstanceList.Clear();
        if (preview != null)
        {
            Destroy(preview.gameObject);
        }
        mTeam1Models.Clear();
        mTeam2Models.Clear();
        mViewTabView.chooseEvent -= RefreshEventHandle;
    }

    public void OnCloseButton()
    {
        // The button does not close the window; it raises ViewTeamExitEvent for whoever subscribed
        // and does nothing if no one did.
        if (ViewTeamExitEvent != null)
        {
            ViewTeamExitEvent();
        }
    }

    void RefreshEventHandle(int pMsg)
    {
        RefreshPanel();
        // After a tab change the scroll view goes back to the top and the grid repositions on its
        // next update.
        mScrollView.ResetPosition();
        mGrid.repositionNow = true;
    }

    void RecoveryHeroHandle(params object[] args)
    {
        RefreshPanel();
        foreach (RelicFormationAdvanceCell tCell in mViewTeamInstanceList)
        {
            // Only the cell whose hero matches the last chosen id plays the effect.
            if (tCell.mHeroId == mBeChooseHeroId)
            {
                tCell.playRebirthEff();
            }
        }
    }

    void ChooseHero(int pHeroId)
    {
        ViewRelicTeamData viewTeamData = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicTeamData;
        // A ratio of 0 or below offers the shield, a ratio between 0 and 1 (for example 0.4)
        // offers the chess item, and 1 or more only shows a full-HP note.
        if (ViewRelicTeamData.GetHeroHPRatio(pHeroId) <= 0)
        {
            mBeChooseHeroId = pHeroId;
            DlgYesNoUIData data = new DlgYesNoUIData(UseShieldComfirm, string.Empty, Localization.Get("UseShield"), DlgYesNoType.YesNo);
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, data);
        }
        else if (ViewRelicTeamData.GetHeroHPRatio(pHeroId) < 1)
        {
            mBeChooseHeroId = pHeroId;
            DlgYesNoUIData data = new DlgYesNoUIData(UseChessComfirm, string.Empty, Localization.Get("UseChees"), DlgYesNoType.YesNo);
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, data);
        }
        else
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("HeroHPFull"));
        }
        // This refresh runs as soon as the dialog opens, before the player answers.
        RefreshPanel();
    }

    void RefreshPanel()
    {
        mCurrentShowList.Clear();
        NoTeamLabel.gameObject.SetActive(false);
        // Both item counts are read again on each refresh, so they change after a recovery
        // response.
        ShildCount.text = BagData.GetItemCount(RebirthShieldItemId).ToString();
        ChessCount.text = BagData.GetItemCount(RebirthChessItemId).ToString();
        ShowModel(mViewTabView.GetCurrentIndex());
        ViewRelicTeamData viewTeamData = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicTeamData;
        // Tab 0 shows team 1, and any other tab shows team 2.
        if (mViewTabView.GetCurrentIndex() == 0)
        {
            for (int i = 0; i < viewTeamData.Team1HeroList.Count; i++)
            {
                mCurrentShowList.Add(viewTeamData.Team1HeroList[i]);
            }
        }
        else
        {
            for (int i = 0; i < viewTeamData.Team2HeroList.Count; i++)
            {
                mCurrentShowList.Add(viewTeamData.Team2HeroList[i]);
            }
        }
        if (mCurrentShowList.Count <= 0)
        {
            NoTeamLabel.gameObject.SetActive(true);
        }
        else
        {
            NoTeamLabel.gameObject.SetActive(false);
        }
        // Cells beyond the hero count are hidden; with three heroes cells 0 to 2 show and cells 3
        // and 4 are hidden.
        for (int i = 0; i < mViewTeamInstanceList.Count; i++)
        {
            if (i < mCurrentShowList.Count)
            {
                float hp,sp;//血量

                hp = ViewRelicTeamData.GetHeroHPRatio(mCurrentShowList[i].heroBaseData.heroId);
                sp = ViewRelicTeamData.GetHeroMPRatio(mCurrentShowList[i].heroBaseData.heroId);
                mViewTeamInstanceList[i].configFormationAdvancedCell(mCurrentShowList[i], hp, sp);
                mViewTeamInstanceList[i].gameObject.SetActive(true);
            }
            else
            {
                mViewTeamInstanceList[i].gameObject.SetActive(false);
            }
        }
        ResetCombat();
    }

    private void ShowModel(int pTeam)
    {
        // A team index other than 0 or 1 leaves this list empty, and the else branch below then
        // empties the team 2 list and hides team 1.
        List<HeroCardUnitData> heroDatas = new List<HeroCardUnitData>();
        if (pTeam == 0)
        {
            heroDatas = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicTeamData.Team1HeroList;
        }
        else if (pTeam == 1)
        {
            heroDatas = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicTeamData.Team2HeroList;
        }
        List<GameObject> heroModels = new List<GameObject>();
        for (int i = 0; i < heroDatas.Count; i++)
        {
            GameObject modelObj = preview.AddHeroModel(i, heroDatas[i].heroBaseData.heroId);//添加模型
            heroModels.Add(modelObj);
        }

        // Each call asks the preview for new models in slot order, and only the other team's
        // models are hidden here.
        if (pTeam == 0)
        {
            mTeam1Models = heroModels;

            foreach (GameObject hero2 in mTeam2Models)//将另一组英雄隐藏
            {
                hero2.SetActive(false);
            }
        }
        else
        {
            mTeam2Models = heroModels;

            foreach (GameObject hero1 in mTeam1Models)//将另一组英雄隐藏
            {
                hero1.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 将力量值求和
    /// </summary>
    private void ResetCombat()
    {
        // The label changes only when a preview exists; the sum covers the Hero components on the
        // current tab's models.
        float tHp = 0;
        if (preview != null)
        {
            List<Hero> currentModels = new List<Hero>();
            if (mViewTabView.GetCurrentIndex() == 0)
            {
                foreach (GameObject tHero in mTeam1Models)
                {
                    currentModels.Add(tHero.GetComponent<Hero>());
                }
            }
            else if (mViewTabView.GetCurrentIndex() == 1)
            {
                foreach (GameObject tHero in mTeam2Models)
                {
                    currentModels.Add(tHero.GetComponent<Hero>());
                }
            }

            foreach (Hero tHero in currentModels)
            {
                tHp += tHero.property.getProperty(HeroAttributeType.CombatValue);
            }
            labelPower.text = string.Format(Localization.Get("CombatValue"), tHp);
        }
    }

    private void UseShieldComfirm(int result)
    {
        if (result == 1)
        {
            if (BagData.GetItemCount(RebirthShieldItemId) > 0)
            {
                //通知服务器进行复活

                int teamType = mViewTabView.GetCurrentIndex() + 1;

                // The server team number is the tab index plus one, so tab 0 sends 1 and tab 1
                // sends 2.
                RelicRecoveryHeroData.RequestData(teamType, mBeChooseHeroId);
            }
            else
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("ItemNotEnough"));
            }
        }
    }

    private void UseChessComfirm(int result)
    {
        if (result == 1)
        {
            // Same request as the shield path; only the item that must be in the bag differs.
            if (BagData.GetItemCount(RebirthChessItemId) > 0)
            {
                int teamType = mViewTabView.GetCurrentIndex() + 1;
                RelicRecoveryHeroData.RequestData(teamType, mBeChooseHeroId);
            }
            else
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("ItemNotEnough"));
            }
        }
    }
}
