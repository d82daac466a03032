/*
 * Levels up one skill of an owned hero. showPanel stores the hero id and skill slot, layers the
 * compose and scroll panels above this panel, reads the hero card and calls RefreshPanel.
 * RefreshPanel picks one of three layouts by skill level: locked at 0, full at 10, otherwise a
 * normal view with costs, materials and the upgrade button state. OnUpdateButton re-checks the
 * lock, gold and max level, then shows a wait dialog and sends the request; the response handler
 * closes that dialog, plays an effect and refreshes. Init must run before showPanel, because it
 * creates mComposePanel and loads the effect prefab.
 */
using System.Collections.Generic;
using Debug = Debugger;
using System;
using UnityEngine;

public class UpdateSkillPanel : MonoNotifier
{
	public UITexture Icon;
	public UILabel LevelLabel;
	public UILabel DescribeLabe;
	public UILabel LockDescrible;
	public UILabel FullDescrible;
	public UILabel NeedMoney;
	public UILabel SkillNameLabel;
	public UILabel BottomLabel;
	public UILabel NextUnlockLevelTips;
	public TweenPosition mTweenPostion;
	public GameObject FullGroup;
	public GameObject OpenGroup;
	public GameObject LockGroup;
	public UIButton UpdateButton;

	public UIGrid mMaterialGrid;
	public UIScrollView ScrollView;
	public UISetLayout mMaterialSetLayout;
	/// <summary>
	/// Fixed pool of material slots filled by InitNormalGroup; cost entries beyond its count are
	/// neither shown nor counted.
	/// </summary>
	public List<MeterailIcon> mMaterialItems;
    public Transform ComposePanelTrans;

    [SerializeField]
    private GameObject MaterialPrefab;
    public EquipmentComposePanel mComposePanel;
    
    private int m_heroId;
    /// <summary>
    /// Skill slot that GetNeedLevelByPos and InitUnLockGroup treat as 1 to 4.
    /// </summary>
    private int m_skillPos;
    
    private HeroSkillData m_skillData;
    private SkillUpCostMetadata m_skillUpCostMetadata;
    private SkillPrototypeMetadata m_skillPrototyMetadata;
    private HeroMetadata mHeroMetadata;
    private HeroCardUnitData mHeroCardUnitData;

    //升级icon特效
    private GameObject UpSkillIconEffPref;
    /// <summary>
    /// Created under the icon on each upgrade response and destroyed in OnClose.
    /// </summary>
    private GameObject UpSkillIconEffInstance;

    private List<MeterailIcon> mMaterailItemList = new List<MeterailIcon>();
   
	public void Init()
	{
        UpSkillIconEffPref = Resources.Load("UIs/Effect/UIeff/SkillLeveUp_eff") as GameObject;
        // Creates the compose panel under ComposePanelTrans; it stays hidden until a material is
        // clicked.
        mComposePanel = ResourceLoader.AddItemComposePanel(ComposePanelTrans);
        mComposePanel.gameObject.SetActive(false);        
	}
    void OnEnable()
    {
        // Handlers are added on enable and removed on disable, so responses that arrive while the
        // panel is inactive do not refresh it.
        AddEventHandler(HeroDataEvent.UpdateHeroLevelResponse.ToString(), UpdateHeroLeveHandle);
        AddEventHandler(PlayerDataEvent.PlayerDetailEvent.ToString(), PlayerDetailHandle);
    }

    void OnDisable()
    {       
        RemoveEventHandler(HeroDataEvent.UpdateHeroLevelResponse.ToString(), UpdateHeroLeveHandle);
        RemoveEventHandler(PlayerDataEvent.PlayerDetailEvent.ToString(), PlayerDetailHandle);
    }

    /// <summary>
    /// 展开面板
    /// </summary>
    public void showPanel( int pHeroId, int pSkillPos)
    {
        Singleton<SoundManager>.Instance.playerUISound(UISoundType.Click);
        m_heroId = pHeroId;
        m_skillPos = pSkillPos;
		// The compose panel sits two steps above this panel and the scroll view one step above, so
		// the compose panel covers the material list.
		this.mComposePanel.GetComponent<UIPanel>().depth = this.gameObject.GetComponent<UIPanel>().depth + 2;
		this.ScrollView.GetComponent<UIPanel>().depth = this.gameObject.GetComponent<UIPanel>().depth + 1;//需求变更，面板层级显示改变
		mHeroCardUnitData = HeroCardData.getHeroCardUnitData(m_heroId);

        // Content is filled before the object becomes active; activation then runs OnEnable, which
        // subscribes the handlers.
        RefreshPanel();
        this.gameObject.SetActive(true);
    }

