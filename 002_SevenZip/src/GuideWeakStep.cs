/// <summary>
/// Ids of the one-time guides checked with GuideManager.CheckGuideSimple. The score battle shows
/// one help per phase: sign-up 1000, then match 1001 and fight 1002.
/// </summary>
public static class GuideWeakStep
{
    public const int SCORE_BATTLE_INTRODUCE = 1000; //积分战报名说明
}
