/*
 * Lets the player pick up to five heroes for each of two relic defend teams from a hero grid. The
 * grid is filtered by the position tab and by the entry rules of the team being edited. After the
 * player confirms, a countdown runs and the chosen hero ID lists are handed to saveTeamEvent.
 * OnOpen builds one grid cell per owned hero and seeds the selections from saved team data in
 * PreLoad. RefreshPanel then refilters the grid, redraws both team rows through RefreshTeam and
 * rearranges the layout through RefreshUI. Every selection change, tab change or team switch goes
 * back through RefreshPanel.
 */
using UnityEngine;
using System.Collections.Generic;

public class RelicSelectTeamPanel : UIWindow
{
    public UIScrollView                     mScrollView;
    public UIPanel                          mHeroListPanel;
    public UIGrid                           mGrid;
    public UIPanel                          CountColliderPanel;
    public UILabel                          conditionLabel;
    public UILabel                          labelPower;
    /// <summary>
    /// Hero IDs chosen for team 1 and team 2. A hero lands in at most one list, because ChooseHero
    /// only adds a hero found in neither.
    /// </summary>
    private List<int>                       mSelectedTeam1HeroList;
    private List<int>                       mSelectedTeam2HeroList;
    private List<HeroCardUnitData>          mCurrentShowList;
    // 阵容预览相关控件以及变量  
    public GameObject                       previewPrefab;
    public Transform                        previewTopLeft;
    public Transform                        previewBottomRight;
    private RelicFormationPreview           preview;
    // 选择队伍信息栏相关控件以及变量
    public GameObject                       mCellPrefab;
    public TabView                          mPositionTabView;
    public List<RelicFormationCell>         Team1HeroList;
    public List<RelicFormationCell>         Team2HeroList;
    private List<RelicFormationCell>        mInstanceList;

    public GameObject                       Team1SelectObj;
    public GameObject                       Team1ButtonObj;
    public GameObject                       Team1HeroRootObj;
    public GameObject                       Team1CombatObj;
    public UILabel                          Team1CombatLabel;
    public UILabel                          UnConditionLabel;
    public UILabel                          CountDownLabel;

    public GameObject                       Team2Obj;
    public GameObject                       Team2SelectObj;
    public GameObject                       Team2ButtonObj;
    public GameObject                       Team2HeroRootObj;
    public GameObject                       Team2CombatObj;
    public UILabel                          Team2CombatLabel;

    /// <summary>
    /// 0 means team 1 is being edited and 1 means team 2; the value picks both the grid filter and
    /// the layout.
    /// </summary>
    private int                             mCurrentSelectedTeam;
    public  UIButton                        SaveTeamBtn;
    public  UILabel                         EnterTipLabel;
    /// <summary>
    /// Steps left in the confirm countdown, reset to 5 each time the player confirms.
    /// </summary>
    private int                             mCountDown = 5;

    /// <summary>
    /// Raised with the team 1 and team 2 hero ID lists when the countdown ends. OnSaveTeamButton
    /// does nothing unless something has subscribed.
    /// </summary>
    public event EventWithTwoArgs<List<int>, List<int>> saveTeamEvent;
    public event EventWithNoArgs SelectTeamExitEvent;

    #region Define
    public override void Init()
    {
        mSelectedTeam1HeroList = new List<int>();
        mSelectedTeam2HeroList = new List<int>();
        mCurrentShowList = new List<HeroCardUnitData>();
        mInstanceList = new List<RelicFormationCell>();
    }
    #endregion

    #region Window Method
    protected override void OnOpen(params object[] args)
    {
        // Subscribed on every open and removed in OnClose, so reopening does not add a second
        // handler.
        mPositionTabView.chooseEvent += RefreshEventHandle;
        mHeroListPanel.depth = myPanel.depth + 1;
        // CountColliderPanel sits above the hero list panel, which sits one depth above the
        // window.
        CountColliderPanel.depth = myPanel.depth + 2;
        preview = ((GameObject)Instantiate(previewPrefab)).GetComponent<RelicFormationPreview>();
        preview.initFormationPreview(previewTopLeft, previewBottomRight);
        if (preview != null)
        {
            preview.gameObject.SetActive(true);
        }
        SaveTeamBtn.gameObject.SetActive(true);
        EnterTipLabel.gameObject.SetActive(false);
        CountColliderPanel.gameObject.SetActive(false);
        // Order matters: the cells must exist and the saved selections must be loaded before
        // RefreshPanel fills the cells and marks them.
        CreateInstanceList();
        PreLoad(); 
        RefreshPanel();
        Singleton<GuideManager>.Instance.CheckGuide(GuideTirggerType.RelicDefendTeam, true, GuideTirggerType.None);  
    }