    void OnClose()
    {        
        HeroInfoGainMark.GetInstance().SkillGain = false;

       if (mComposePanel != null && mComposePanel.gameObject.activeSelf)
       {
           mComposePanel.closePanel();
       }

       

        if (UpSkillIconEffInstance != null)
            Destroy(UpSkillIconEffInstance);
        // Restores the skill-group depth in the HeroInfoPanel window, which is fetched from the
        // window manager.
        HeroInfoPanel mHeroInfoPanel = (HeroInfoPanel)Singleton<UIWindowManager>.Instance.GetWindow(WindowID.HeroInfoPanel);
        mHeroInfoPanel.RecoverySkillGroupDepth();
    }
    /// <summary>
    /// Deactivates the panel first, so OnDisable unsubscribes its handlers, then runs the OnClose
    /// cleanup and closes the compose panel if it is still open.
    /// </summary>
    public void OnCloseButton()
    {
        Singleton<SoundManager>.Instance.playerUISound(UISoundType.Click);
        this.gameObject.SetActive(false);
        OnClose();
        if (mComposePanel.gameObject.activeSelf)
        {
            mComposePanel.closePanel();
        }
    }

    #region 升级后事件处理
    /// <summary>
    /// Closes the wait dialog opened by OnUpdateButton, adds the level-up effect under the icon,
    /// and refreshes to show the new level.
    /// </summary>
    public void UpdateHeroLeveHandle(params object[] args)
    {        
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
        //播放动画
        UpSkillIconEffInstance = NGUITools.AddChild(Icon.gameObject, UpSkillIconEffPref);

        RefreshPanel();
    }

    /// <summary>
    /// Player detail changes such as gold can alter the cost colors and the button state, so the
    /// panel is rebuilt.
    /// </summary>
    private void PlayerDetailHandle(params object[] args)
    {
        RefreshPanel();
    }

    private void BagItemDataUpdateHandle(params object[] args)
    {
      
        RefreshPanel();
    }

    #endregion

