/*
 * Shows another player's profile and defending formation from QueryCompetitorData, with actions to
 * chat, fight, add as friend or apply to their alliance. RefreshPanel sorts the defenders, fills
 * the labels, the fixed hero cells and a 3D preview, and sets which buttons are enabled. The apply
 * buttons send requests. The FriendApply and SocialityApplyRequest notifications, listened for
 * only while the panel is enabled, show a tip and disable the matching button.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerFormationPanel : UIWindow  {

    [SerializeField]
    private UILabel groupLabel;
    [SerializeField]
    private UILabel levelLabel;
    [SerializeField]
    private UILabel combatLabel;
    [SerializeField]
    private UILabel scoreLabel;
    [SerializeField]
    private UILabel nameLabel;

    public List<FormationCell> heroList;
    
    [SerializeField]
    private Transform previewTopLeft;
    [SerializeField]
    private Transform previewBottomRight;
    [SerializeField]
    private GameObject previewPrefab;
    /// <summary>
    /// Made once and reused across refreshes until OnCloseButton destroys it.
    /// </summary>
    private GameObject mPreviewInstanceObject;
    private FormationPreview preview;

    QueryCompetitorData mQueryCompetitorData;
    public UIButton FightBtn;
    public UIButton ChatBtn;
    public UIButton ApplyFriendBtn;
    public UIButton ApplyGroupBtn;

    public event EventWithNoArgs exitEvent;

    public override void Init()
    {
    }

    protected override void OnOpen(params object[] args)
    {
        RefreshPanel();
    }

    public void RefreshPanel(params object[] args)
    {
        mQueryCompetitorData = Singleton<DataManager>.Instance.getData<QueryCompetitorData>();
        // Sorts the stored list in place by heroNumber, ascending: defenders numbered 7, 3 and 5
        // become 3, 5 and 7. The cells and preview slots below follow this order.
        mQueryCompetitorData.DefendHeroList.Sort((left,right)=>
        {
            HeroMetadata leftHeroData = HeroDataStore.getDataByHeroID(left.HeroId);
            int leftHeroNumber = leftHeroData.heroNumber;

            HeroMetadata rightHeroData = HeroDataStore.getDataByHeroID(right.HeroId);
            int rightHeroNumber = rightHeroData.heroNumber;

            if(leftHeroNumber > rightHeroNumber)
            {
                return 1;
            }
            else if(leftHeroNumber < rightHeroNumber)
            {
                return -1;
            }

            return 0;
        });
        
        nameLabel.text  = mQueryCompetitorData.PlayerData.PlayerName;
        levelLabel.text = Tools.ToLevelString(mQueryCompetitorData.PlayerData.Level);
        scoreLabel.text = mQueryCompetitorData.CompetitorArenaInfo.Score.ToString();
        combatLabel.text= mQueryCompetitorData.CombatValue.ToString();
        groupLabel.text = mQueryCompetitorData.allianceName;

        //preview
        if (mPreviewInstanceObject == null)
        {
            mPreviewInstanceObject = (GameObject)Instantiate(previewPrefab);
            preview = mPreviewInstanceObject.GetComponent<FormationPreview>();
        }
        // Runs on every refresh, even when the preview is reused.
        preview.initFormationPreview(previewTopLeft, previewBottomRight);

        // Cell i and preview slot i show defender i. Cells beyond the defender count are hidden,
        // and defenders beyond the cell count are not shown.
        for (int i = 0; i < heroList.Count; i++ )
        {
            if (i < mQueryCompetitorData.DefendHeroList.Count)
            {
                heroList[i].gameObject.SetActive(true);
                HeroMetadata heroData = HeroDataStore.getDataByHeroID(mQueryCompetitorData.DefendHeroList[i].HeroId);
                string heroName =Localization.Get( HeroDataStore.getNameOfAvatarIndex(heroData, mQueryCompetitorData.DefendHeroList[i].AvartarIndex));
                heroList[i].configFormationCell(heroName,
                         HeroDataStore.getIconOfAvatarIndex(heroData, mQueryCompetitorData.DefendHeroList[i].AvartarIndex),
                         mQueryCompetitorData.DefendHeroList[i].Star,
                         mQueryCompetitorData.DefendHeroList[i].Quality,
                         mQueryCompetitorData.DefendHeroList[i].HeroLevel);

				                         
                 preview.addOne(i
                               , heroData.heroID
                               , mQueryCompetitorData.DefendHeroList[i].AvartarIndex);
            }
            else
            {
                heroList[i].gameObject.SetActive(false);
            }
        }

        // Fighting needs at least one defender.
        FightBtn.isEnabled = mQueryCompetitorData.DefendHeroList.Count > 0 ? true : false;

        //申请好友按钮处理
        ApplyFriendBtn.isEnabled = (mQueryCompetitorData.friendApply == 0) ? true : false;

        //申请联盟按钮处理
        ApplyGroupBtn.isEnabled = (mQueryCompetitorData.allianceApply == 0) ? true : false;
    }

    public void OnCloseButton()
    {
        // Once the object is destroyed, the null check in RefreshPanel makes a new preview on the
        // next refresh.
        Destroy(mPreviewInstanceObject);
        if(exitEvent != null)
        {
            exitEvent();
        }
    }

    public void OnChatBtn()
    {
        // Puts this panel two depth steps below the chat panel, so the chat draws on top.
        myPanel.depth = ChatPanel.GetChatPanel().myPanel.depth - 2;

        ChatPanel.OpenPrivateChat( mQueryCompetitorData.PlayerData.PlayerId
                                  ,mQueryCompetitorData.PlayerData.PlayerName);
    }

    public void OnFighBtn()
    {
        // The fight only starts from the world map state; in any other state the button does
        // nothing.
        if(Singleton<GameStateManager>.Instance.currentState == GameStateType.WorldMapState)
        {
            GameCore.singleTon().FriendTargetId = mQueryCompetitorData.PlayerData.PlayerId;
            Singleton<GameStateManager>.Instance.changeState(GameStateType.FriendFightBattleMapState);
        }
    }

    //申请好友
    public void OnApplyFriend()
    {
        FriendApplyData.RequestReplyApplyData(mQueryCompetitorData.PlayerData.PlayerId);  
    }
    //申请联盟
    public void OnApplyGroup()
    { 
        // An allianceID of zero or below sends nothing.
        if(mQueryCompetitorData.allianceID > 0)
        {
            SocialityApplyData.RequestApply(mQueryCompetitorData.allianceID);
        }
    }

    public void FriendApplyHandle(params object[] args)
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal,new object[]{"Apply Successfull!"});
        // Disables the button after success, so this panel cannot send the request again.
        ApplyFriendBtn.isEnabled = false;
    }

    public void SocialityApplyHandle(params  object[] args)
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { "Apply Successfull!" });
        ApplyGroupBtn.isEnabled = false;
    }
    public void OnEnable()
    {
        AddEventHandler(FriendEvent.FriendApply.ToString(), FriendApplyHandle);
        AddEventHandler(SocialityEvent.SocialityApplyRequest.ToString(), SocialityApplyHandle);
    }

    public void OnDisable()
    {
        RemoveEventHandler(FriendEvent.FriendApply.ToString(),FriendApplyHandle);
        RemoveEventHandler(SocialityEvent.SocialityApplyRequest.ToString(),SocialityApplyHandle);
    }
}
