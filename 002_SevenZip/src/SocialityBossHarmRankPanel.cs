/*
 * Shows the boss damage ranking. The rank config takes the player damage list and the boss max HP
 * from the boss metadata, using either live check data or result data. The panel is a ListView
 * delegate, and each cell gets a rank equal to its list position plus one.
 */
using UnityEngine;
using System.Collections.Generic;

public class SocialityBossHarmRankCellConfig {
    public bool isSelf;
    public int rank;
    public string playerName;
    public string playerIcon;
    public int playerLevel;
    public int attackCount;
    public int harm;
    public int totalHp;

    /// <summary>
    /// isSelf is true when this entry's player ID equals the current player's ID. It selects the
    /// highlighted background.
    /// </summary>
    public static SocialityBossHarmRankCellConfig configSocialityBossHarmRankCell(PlayerHarm pPlayerH, int pRank, int pTotalHp) {
        return new SocialityBossHarmRankCellConfig {
            isSelf = PlayerDetailData.getCurrent().playerID == pPlayerH.playerID,
            rank = pRank,
            playerName = pPlayerH.playerName,
            playerIcon = pPlayerH.playerAvatar,
            playerLevel = pPlayerH.playerLevel,
            attackCount = pPlayerH.attackAccount,
            harm = pPlayerH.playerTotalHarm,
            totalHp = pTotalHp
        };
    }
}

public class SocialityBossHarmRankCell : ListCell {
    private SocialityBossHarmRankCellConfig     config;

    public GameObject                           otherBK;
    public GameObject                           selfBK;
    public UILabel                              labelRank;
    public UISprite                             spriteRank;
    public UITexture                            textureIcon;
    public UILabel                              labelName;
    public UILabel                              labelLevel;
    public UILabel                              labelAttackCount;
    public UILabel                              labelHarm;
    public UIProgressBar                        harmBar;

    public void initSocialityBossHarmRankCell(SocialityBossHarmRankCellConfig pConfig) {
        config = pConfig;

        otherBK.SetActive(config.isSelf == false);
        selfBK.SetActive(config.isSelf);

        labelRank.text = pConfig.rank.ToString();

        spriteRank.spriteName = RankItemBase.GetRankIcon(config.rank);
        // The rank icon is set for every cell but shown only for ranks 1 to 3. Lower ranks rely on
        // the number label.
        spriteRank.gameObject.SetActive(config.rank <= 3);
        spriteRank.MakePixelPerfect();

        textureIcon.mainTexture = ResourceLoader.loadHeroIcon(config.playerIcon);
        labelName.text = config.playerName;

        labelLevel.text = "Lv." + config.playerLevel;
        labelAttackCount.text = string.Format(Localization.Get("BossBattle_ChallengeCount"), config.attackCount);
        // Shows the raw damage followed by its share of total HP to two decimals, for example 2500
        // of 10000 as 2500(25.00%).
        labelHarm.text = string.Format("{0}({1:f2}%)", config.harm, UsefulMath.countPercentFloat(config.harm, config.totalHp));
        // The cast to float avoids integer division: 2500 / 10000 gives a bar value of 0.25.
        harmBar.value = (float)config.harm / config.totalHp;
    }
}

public class SocialityBossHarmRankConfig {
    public List<PlayerHarm> harmList;
    public int              totalHp;
    
    /// <summary>
    /// Builds the live ranking for the boss currently being fought. totalHp comes from that boss's
    /// metadata.
    /// </summary>
    public static SocialityBossHarmRankConfig configSocialityBossHarmRank(BossBattleCheckData pData)
    {
        SocialityBossHarmRankConfig re = new SocialityBossHarmRankConfig();
        GuildBossDetailMetadata detailData = GuildBossDetailDataStore.getDataByBossID(pData.currentBossID);
        re.harmList = new List<PlayerHarm>(pData.harmList);
        re.totalHp = detailData.bossHP;
        return re;
    }

    /// <summary>
    /// Builds the ranking from a finished fight's result data, looked up by the result's boss ID.
    /// </summary>
    public static SocialityBossHarmRankConfig configSocialityBossHarmRank(BossBattleResultData pData)
    {
        SocialityBossHarmRankConfig re = new SocialityBossHarmRankConfig();
        GuildBossDetailMetadata detailData = GuildBossDetailDataStore.getDataByBossID(pData.bossID);
        re.harmList = new List<PlayerHarm>(pData.harmList);
        re.totalHp = detailData.bossHP;
        return re;
    }
}

public class SocialityBossHarmRankPanel : UIWindow, ListViewDelegate {
    private SocialityBossHarmRankConfig     config;

    public ListView                         rankView;

    [SerializeField]
    private GameObject                      rankCellPrefab;

    //协议接口
    protected override void OnOpen(params object[] args) {
        Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(ResourceType.None);
        // The opener must pass a SocialityBossHarmRankConfig as the first argument, as
        // BossBattleFightPart.openHarmRank does.
        config = (SocialityBossHarmRankConfig)args[0];
        rankView.setDelegate(this);
        rankView.reloadData();
    }

    protected override void OnClose() {
        Singleton<UIWindowManager>.Instance.worldUIInstance.RecoveryResourceBar();
    }

    protected override void OnFocusIn() {
        Singleton<UIWindowManager>.Instance.worldUIInstance.RecoveryResourceBar();
    }

    public int numberOfCells(UIGrid pContainer) {
        return config.harmList.Count;
    }

    public ListCell configCellWithIndex(UIGrid pContainer, int pIndex) {
        SocialityBossHarmRankCell cell = 
            NGUITools.AddChild(pContainer.gameObject, rankCellPrefab).GetComponent<SocialityBossHarmRankCell>();
        // The rank is the list position plus one, so the displayed order is exactly the order of
        // harmList. No sorting happens here.
        cell.initSocialityBossHarmRankCell(SocialityBossHarmRankCellConfig.
            configSocialityBossHarmRankCell(config.harmList[pIndex], pIndex + 1, config.totalHp));
        return cell;
    }

    public void finishLoading(UIGrid pContainer) { }
}
