using System.Collections.Generic;

/// <summary>
/// The game's switches and the state the screens hand to each other (the fight being played, the
/// battle mode, the chosen language ...). One instance, made on first use.
/// </summary>
public class GameCore
{
    private static GameCore instance;

    public static GameCore singleTon()
    {
        if (instance == null)
        {
            instance = new GameCore();
        }
        return instance;
    }

    // Switches of this build.
    public bool updateEnabled = false;
    public bool needNewResEnabled = false;
    public bool isFullPackage = true;
    public bool guideEnabled = true;
    public bool isMultipleLanguage = false;
    public bool bShowCh = true;
    public bool bShowEn = false;
    public bool bShowTh = false;
    public bool bShowVn = false;
    public bool isNormalTest = false;
    public CurrencyType mCurrencyType = CurrencyType.Dollar;
    /// <summary>
    /// Seconds a request may wait for its reply.
    /// </summary>
    public float networkTimeOut = 10f;
    /// <summary>
    /// Seconds between two checks of an unfinished order.
    /// </summary>
    public float rechageCheckTime = 10f;

    // State shared between screens.
    public GameMode gameMode = GameMode.Normal;
    public LanguageType mCurrentLanguage = LanguageType.Chinese;
    /// <summary>
    /// The main-line fight last chosen; before any, a blank one (as a serialized field of a scene
    /// object is), which the other modes' result panel reads (WinPanel's ifBoss).
    /// </summary>
    public BattleFightMetadata fightMetadata = new BattleFightMetadata();
    public InstanceType mInstanceType;
    public HeroMainAttribute maskFormationHero = HeroMainAttribute.None;
    public List<int> maskBGTypes;
    public long targetPlayerID;
    public long revengeID;
    public long FriendTargetId;
    public bool isRevenge;
    public bool isGuideOn;
    public bool playStory;
    public bool hasCheckedBossResult;
    public bool bTimeCrackAuto;
}