    /// <summary>
    /// Checks in order: skill still locked at level 0, gold below the cost for the current level,
    /// and level at or above skillLevelMax. Only when all pass does it open the wait dialog and
    /// send the request; materials and hero level are not checked here and only gate
    /// UpdateButton.isEnabled.
    /// </summary>
    public void OnUpdateButton()
    {
        if (m_skillData.skillLevel == 0)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { Localization.Get("SkillUnLock") });
        }
        else if (SkillUpCostDataStore.getSkillUpCostMetadata(m_skillData.skillLevel).goldCost > Singleton<DataManager>.Instance.getData<PlayerDetailData>().gold)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { Localization.Get("NotEnoughMoney") });
        }
        else if (m_skillData.skillLevel >= m_skillPrototyMetadata.skillLevelMax)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { Localization.Get("SkillMaxLevel") });
        }
        else
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
            HeroUpdateSkillData.requestUpdateHeroSkillData(m_heroId, m_skillPos);
        }
    }


    /// <summary>
    /// Finds the hero level needed for the next skill level by indexing slot N's skillNUp array
    /// with the current skill level, so level 3 in slot 2 reads skill2Up[3]. It returns 0 past the
    /// array end or for a slot outside 1 to 4, and 0 always passes the hero-level check.
    /// </summary>
    int GetNeedLevelByPos(int pPos)
    {
        int needLevel = 0;
        switch (pPos)
        {
            case 1:
                if (m_skillData.skillLevel < mHeroMetadata.skill1Up.Length)
                {
                needLevel = mHeroMetadata.skill1Up[m_skillData.skillLevel];
                }	
            
                break;
            case 2:
                if (m_skillData.skillLevel < mHeroMetadata.skill2Up.Length)
                {
                    needLevel = mHeroMetadata.skill2Up[m_skillData.skillLevel];
                }	
           
                break;
            case 3:
                if (m_skillData.skillLevel < mHeroMetadata.skill3Up.Length)
                {
                    needLevel = mHeroMetadata.skill3Up[m_skillData.skillLevel];
                }	
            
                break;
            case 4:
                if (m_skillData.skillLevel < mHeroMetadata.skill4Up.Length)
                {
                    needLevel = mHeroMetadata.skill4Up[m_skillData.skillLevel];
                }	
            
                break;
        }
        return needLevel;
    }

    /// <summary>
    /// Describes the level-1 effect, since skillLevel is 0 here. For slots 2 to 4 it shows the hero
    /// level from skillNUp[0] needed to unlock; slot 1 leaves BottomLabel unchanged.
    /// </summary>
    private void InitUnLockGroup()
    {
        LockDescrible.text = string.Empty;
        LevelLabel.text = Localization.Get("UnLock");
        OpenGroup.SetActive(false);
        FullGroup.SetActive(false);
        LockGroup.SetActive(true);
        SkillMetadata tNextSkillMetaData = SkillDataStore.getDataByLevelAndPrototypeID(m_skillData.skillLevel +1, m_skillPrototyMetadata.skillPrototype);

        LockDescrible.text += "\n" + Localization.Get("NextSkillEffect") + "\n" + Localization.Get(m_skillPrototyMetadata.skillDescriptionID.ToString()) + Localization.Get("Comma") + Localization.Get(tNextSkillMetaData.skillDescriptionID.ToString());
        if (m_skillPos == 2)
        {
            BottomLabel.text = string.Format(Localization.Get("SkillUnLockAfterLevel"), Tools.ChangeColor(mHeroMetadata.skill2Up[0].ToString(),TextColor.Red));
        }
        else if (m_skillPos == 3)
        {
            BottomLabel.text = string.Format(Localization.Get("SkillUnLockAfterLevel"), Tools.ChangeColor(mHeroMetadata.skill3Up[0].ToString(), TextColor.Red));
        }
        else if (m_skillPos == 4)
        {
            BottomLabel.text = string.Format(Localization.Get("SkillUnLockAfterLevel"), Tools.ChangeColor(mHeroMetadata.skill4Up[0].ToString(), TextColor.Red));
        }
    }

    /// <summary>
    /// Shows the hero level needed for the next skill level, in red when the hero is below it, plus
    /// the current and next effects, the gold cost for the current level and the materials.
    /// </summary>
    private void InitNormalGroup()
    {
        LockGroup.SetActive(false);
        FullGroup.SetActive(false);
        OpenGroup.SetActive(true);
        LevelLabel.text = Tools.ToLevelString(m_skillData.skillLevel);
        string tNextNeedLevelStr = string.Empty;
        int tNextUnlockLevel = GetNeedLevelByPos(m_skillPos);

        string str = (tNextUnlockLevel > mHeroCardUnitData.heroBaseData.heroLevel) ? Tools.ChangeColor(tNextUnlockLevel.ToString(), TextColor.Red) : Tools.ChangeColor(tNextUnlockLevel.ToString(), TextColor.Green);

        tNextNeedLevelStr = string.Format(Localization.Get("NextLevelNeedHeroLevel"), str);
        NextUnlockLevelTips.text = tNextNeedLevelStr;
       
        SkillUpCostMetadata mSkillUpCostMetadata = SkillUpCostDataStore.getSkillUpCostMetadata(m_skillData.skillLevel);
        SkillMetadata tCurrentSkillMetaData = SkillDataStore.getDataByLevelAndPrototypeID(m_skillData.skillLevel, m_skillPrototyMetadata.skillPrototype);
        SkillMetadata tNextSkillMetaData = SkillDataStore.getDataByLevelAndPrototypeID(m_skillData.skillLevel+1, m_skillPrototyMetadata.skillPrototype);
        DescribeLabe.text = string.Empty;
        if (tCurrentSkillMetaData != null)
        {
            DescribeLabe.text = Localization.Get(m_skillPrototyMetadata.skillDescriptionID.ToString()) + Localization.Get("Comma") + Localization.Get(tCurrentSkillMetaData.skillDescriptionID.ToString()) + "\n";
        }
        if (tNextSkillMetaData != null)
        {
            DescribeLabe.text += "\n" + Localization.Get("NextSkillEffect") + "\n" + Localization.Get(tNextSkillMetaData.skillDescriptionID.ToString());
        }

        bool itemEnough = true;
        if (mSkillUpCostMetadata != null)
        {
            NeedMoney.text = mSkillUpCostMetadata.goldCost.ToString();

            if (Singleton<DataManager>.Instance.getData<PlayerDetailData>().gold < mSkillUpCostMetadata.goldCost)
            {
                NeedMoney.text = Tools.ChangeColor(NeedMoney.text, TextColor.Red);
            }
            else
            {
                NeedMoney.text = Tools.ChangeColor(NeedMoney.text, TextColor.Green);
            }
            // Takes the shorter of the id and number arrays, so a mismatched row shows only the
            // entries that have both.
            int num = Mathf.Min(mSkillUpCostMetadata.costItemID.Length, mSkillUpCostMetadata.costItemNumber.Length);
            mMaterialSetLayout.setStarNumber(num);

            for (int i = 0; i < num; i++)
            {
                if(i < mMaterialItems.Count)
                {
                    // Each slot's Init result is ANDed into itemEnough, so one short material
                    // disables the button.
                    bool isOk = mMaterialItems[i].Init(mSkillUpCostMetadata.costItemID[i], mSkillUpCostMetadata.costItemNumber[i]);
                    itemEnough = itemEnough && isOk;
                     mMaterialItems[i].OnClickEvent = OnItemClick;
                }
                 
            }
        }

        // A level with no cost row counts as not enough gold, so the button stays disabled.
        bool bMoenyEnough = (mSkillUpCostMetadata != null && mSkillUpCostMetadata.goldCost <= Singleton<DataManager>.Instance.getData<PlayerDetailData>().gold);
        bool bLevelEnough = (tNextUnlockLevel <= mHeroCardUnitData.heroBaseData.heroLevel);

        // All three checks must hold: a cost of 500 with 400 gold disables the button even when
        // level and materials are enough.
        UpdateButton.isEnabled = bMoenyEnough && bLevelEnough && itemEnough;
        // Resets the scroll view after the materials are laid out.
        ScrollView.ResetPosition();
    }

    /// <summary>
    /// Shows only the current effect; the level, cost and material widgets of the normal view stay
    /// hidden with OpenGroup.
    /// </summary>
    private void InitFullGroup()
    {
        FullGroup.SetActive(true);
        OpenGroup.SetActive(false);
        LockGroup.SetActive(false);
        LevelLabel.text = Tools.ToLevelString(m_skillData.skillLevel);
        SkillMetadata tCurrentSkillMetaData = SkillDataStore.getDataByLevelAndPrototypeID(m_skillData.skillLevel, m_skillPrototyMetadata.skillPrototype);
        FullDescrible.text = Localization.Get(m_skillPrototyMetadata.skillDescriptionID.ToString()) + Localization.Get("Comma") + Localization.Get(tCurrentSkillMetaData.skillDescriptionID.ToString()) + "\n";
    }

    /// <summary>
    /// Reloads hero metadata, skill data and prototype, then picks a layout: level 0 locked,
    /// exactly 10 full, anything else normal. If no prototype is found, the panel is left
    /// unchanged.
    /// </summary>
    public void RefreshPanel()
    {
        mHeroMetadata = HeroDataStore.getDataByHeroID(m_heroId);
        
        //----------------拿数据
        m_skillData = HeroSkillData.GetHeroSkillData(m_skillPos, m_heroId);
        m_skillPrototyMetadata = SkillPrototypeDataStore.getDataByID(m_skillData.skillId);
        

        
        if (m_skillPrototyMetadata != null)
        {
            SkillNameLabel.text = m_skillData.skillName;
            Icon.mainTexture = ResourceLoader.loadSkillIcon(m_skillData.skillIcon);

            if (m_skillData.skillLevel == 0)
            {
                InitUnLockGroup();
            }
            else if (m_skillData.skillLevel == 10)
            {
                InitFullGroup();
            }
            else
            {
                InitNormalGroup();
            }
        }
    }
    /// <summary>
    /// Records the clicked item in HeroInfoGainMark and opens the compose panel for it;
    /// InitNormalGroup attaches this handler to each material slot.
    /// </summary>
    public void OnItemClick(int itemId)
    {
        HeroInfoGainMark.GetInstance().SkillItemId = itemId;
        mComposePanel.showPanel(itemId);
    }
   
   
}