    protected override void OnClose()
    {
        // Cells are rebuilt on every open, so they are destroyed here together with their
        // ChooseHero handlers.
        foreach (RelicFormationCell cell in mInstanceList)
        {
            GameObject.Destroy(cell.gameObject);
        }
        mInstanceList.Clear();
        if (preview != null)
        {
            GameObject.Destroy(preview.gameObject);
        }
        mPositionTabView.chooseEvent -= RefreshEventHandle;
    }

    private void ChooseHero(int pHeroId)
    {
        int curTeam = mCurrentSelectedTeam;
        // Acts as a toggle. A hero already in either team is removed from that team, whichever
        // team is being edited. Otherwise the hero is added to the team being edited, but only
        // while that team has fewer than five heroes; when it is full, the tap is ignored.
        if (bInDefendTeam(pHeroId) == 0)
        {
            mSelectedTeam1HeroList.Remove(pHeroId);
        }
        else if (bInDefendTeam(pHeroId) == 1)
        {
            mSelectedTeam2HeroList.Remove(pHeroId);
        }
        else if (bInDefendTeam(pHeroId) == -1)
        {

            if (curTeam == 0 && mSelectedTeam1HeroList.Count < 5 )
            {
                mSelectedTeam1HeroList.Add(pHeroId);
            }
            if (curTeam == 1 && mSelectedTeam2HeroList.Count < 5)
            {
                mSelectedTeam2HeroList.Add(pHeroId);
            }
        }
        RefreshPanel();
    }

    private void RefreshPanel()
    {
        conditionLabel.gameObject.SetActive(false);
        mCurrentShowList.Clear(); 
        // Tab index 0 shows all positions. Tab k shows heroes whose heroPosition is k - 1; for
        // example, tab 2 lists position 1.
        int pIndex = mPositionTabView.GetCurrentIndex();
        if (mCurrentSelectedTeam == 0)
        {
            foreach (HeroCardUnitData cardData in HeroCardData.GetAllHeroList())
            {
                HeroMetadata config = HeroDataStore.getDataByHeroID(cardData.heroBaseData.heroId);
                bool bbb = config.heroPosition == pIndex - 1 || pIndex == 0;
                // Team 1 accepts only heroes of quality 4 or higher.
                if ((cardData.heroBaseData.quality >= 4) && bbb)
                {
                    mCurrentShowList.Add(cardData);
                }
            }
        }
        else
        {
            foreach (HeroCardUnitData cardData in HeroCardData.GetAllHeroList())
            {
                HeroMetadata config = HeroDataStore.getDataByHeroID(cardData.heroBaseData.heroId);
                bool bbb = config.heroPosition == pIndex - 1 || pIndex == 0;
                // Team 2 accepts heroes of quality up to 6 and level up to 40.
                if ((cardData.heroBaseData.quality <= 6 ) && bbb && (cardData.heroBaseData.heroLevel <= 40))
                {
                    mCurrentShowList.Add(cardData);
                }
            }
        }
        
        // Cells are reused in order for the filtered heroes. One cell was made per owned hero at
        // open, and any cells past the filtered count are hidden.
        for (int i = 0; i < mInstanceList.Count; i++)
        {
            if (i < mCurrentShowList.Count)
            {
                mInstanceList[i].configFormationCell(mCurrentShowList[i]);               
                // A cell is marked chosen if its hero is in either team, not only in the team
                // being edited.
                mInstanceList[i].setChoosed(bInDefendTeam(mCurrentShowList[i].heroBaseData.heroId) != -1);
                mInstanceList[i].gameObject.SetActive(true);
            }
            else
            {
                mInstanceList[i].gameObject.SetActive(false);
            }
        }
        conditionLabel.gameObject.SetActive(mCurrentShowList.Count <= 0);
        RefreshTeam();
        RefreshUI();
    }

