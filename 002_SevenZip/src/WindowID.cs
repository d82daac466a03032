/// <summary>
/// Window identifiers in separate numeric ranges set by explicit values. Implicit members follow
/// the last explicit value, so the ranges have gaps. HeroListPanel to FormationPanel take 0 to 41,
/// and DlgFlag starts a second range at 100. Further explicit values from 205 to 270 start smaller
/// groups.
/// </summary>
public enum WindowID
{
    /// <summary>
    /// NULL is -1, so it sits below every panel value; default(WindowID) is 0, which is
    /// HeroListPanel, not NULL.
    /// </summary>
    NULL = -1,
    HeroListPanel,
    HeroInfoPanel,
    HandBookListPanel,
    HandBookInfoPanel,
    EnchantPanel,
    RankPanel,
    AltarPanel,
    SocialityPanel,
    SocialityListPanel,
    SocialityMember,
    SocialityLog,
    SocialityManage,
    SocialityFacility,
    SocialityShop,
    SocialityTechnologySelect,
    SocialityCampaignSelect,
    SocialityScoreBattle,
    SocialityBossBattle,
    SocialityBossHarmRank,
    NormalShopPanel,
    TreasuryShopPanel,
    WharfageShopPanel,
    BagPanel,
    ItemComposePanel,
    MainTaskPanel,
    DailyTaskPanel,
    RechargeActivitiesPanel,
    CompetePanel,
    ReliceDefendMainPanle,
    RelicDefendEntrancePanel,
    RelicSelectTeamPanel,
    RelicViewTeamPanel,
    RelicShopPanel,
    RelicAttackTowerAccountPanel,
    StageMapPanel,
    InstanceMapPanel,
    TimeCrackPanel,
    TimeCrackAccount,
    TimeCrackTurnAccount,
    BurningCrusadePanel,
    FriendPanel,
    FormationPanel,
    /// <summary>
    /// DlgFlag is 100, the same number as WindowLayer.EDlg; StageLevelPanel follows as 101 and
    /// RoleInfoPanel ends the run at 136, so inserting a member here shifts every value up to
    /// RoleInfoPanel.
    /// </summary>
    DlgFlag = 100,
    StageLevelPanel,
    InstanceLevelPanel,
    HeroAttributePanel,
    ResolveHeroPanel,
    UpdateAttributeResultPanel,
    BuyItemPanel,
    ViewCompeteRewardPanel,
    LevelSweptPanel,
    BuyCoinPanel,
    BuyEnergyPanel,
    BuyChallengePanel,
    VipSystem,
    SignPanel,
    MailPanel,
    CompeteRankPanel,
    FightLogPanel,
    RankEndlessPanel,
    RelicBattleEndPanel,
    RelicBackCastlePanel,
    RelicRankPanel,
    RelicReadyFightPanel,
    RelicFightLogPanel,
    RelicKillRankPanel,
    CompetitorInfoPanel,
    QueryPlayerInfoPanel,
    SocialityViewInfoPanel,
    RulePanel,
    PlayerInfoPanel,
    SettingPanel,
    SocialityMemberTipsWnd,
    SocialityLottery,
    SocialityUpgradeResult,
    SocialityTechnology,
    DownloadChapterPanel,
    ScoreBattleHelpPanel,
    RoleInfoPanel,
    /// <summary>
    /// Guide is 205 and Conversation is 210; the gaps between explicit values hold no members.
    /// </summary>
    Guide = 205,
    Conversation = 210,
    DlgMarqueePanel = 230,
    DlgChatPanel = 235,
    AnnouncePanel = 250,
    ActivitiesTipPanel,
    DlgTipShare,
    /// <summary>
    /// DlgTipWait is 260, DlgTipYesNo 262 and DlgTipNomal 265, so 261, 263 and 264 are unused.
    /// </summary>
    DlgTipWait = 260,
    DlgTipYesNo = 262,
    DlgTipNomal = 265,
    DlgLoading = 270,
    StatisticsPanel,
    DlgTipTeamUpgrade,
    DlgQuickSell,
    DlgSkillOpen,
    DlgGetReward,
    DlgMapReward,
    DlgInviteRewardPanel,
    DlgWeekGoodsPanel,
    DlgHiddenReward,
    DlgItemInfo,
    DlgPkgInfo,
    DlgRuneInfo,
    DlgLanguageSelect,
    /// <summary>
    /// MAX is 284 (DlgLanguageSelect 283 plus one); because of the gaps it is not the number of
    /// members.
    /// </summary>
    MAX
}

/// <summary>
/// Two layer values, 5 and 100, set explicitly.
/// </summary>
public enum WindowLayer
{
    EPop = 5,
    EDlg = 100
}
