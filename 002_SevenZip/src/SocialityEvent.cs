/// <summary>
/// Declares four enums. SocialityEvent has 28 members numbered 0 to 27, and SocialityMemberJob runs
/// 0 to 2. The other two start at 1, so their default value of 0 matches no member.
/// </summary>
public enum SocialityEvent
{
    SocialityInfoRequest,
    SocialityListRequest,
    SocialityCreateRequest,
    SocialityApplyListRequest,
    SocialityApplyRequest,
    SocialityApplyCancelRequest,
    SocialityApplyAgreeRequest,
    SocialityApplyRejectRequest,
    SocialityQuitRequest,
    SocialityDonateRequest,
    SocialityMemberListRequest,
    SocialityMemberAppointRequest,
    SocialityMemberDismissRequest,
    SocialityModifyConditionRequest,
    SocialityModifyNoticeRequest,
    SocialityDailyLogRequest,
    SocialityShopRequest,
    SocialityShopBuyRequest,
    SocialityShopResetRequest,
    SocialityUpLevelRequest,
    SocialityTechnologyRequest,
    SocialityTechnologyRequestError,
    SocialityTechnologyResearchRequest,
    SocialityTechnologyLearnRequest,
    SocialityFindRequest,
    SocialityLotteryRequest,
    SocialityAssetsRequest,
    SocialityViewInfoRequest
}

/// <summary>
/// Shop is 1 and Lottery is 2; a zero value is not a named member.
/// </summary>
public enum SocialityFacialityType
{
    SocialityFaciality_Shop = 1,
    SocialityFaciality_Lottery
}

public enum SocialityMemberJob
{
    SocialityMember_Common,
    SocialityMember_Elder,
    SocialityMember_Chief
}

/// <summary>
/// Ten battle types numbered 1 to 10; adding a member before GuildAttack shifts every later value
/// by one.
/// </summary>
public enum TechnologyBuffBattleType
{
    MainLine = 1,
    Transfer,
    Ancient,
    Arena,
    BurningCrusade,
    RelicDefend,
    InfiniteRoad,
    Tomb,
    GuildDefend,
    GuildAttack
}