    private void RefreshTeam()
    {
        // Team2HeroList is read with the same index, so it needs at least as many slots as
        // Team1HeroList.
        for (int i = 0; i < Team1HeroList.Count; i++)
        {
            if (i < mSelectedTeam1HeroList.Count)         
            {
                HeroCardUnitData cardData = HeroCardData.getHeroCardUnitData(mSelectedTeam1HeroList[i]);
                Team1HeroList[i].configFormationCell(cardData);
                // Plain assignment keeps one handler per slot. Tapping a team slot runs
                // ChooseHero, which removes that hero.
                Team1HeroList[i].chooseEvent = ChooseHero;    
                Team1HeroList[i].gameObject.SetActive(true);         
            }
            else
            {            
                Team1HeroList[i].gameObject.SetActive(false);
            }

            if (i < mSelectedTeam2HeroList.Count)
            {
                HeroCardUnitData cardData = HeroCardData.getHeroCardUnitData(mSelectedTeam2HeroList[i]);
                Team2HeroList[i].configFormationCell(cardData);
                Team2HeroList[i].chooseEvent = ChooseHero;
                Team2HeroList[i].gameObject.SetActive(true);
            }
            else
            {
                Team2HeroList[i].gameObject.SetActive(false);
            }
        }
    }

    private void RefreshUI()
    {
        // The team being edited is drawn at full scale at y -105 with its select marker. The other
        // team is shrunk to 0.7 at y -85 and shows its button to switch to it.
        if(mCurrentSelectedTeam == 0)
        {
            Team1ButtonObj.SetActive(false);
            Team1SelectObj.SetActive(true);
            Team1HeroRootObj.transform.localPosition = new Vector3(-310f, -105, 0);
            Team1HeroRootObj.transform.localScale = Vector3.one; 
            Team1CombatObj.SetActive(false);

            Team2Obj.transform.localPosition = new Vector3(0, -100f, 0);
            Team2ButtonObj.SetActive(true);
            Team2SelectObj.SetActive(false);
            Team2HeroRootObj.transform.localPosition = new Vector3(-310f, -85f, 0f);
            Team2HeroRootObj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f); 
            Team2CombatObj.SetActive(false);
        }
        else
        {
            Team1ButtonObj.SetActive(true);
            Team1SelectObj.SetActive(false);
            Team1HeroRootObj.transform.localPosition = new Vector3(-310f, -85f, 0f);
            Team1HeroRootObj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            Team1CombatObj.SetActive(false);

            Team2Obj.transform.localPosition = new Vector3(0, -55f, 0f);
            Team2ButtonObj.SetActive(false);
            Team2SelectObj.SetActive(true);
            Team2HeroRootObj.transform.localPosition = new Vector3(-310f, -105f, 0f);
            Team2HeroRootObj.transform.localScale = Vector3.one; 
            Team2CombatObj.SetActive(false);

            // When no owned hero reaches quality 4, team 1 cannot be filled, so its button and
            // heroes are hidden and UnConditionLabel is shown instead.
            bool bHave1Hero = bHaveSatifyTeam1Hero();
            Team1ButtonObj.SetActive(bHave1Hero);
            Team1HeroRootObj.SetActive(bHave1Hero);
            Team1CombatObj.SetActive(false);
            UnConditionLabel.gameObject.SetActive(!bHave1Hero);
        }
    }

    private bool bHaveSatifyTeam1Hero()
    {
        bool bHave = false;
        foreach (HeroCardUnitData cardData in HeroCardData.GetAllHeroList())
        {
            if (cardData.heroBaseData.quality >= 4)
            {
                bHave = true;
                break;
            }
        }
        return bHave;
    }

    /// <summary>
    /// Returns 0 if the hero is in team 1, 1 if it is in team 2, and -1 if it is in neither; team 1
    /// is checked first.
    /// </summary>
    private int bInDefendTeam(int pHeroId)
    {
        foreach (int heroId in mSelectedTeam1HeroList)
        {
            if (heroId == pHeroId)
            {
                return 0;
            }
        }

        foreach (int heroId in mSelectedTeam2HeroList)
        {
            if(heroId == pHeroId)
            {
                return 1;
            }
        }
        return -1;
    }
    #endregion

    #region Response Method
    private void RefreshEventHandle(int pMsg)
    {
        RefreshPanel();
        mScrollView.ResetPosition();
        mGrid.Reposition();
    }

    public void OnCloseButton()
    {
        if (SelectTeamExitEvent != null)
        {
            SelectTeamExitEvent();
        }
    }

    public void OnSaveTeamButton()
    {
        if (saveTeamEvent != null)
        {
            // Confirming needs at least one hero in either team; otherwise a notice is shown
            // instead.
            if(mSelectedTeam1HeroList.Count > 0 || mSelectedTeam2HeroList.Count > 0)
            {
                DlgYesNoUIData data = new DlgYesNoUIData(OnDlgHandle, string.Empty,
                    Localization.Get("RelicReallyFight"), DlgYesNoType.YesNo, string.Empty, string.Empty, true);
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, data);
            }
            else
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("AtLeastOneHero"));
            }
        } 
    }

    private void OnDlgHandle(int result)
    {
        // Result 1 freezes the layout with both teams shrunk and no buttons, and swaps the save
        // button for the tip label. It also shows the collider panel and starts SaveTeam once per
        // second, beginning straight away.
        if (result == 1)
        {
            Team1ButtonObj.SetActive(false);
            Team1SelectObj.SetActive(false);
            Team1HeroRootObj.transform.localPosition = new Vector3(-310f, -85f, 0f);
            Team1HeroRootObj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            Team1CombatObj.SetActive(false);
            Team2Obj.transform.localPosition = new Vector3(0, -55f, 0f);
            Team2ButtonObj.SetActive(false);
            Team2SelectObj.SetActive(false);
            Team2HeroRootObj.transform.localPosition = new Vector3(-310f, -85f, 0f);
            Team2HeroRootObj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            Team2CombatObj.SetActive(false);
            SaveTeamBtn.gameObject.SetActive(false);
            EnterTipLabel.gameObject.SetActive(true);
            CountColliderPanel.gameObject.SetActive(true);
            mCountDown = 5;
            // InvokeRepeating finds the method by its name, so renaming SaveTeam breaks the
            // countdown.
            InvokeRepeating("SaveTeam", 0, 1f);
        }
    }

    private void SaveTeam()
    {
        // Example: from 5, the first five calls count down to 0, and the sixth call cancels the
        // repeat and raises saveTeamEvent about five seconds after confirming. The label shows 0
        // on both the fifth and sixth calls.
        if (mCountDown > 0)
        {
            mCountDown--;
        }
        else
        {
            CancelInvoke("SaveTeam");        
            saveTeamEvent(mSelectedTeam1HeroList, mSelectedTeam2HeroList);
        }
        CountDownLabel.text = string.Format(Localization.Get("RelicJoinCountDown"), mCountDown.ToString());
    }

    private void PreLoad()
    {
        ViewRelicTeamData viewData = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicTeamData;
        // With no saved team data, the selections stay as they are and the team being edited does
        // not change.
        if (viewData == null)
        {
            return;
        }
        for (int i = 0; i < viewData.Team1HeroList.Count; i++)
        {
            mSelectedTeam1HeroList.Add(viewData.Team1HeroList[i].heroBaseData.heroId);
        }
        for(int i = 0; i < viewData.Team2HeroList.Count; i ++)
        {
            mSelectedTeam2HeroList.Add(viewData.Team2HeroList[i].heroBaseData.heroId);
        }
        // Editing starts on team 1 when any owned hero meets its quality rule, and on team 2
        // otherwise.
        mCurrentSelectedTeam = bHaveSatifyTeam1Hero() ? 0 : 1;
    }

    private void CreateInstanceList()
    {
        // Makes one cell per owned hero, so the grid can hold every hero that any filter might
        // show.
        foreach (HeroCardUnitData cardData in HeroCardData.GetAllHeroList())
        {
            HeroMetadata config = HeroDataStore.getDataByHeroID(cardData.heroBaseData.heroId);
            {
                RelicFormationCell cell = NGUITools.AddChild(mGrid.gameObject, mCellPrefab).GetComponent<RelicFormationCell>();
                cell.configFormationCell(cardData);
                cell.chooseEvent += ChooseHero;
                mInstanceList.Add(cell);
            }
        }
        mGrid.Reposition();
    }

    public void OnSelectTeam1()
    {
        // Switching teams refilters the grid for that team's rules and scrolls it back to the
        // start.
        mCurrentSelectedTeam = 0;
        RefreshPanel();
        mScrollView.ResetPosition();
        mGrid.Reposition();
    }

    public void OnSelectTeam2()
    {
        mCurrentSelectedTeam = 1;
        RefreshPanel();
        mScrollView.ResetPosition();
        mGrid.Reposition();
    }
    #endregion
}
