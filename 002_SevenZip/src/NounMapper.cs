/*
 * Translates protocol command codes, window ids, hero, item, rune and server enums, and small
 * integer tiers into the strings and colors the client displays or resolves: handler class names,
 * prefab paths, sprite names, localized labels and UnityEngine Colors. Every lookup is an
 * independent static switch, and the class keeps no state of its own, so the methods can be called
 * in any order. Most string lookups return an empty string when no case matches, and most color
 * lookups return Color.white; several int-based lookups also log a warning. GetItemBasicAttribute
 * reuses GetAttributeName to label each attribute line. Only GetItemBasicAttribute and
 * GetRelicTeamPrefix read other game data, through ItemDataStore, DataManager and
 * PlayerDetailData.
 */
using System;
using UnityEngine;

/// <summary>
/// The class has no fields and every member is static, so it is used without an instance and
/// nothing is cached between calls.
/// </summary>
public class NounMapper
{
    /// <summary>
    /// Returns the handler name as a plain string literal, so the compiler cannot check it against
    /// any class. A renamed handler, or a typo in one of these literals, only changes the value
    /// callers receive at run time. Codes mostly cluster by feature in ranges of a thousand, but
    /// there are exceptions, for example 2009 in the arena block, 3012 with chat, and 6005/6006
    /// with challenge buying.
    /// </summary>
    public static string getDataHandlerNameByCMD(int pCMD)
    {
        // Starts empty, so a code with no case passes through the switch untouched and the method
        // returns string.Empty. For example, 9999 returns "". Anything that resolves the name has
        // to handle that empty result.
        string tHandlerName = string.Empty;

        // Labels are matched by value, so their order in the source has no effect on lookup. C#
        // rejects a duplicate label at compile time, which means each code can appear only once,
        // although several codes may share one handler name.
        switch (pCMD)
        {
            // The session-level codes 100, 101 and 201 sit below the 1000 player range. 201 is not
            // adjacent to 100 and 101 numerically, but it is grouped with them here.
            case 100: tHandlerName = "LoginDataHandler"; break;//登陆
            case 101: tHandlerName = "HeartBeatDataHandler"; break;//心跳包
            case 201: tHandlerName = "ReloginDataHandler"; break;//重连登录
            case 1000: tHandlerName = "PlayerCreationDataHandler"; break;//创建玩家
            case 1001: tHandlerName = "PlayerDetailDataHandler"; break;//征召玩家详细信息
            // 1003 is listed before 1002; as with every block here, the listing order has no
            // effect on the result.
            case 1003: tHandlerName = "PlayerChangeIconDataHandle"; break;//改变玩家图标
            case 1002: tHandlerName = "PlayerChangeNameDataHandle"; break;//修改角色名
            case 1005: tHandlerName = "PlayerAttributeDataHandle"; break;//修改角色属性
            case 1006: tHandlerName = "PlayerTokenDataHandler"; break;//二次登陆
            case 1007: tHandlerName = "GuideFinishListDataHandler"; break;//获取完成新手引导列表
            case 1008: tHandlerName = "GuideFinishSubmitDataHandler"; break;//提交新手引导已完成步骤

            // Sign-in (9000s), mail (8000s) and resource-purchase (6000s) codes are interleaved
            // out of numeric order; only the values matter.
            case 9001: tHandlerName = "OpenSignDataHandle"; break;//打开签到界面
            case 9002: tHandlerName = "SignDataHandle"; break;//签到
            case 9003: tHandlerName = "RetroactiveDataHandle"; break;//补签
            case 8000: tHandlerName = "OpenMailDataHandle"; break;//打开邮件界面
            case 8001: tHandlerName = "ReadMailDataHandle"; break;//阅读邮件
            case 8002: tHandlerName = "GetMailRewardDataHandle"; break;//获取附件
            case 6001: tHandlerName = "OpenBuyCoinDataHandle"; break;//打开购买金币界面
            case 6002: tHandlerName = "BuyCoinDataHandle"; break;
            case 6003: tHandlerName = "OpenBuyEnergyDataHandle"; break;//打开购买体力界面
            case 6004: tHandlerName = "BuyEnergyDataHandle"; break;
            // 9000 shares the 9000 range with the sign-in codes above but maps to a separate
            // feature's handler.
            case 9000: tHandlerName = "CDKeyDataHandle"; break;
            // 17003 is mapped here, apart from 17000–17002 further down. Moving this line into
            // that block would not change any result.
            case 17003: tHandlerName = "WeekGoodsDataHandle"; break;

            //Hero
            case 2000: tHandlerName = "HeroCardDataHandle"; break;//英雄卡牌详细
            // Within the 2000 hero range, 2009 is mapped further down in the arena block. 2008 and
            // 2010 have no case and return an empty name.
            case 2001: tHandlerName = "HeroUpdateSkillDataHandle"; break;//英雄升级詠唱
            case 2002: tHandlerName = "UpdateHeroQualityDataHandle"; break;//英雄进阶
            case 2003: tHandlerName = "UpdateHeroStarDataHandle"; break;//英雄升星
            case 2004: tHandlerName = "CallHeroDataHandle"; break;//征召英雄
            case 2005: tHandlerName = "ResolveHeroDataHandle"; break;//分解英雄
            case 2006: tHandlerName = "HeroWearEquipmentDataHandle"; break;//穿装备
            // Unlike the neighbouring hero cases, 2007 through 2013 carry no trailing note; their
            // meaning is only what the handler names say.
            case 2007: tHandlerName = "EquipmentSagecraftDataHandle"; break;
            case 2013: tHandlerName = "ViewHandBookDataHandle"; break;
            case 2012: tHandlerName = "HeroBuyAvatarDataHandler"; break;
            case 2011: tHandlerName = "HeroChangeAvatarDataHandler"; break;

            //Item
            case 3000: tHandlerName = "BagDataHandle"; break;//打开背包
            case 3001: tHandlerName = "UseBagItemDataHandle"; break; //使用道具
            // 3004 has no statement of its own and falls through to the 3013 label, so both codes
            // yield SellBagItemDataHandle. C# permits this fall-through only because the 3004
            // section is empty; adding a statement there would require its own break.
            case 3004:
            case 3013: tHandlerName = "SellBagItemDataHandle"; break;//出售道具
            case 3005: tHandlerName = "UpdateBagItemDataHandle"; break;
            case 3002: tHandlerName = "ComposeEquipDataHandle"; break;//合成装备
            case 3006: tHandlerName = "UseHeroItemDataHandle"; break;//使用英雄道具（升级天赋）

            // Together with 3012 in the chat block, every code from 3000 to 3015 has a case.
            case 3009: tHandlerName = "OpenShopDataHandle"; break;//打开商店
            case 3003: tHandlerName = "BuyItemDataHandle"; break;//购买物品
            case 3010: tHandlerName = "ResetShopDataHandle"; break;//重置商店

            case 3007: tHandlerName = "OpenAltarDataHandle"; break;//打开祭坛
            case 3008: tHandlerName = "UseAltarDataHandle"; break;//投放祭品
            case 3011: tHandlerName = "ComposeItemDataHandle"; break;
            case 3014: tHandlerName = "BuyMultiItemsDataHandle"; break;
            case 3015: tHandlerName = "HiddenRewardDataHandle"; break;

            //Stage
            case 4000: tHandlerName = "StageDataHandle"; break;//查看关卡信息
            case 4001: tHandlerName = "UpdateStageChapterDataHandle"; break; //点击章节
            case 4006: tHandlerName = "UpdateStageLevelDataHandle"; break;//点击关卡
            case 4004: tHandlerName = "GetStageRewardsDataHandele"; break;//领取关卡宝箱
            case 4007: tHandlerName = "ResetStageDataHandle"; break;//重置关卡
            case 4005: tHandlerName = "SweptStageDataHandle"; break;//扫荡关卡
            // 4009 repeats 4005's handler name through a separate label rather than through
            // fall-through, so both codes return SweptStageDataHandle.
            case 4009: tHandlerName = "SweptStageDataHandle"; break;
            case 4002: tHandlerName = "BattleStartDataHandler"; break;//战斗开始
            case 4003: tHandlerName = "BattleEndDataHandler"; break;//战斗结束
            case 4008: tHandlerName = "BattleValidateDataHandler"; break;

            // Crusade codes 11000–11007 form one contiguous block with no gaps.
            case 11000: tHandlerName = "CrusadeCheckDataHandler"; break;//查看是否能开启转盘
            case 11001: tHandlerName = "CrusadeResetDataHandler"; break;//重置
            case 11002: tHandlerName = "CrusadeEnemyDataHandler"; break;//检查20场战役
            case 11003: tHandlerName = "CrusadeStartDataHandler"; break;//转动转盘
            case 11004: tHandlerName = "CrusadeEndDataHandler"; break;//转盘战役结束
            case 11005: tHandlerName = "CrusadeChestDataHandler"; break;//领取转盘宝箱
            case 11006: tHandlerName = "CrusadeResurgeDataHandler"; break;//复活
            case 11007: tHandlerName = "CrusadeSweptDataHandler"; break;//转盘扫荡战斗

            //Road
            case 13000: tHandlerName = "InfiniteRoadCheckDataHandler"; break;//查看过去
            case 13001: tHandlerName = "InfiniteRoadChooseDataHandler"; break;//选择难度
            case 13002: tHandlerName = "InfiniteRoadStartDataHandler"; break;//战斗开始
            case 13003: tHandlerName = "InfiniteRoadEndDataHandler"; break;//战斗结束
            case 13004: tHandlerName = "InfiniteRoadFinalRewardDataHandler"; break;//战斗通关
            case 13007: tHandlerName = "InfiniteRoadResetDataHandler"; break;//战斗重置
            case 13005: tHandlerName = "InfiniteRoadSweptOnceDataHandler"; break;//战斗扫荡
            case 13006: tHandlerName = "InfiniteRoadSweptAllDataHandler"; break;//战斗一键扫荡

            //Task
            case 5000: tHandlerName = "MainTaskDataHandle"; break;//显示主线任务
            case 5001: tHandlerName = "DailyTaskDataHandle"; break;//显示每日任务
            case 5002: tHandlerName = "MainTaskRewardDataHandle"; break;//完成主线任务
            case 5003: tHandlerName = "DailyTaskRewardDataHandle"; break;//完成每日任务

            //Rank
            case 12001: tHandlerName = "RankCompeteDataHandle"; break;//竞技场排行榜
            case 12000: tHandlerName = "RankCombatDataHandle"; break;//战力排行
            case 12004: tHandlerName = "RankEndlessDataHandle"; break;
            case 12002: tHandlerName = "RankPlayerLevelDataHandle"; break;
            case 12005: tHandlerName = "RankRelicDataHandle"; break;
            case 12003: tHandlerName = "RankSocialityDataHandle"; break;

            // 7100 stands apart from the 7000–7004 order codes. 7005 through 7099 return an empty
            // name.
            case 7000: tHandlerName = "VIPDataHandle"; break;
            case 7001: tHandlerName = "RechargeOrderCreatedDataHandle"; break;
            case 7003: tHandlerName = "CheckOrderDataHandle"; break;
            case 7002: tHandlerName = "CommitOrderDataHandle"; break;
            case 7004: tHandlerName = "DirectlyCommitDataHandler"; break;
            case 7100: tHandlerName = "AppStoreCommitDataHandler"; break;


            // 1004 belongs to the 1000 player range numerically but is placed here, next to the
            // arena codes.
            case 1004: tHandlerName = "QueryCompetitorDataHandle"; break;

            //新竞技场
            case 2009: tHandlerName = "SaveDefendTeamDataHandle"; break;
            case 10000: tHandlerName = "PlayerCompeteDataHandle"; break;
            case 10001: tHandlerName = "CreateDefendTeamDataHandle"; break;
            case 10002: tHandlerName = "CompeteRankDataHandle"; break;
            case 10003: tHandlerName = "ChallengerListDataHandle"; break;
            case 10004: tHandlerName = "DefendLogDataHandle"; break;
            case 10005: tHandlerName = "RequestChallengeDataHandle"; break;
            case 10006: tHandlerName = "ChallengeResultDataHandle"; break;
            case 10007: tHandlerName = "RequestRevengeDataHandle"; break;
            case 10008: tHandlerName = "RevengeResultDataHandle"; break;

            // 6005 and 6006 extend the 6001–6004 purchase codes above and map to challenge-buying
            // handlers.
            case 6005: tHandlerName = "ViewBuyChallengeDataHandle"; break;
            case 6006: tHandlerName = "BuyChallengeDataHandle"; break;

            // 14000 falls through to 14001, so both codes yield ChatDataHandle.
            case 14000:
            case 14001: tHandlerName = "ChatDataHandle"; break;
            // 3012 is an item-range code grouped with chat; its absence from the item block above
            // is what leaves 3012 out there.
            case 3012: tHandlerName = "ChatBuyHornHandle"; break;
            case 14002: tHandlerName = "MarqueeDataHandler"; break;

            //工会
            case 15000: tHandlerName = "SocialityInfoHandler"; break;
            case 15001: tHandlerName = "SocialityListHandler"; break;
            case 15002: tHandlerName = "SocialityCreateHandler"; break;
            case 15003: tHandlerName = "SocialityApplyListHandler"; break;
            case 15004: tHandlerName = "SocialityApplyHandler"; break;
            case 15005: tHandlerName = "SocialityApplyCancelHandler"; break;
            case 15006: tHandlerName = "SocialityApplyAgreeHandler"; break;
            case 15007: tHandlerName = "SocialityApplyRejectHandler"; break;
            case 15008: tHandlerName = "SocialityQuitHandler"; break;
            case 15009: tHandlerName = "SocialityDonateHandler"; break;
            case 15010: tHandlerName = "SocialityMemberListHandler"; break;
            case 15011: tHandlerName = "SocialityMemberAppointHandler"; break;
            case 15012: tHandlerName = "SocialityMemberDismissHandler"; break;
            case 15013: tHandlerName = "SocialityModifyConditionHandler"; break;
            case 15014: tHandlerName = "SocialityModifyNoticeHandler"; break;
            case 15015: tHandlerName = "SocialityDailyLogHandler"; break;
            case 15016: tHandlerName = "SocialityShopHandler"; break;
            case 15017: tHandlerName = "SocialityShopBuyHandler"; break;
            case 15018: tHandlerName = "SocialityShopResetHandler"; break;
            case 15019: tHandlerName = "SocialityUpLevelHandler"; break;
            case 15020: tHandlerName = "SocialityTechnologyHandler"; break;
            case 15021: tHandlerName = "SocialityTechnologyResearchHandler"; break;
            case 15022: tHandlerName = "SocialityTechnologyLearnHandler"; break;
            case 15023: tHandlerName = "SocialityFindHandler"; break;
            case 15026: tHandlerName = "SocialityLotteryDataHandler"; break;
            case 15027: tHandlerName = "SocialityAssetsDataHandler"; break;
            case 15030: tHandlerName = "SocialityViewInfoDataHandler"; break;
            case 15029: tHandlerName = "SocialityRenameHandler"; break;

            //遗迹
            case 16000: tHandlerName = "ViewRelicDefendDataHandle"; break;
            case 16001: tHandlerName = "JoinRelicDefendDataHandle"; break;
            case 16002: tHandlerName = "ViewRelicTeamDataHandle"; break;
            case 16003: tHandlerName = "ViewRelicBattleInfoDataHandle"; break;
            case 16004: tHandlerName = "RelicBackToCastleDataHandle"; break;
            case 16008: tHandlerName = "RelicRebirthTeamDataHandle"; break;
            case 16005: tHandlerName = "RelicRecoveryHeroDataHandle"; break;
            case 16006: tHandlerName = "RelicBattleEndDataHandle"; break;
            case 16007: tHandlerName = "RelicGetImmortalShieldDataHandle"; break;
            case 16010: tHandlerName = "RelicAttackTowerDataHandle"; break;
            case 16011: tHandlerName = "RelicAttackTowerResultDataHandle"; break;
            case 16012: tHandlerName = "RelicAttackMonsterDataHandle"; break;
            case 16013: tHandlerName = "RelicAttackMonsterResultDataHandle"; break;
            case 16014: tHandlerName = "RelicAttackRoushanDataHandle"; break;
            case 16015: tHandlerName = "RelicAttackRoushanResultDataHandle"; break;
            case 16009: tHandlerName = "RelicBattleLogDataHandle"; break;
            case 16016: tHandlerName = "ViewKillRankDataHandle"; break;
            case 16017: tHandlerName = "RelicRuneLockDataHandle"; break;

            // Activities use 17000–17002. 17003 is mapped near the top of the switch.
            case 17000: tHandlerName = "ActivitiesInfoDataHandle"; break;
            case 17001: tHandlerName = "ActivitiesGetGiftHandle"; break;
            case 17002: tHandlerName = "ActivitiesUseLottreyHandle"; break;

            // 19002 is mapped here, apart from 19000 and 19001 further down.
            case 19002: tHandlerName = "InviteCodeRewardHandle"; break;

            //好友
            case 18000: tHandlerName = "FriendListInfoDataHandle"; break;
            case 18001: tHandlerName = "FriendRecommendListDataHandle"; break;
            case 18002: tHandlerName = "FriendSearchDataHandle"; break;
            case 18003: tHandlerName = "FriendApplyDataHandle"; break;
            case 18004: tHandlerName = "FriendApplyListDataHandle"; break;
            case 18005: tHandlerName = "FriendAgreeDataHandle"; break;
            case 18006: tHandlerName = "FriendRefuseDataHandle"; break;
            case 18007: tHandlerName = "FriendDeleteDataHandle"; break;
            case 18008: tHandlerName = "FriendViewDataHandle"; break;
            case 18100: tHandlerName = "FriendViewChatDataHandle"; break;
            case 18101: tHandlerName = "FriendSendChatDataHandle"; break;
            case 18102: tHandlerName = "FriendSendMsgDataHandle"; break;
            case 18200: tHandlerName = "FriendGiveEnergyDataHandle"; break;
            case 18201: tHandlerName = "FriendGetEnergyDataHandle"; break;
            case 18202: tHandlerName = "FriendAllGiveGetEnergyDataHandle"; break;
            case 18203: tHandlerName = "FriendViewClaimDataHandle"; break;
            case 18204: tHandlerName = "FriendSetClaimDataHandle"; break;
            case 18205: tHandlerName = "FriendViewFriendClaimDataHandle"; break;
            case 18206: tHandlerName = "FriendSendItemDataHandle"; break;
            case 18300: tHandlerName = "FriendFightDataHandle"; break;
            case 18301: tHandlerName = "FriendFightResultDataHandle"; break;

            //积分赛
            case 20000: tHandlerName = "ScoreBattleCheckDataHandler"; break;
            case 20001: tHandlerName = "ScoreBattleDefenceDataHandler"; break;
            case 20002: tHandlerName = "ScoreBattleSignUpDataHandler"; break;
            case 20003: tHandlerName = "ScoreBattleGarrisonDataHandler"; break;
            case 20006: tHandlerName = "ScoreBattleAlliedDataHandler"; break;
            case 20004: tHandlerName = "ScoreBattleStartDataHandler"; break;
            case 20005: tHandlerName = "ScoreBattleEndDataHandler"; break;
            case 20007: tHandlerName = "ScoreBattleRankListDataHandler"; break;

            //公会：魔王城
            case 21000: tHandlerName = "BossBattleCheckDataHandler"; break;
            case 21001: tHandlerName = "BossBattleRefreshDataHandler"; break;
            case 21002: tHandlerName = "BossBattleOpenDataHandler"; break;
            case 21005: tHandlerName = "BossBattleClearCDDataHandler"; break;
            case 21003: tHandlerName = "BossBattleStartDataHandler"; break;
            case 21004: tHandlerName = "BossBattleEndDataHandler"; break;
            case 21006: tHandlerName = "BossBattleResultDataHandler"; break;

            case 19000: tHandlerName = "CommentDataHandler"; break;
            case 19001: tHandlerName = "ShareDataHandler"; break;

            //幸运酒馆
            case 4100: tHandlerName = "EnterLuckTavernDataHandler"; break;
            case 4101: tHandlerName = "LuckTavernBuyTimeDataHandler"; break;
            case 4102: tHandlerName = "LuckTavernRewardDataHandler"; break;
            //圣物寻宝
            case 4103: tHandlerName = "EnterTreasuresDataHandler"; break;
            case 4104: tHandlerName = "TreasuresBuyTimeDataHandler"; break;
            case 4105: tHandlerName = "TreasuresRewardDataHandler"; break;
            //精灵寻宝 
            case 4200: tHandlerName = "EnterElfTreasuresDataHandle"; break;
            case 4201: tHandlerName = "ResetElfTreasuresDataHandle"; break;
            case 4202: tHandlerName = "BuyElfTreasuresDataHandle"; break;
            case 4203: tHandlerName = "ElfTreasuresMayDorpDataHandle"; break;
        }

        // Returns either the literal chosen by a case or the empty string from the initializer.
        return tHandlerName;
    }

    /// <summary>
    /// Maps a window id to a slash-separated asset path with no file extension, rooted at "UIs/".
    /// The folder layout groups windows by feature. The last path segment is often, but not always,
    /// the same as the enum member's name.
    /// </summary>
    public static string GetUIPrefabPath(WindowID winId)
    {
        // Any WindowID without a case returns an empty path.
        string path = string.Empty;
        switch (winId)
        {
            // Hero windows nest under UIs/Heroes/HeroPanel, and some go one or two folders deeper,
            // so the depth of a path is not uniform across windows.
            case WindowID.HeroInfoPanel:
                path = "UIs/Heroes/HeroPanel/HeroInfoPanel/HeroInfoPanel";
                break;
            case WindowID.HeroListPanel:
                path = "UIs/Heroes/HeroPanel/HeroListPanel";
                break;
            case WindowID.HandBookListPanel:
                path = "UIs/Heroes/HeroPanel/HandBook/HandBookListPanel";
                break;
            case WindowID.HandBookInfoPanel:
                path = "UIs/Heroes/HeroPanel/HandBook/HandBookInfoPanel";
                break;
            case WindowID.EnchantPanel:
                path = "UIs/Heroes/HeroPanel/EnchantPanel/EnchantPanel";
                break;
            case WindowID.ItemComposePanel:
                path = "UIs/ItemCompose/ItemComposePanel";
                break;
            case WindowID.FriendPanel:
                path = "UIs/Friend/FriendPanel";
                break;
            case WindowID.UpdateAttributeResultPanel:
                path = "UIs/Heroes/HeroPanel/HeroInfoPanel/UpdateAttribute/UpdateAttributeResultPanel";
                break;
            // The prefab for HeroAttributePanel is named AttributePanel, not after the enum
            // member.
            case WindowID.HeroAttributePanel:
                path = "UIs/Heroes/HeroPanel/HeroInfoPanel/AttributePanel";
                break;
            case WindowID.ResolveHeroPanel:
                path = "UIs/Heroes/HeroPanel/HeroInfoPanel/ResolveHeroPanel";
                break;
            case WindowID.DailyTaskPanel:
                path = "UIs/Task/DailyTaskPanel";
                break;
            case WindowID.MainTaskPanel:
                path = "UIs/Task/MainTaskPanel";
                break;
            case WindowID.NormalShopPanel:
                path = "UIs/Shop/NormalShopPanel";
                break;
            case WindowID.TreasuryShopPanel:
                path = "UIs/Shop/TreasuryShopPanel";
                break;
            case WindowID.WharfageShopPanel:
                path = "UIs/Shop/WharfageShopPanel";
                break;
            case WindowID.BuyItemPanel:
                path = "UIs/Shop/BuyItemPanle";
                break;
            case WindowID.AltarPanel:
                path = "UIs/Altar/AltarPanel";
                break;
            case WindowID.AnnouncePanel:
                path = "UIs/Announce/AnnouncePanel";
                break;
            case WindowID.ActivitiesTipPanel:
                path = "UIs/Announce/ActivitiesTipPanel";
                break;
            case WindowID.MailPanel:
                path = "UIs/Mail/MailPanel";
                break;
            case WindowID.SignPanel:
                path = "UIs/Sign/SignPanel";
                break;
            case WindowID.CompetePanel:
                path = "UIs/Compete/CompetePanel";
                break;
            case WindowID.CompeteRankPanel:
                path = "UIs/Compete/CompeteRankPanel";
                break;
            // The window id and the prefab file name differ here: ViewCompeteRewardPanel loads
            // ViewRewardPanel from the Compete folder.
            case WindowID.ViewCompeteRewardPanel:
                path = "UIs/Compete/ViewRewardPanel";
                break;
            case WindowID.CompetitorInfoPanel:
                path = "UIs/Compete/CompetitorInfoPanel";
                break;
            // QueryPlayerInfoPanel loads PlayerFormationPanel under Formations/Others, so a search
            // of the Compete or PlayerInfo folders will not find the prefab for this id.
            case WindowID.QueryPlayerInfoPanel:
                path = "UIs/Formations/Others/PlayerFormationPanel";
                break;
            case WindowID.FightLogPanel:
                path = "UIs/Compete/FightLogPanel";
                break;
            case WindowID.PlayerInfoPanel:
                path = "UIs/PlayerInfo/PlayerInfoPanel";
                break;
            // FormationPanel resolves to FormationPanelRoot under Formations/Base.
            case WindowID.FormationPanel:
                path = "UIs/Formations/Base/FormationPanelRoot";
                break;
            case WindowID.BagPanel:
                path = "UIs/Bag/BagPanel";
                break;
            case WindowID.RankPanel:
                path = "UIs/Rank/RankPanel";
                break;
            // RelicRankPanel lives in the Rank folder as RankRelicPanel, not in RelicDefend with
            // the other relic windows.
            case WindowID.RelicRankPanel:
                path = "UIs/Rank/RankRelicPanel";
                break;
            case WindowID.RelicDefendEntrancePanel:
                path = "UIs/RelicDefend/RelicDefendEntrancePanel";
                break;
            // The enum member is ReliceDefendMainPanle, while the prefab it loads is
            // RelicDefendMainPanel.
            case WindowID.ReliceDefendMainPanle:
                path = "UIs/RelicDefend/RelicDefendMainPanel";
                break;
            case WindowID.RelicSelectTeamPanel:
                path = "UIs/RelicDefend/RelicSelectTeamPanel";
                break;
            case WindowID.RelicViewTeamPanel:
                path = "UIs/RelicDefend/RelicViewTeamPanel";
                break;
            case WindowID.RelicBackCastlePanel:
                path = "UIs/RelicDefend/RelicBackCastlePanel";
                break;
            case WindowID.RelicShopPanel:
                path = "UIs/RelicDefend/RelicShopPanel";
                break;
            case WindowID.RulePanel:
                path = "UIs/RelicDefend/RulePanel";
                break;
            case WindowID.RelicAttackTowerAccountPanel:
                path = "UIs/RelicDefend/RelicAttackTowerAccountPanel";
                break;
            case WindowID.RelicBattleEndPanel:
                path = "UIs/RelicDefend/RelicBattleEndPanel";
                break;
            case WindowID.RelicReadyFightPanel:
                path = "UIs/RelicDefend/RelicReadyFightPanel";
                break;
            case WindowID.RelicFightLogPanel:
                path = "UIs/RelicDefend/RelicFightLogPanel";
                break;
            case WindowID.RelicKillRankPanel:
                path = "UIs/RelicDefend/RelicKillRankPanel";
                break;
            // The stage and instance windows drop the Panel suffix in their prefab names, for
            // example StageMapPanel loads StageMap.
            case WindowID.StageMapPanel:
                path = "UIs/Stage/StageMap";
                break;
            case WindowID.StageLevelPanel:
                path = "UIs/Stage/StageLevel";
                break;
            case WindowID.InstanceMapPanel:
                path = "UIs/Instance/InstanceMap";
                break;
            case WindowID.InstanceLevelPanel:
                path = "UIs/Instance/InstanceLevel";
                break;
            case WindowID.TimeCrackPanel:
                path = "UIs/TimeCrack/TimeCrackPanel";
                break;
            case WindowID.TimeCrackAccount:
                path = "UIs/TimeCrack/TimeCrackAccount";
                break;
            case WindowID.TimeCrackTurnAccount:
                path = "UIs/TimeCrack/TimeCrackTurnAccount";
                break;
            case WindowID.RankEndlessPanel:
                path = "UIs/Rank/RankEndlessPanel";
                break;
            // LevelSweptPanel loads SweptResultPanel from the Stage folder.
            case WindowID.LevelSweptPanel:
                path = "UIs/Stage/SweptResultPanel";
                break;
            case WindowID.BurningCrusadePanel:
                path = "UIs/BurningCrusade/BurningCrusadePanel";
                break;
            case WindowID.VipSystem:
                path = "UIs/VIP&Recharge/VIPSystem";
                break;
            case WindowID.BuyCoinPanel:
                path = "UIs/BuyResources/BuyCoinPanel";
                break;
            case WindowID.BuyEnergyPanel:
                path = "UIs/BuyResources/BuyEnergyPanel";
                break;
            // StatisticsPanel has the deepest path in this switch, under the battle map result
            // panels, and its prefab is named HurtStatisticsPanel.
            case WindowID.StatisticsPanel:
                path = "UIs/GameLogicUIs/BattleMap/ResultPanels/HurtStatisticsPanel";
                break;
            // Most Dlg windows share the UIs/Tips folder, but some of their file names differ from
            // the enum names (for example DlgTipTeamUpgrade loads DlgTipTeamUpdate).
            case WindowID.DlgTipShare:
                path = "UIs/Tips/DlgTipShare";
                break;
            case WindowID.DlgLoading:
                path = "UIs/Tips/DlgLoading";
                break;
            case WindowID.DlgTipNomal:
                path = "UIs/Tips/DlgTipNormal";
                break;
            case WindowID.DlgTipYesNo:
                path = "UIs/Tips/DlgTipYesNo";
                break;
            case WindowID.DlgTipWait:
                path = "UIs/Tips/DlgTipWait";
                break;
            case WindowID.DlgSkillOpen:
                path = "UIs/Tips/DlgSkillOpen";
                break;
            case WindowID.DlgGetReward:
                path = "UIs/Tips/DlgGetReward";
                break;
            case WindowID.DlgTipTeamUpgrade:
                path = "UIs/Tips/DlgTipTeamUpdate";
                break;
            case WindowID.DlgQuickSell:
                path = "UIs/Tips/DlgQuickSell";
                break;
			// DlgMapReward and DlgInviteRewardPanel both load files ending in RewardPanel, even
			// though only one of the two enum names carries that suffix.
			case WindowID.DlgMapReward:
                path = "UIs/Tips/DlgMapRewardPanel";
                break;
            case WindowID.DlgInviteRewardPanel:
                path = "UIs/Tips/DlgInviteRewardPanel";
                break;
            case WindowID.DlgItemInfo:
                path = "UIs/Tips/DlgItemInfo";
                break;
            case WindowID.DlgRuneInfo:
                path = "UIs/Tips/DlgRuneInfo";
                break;
            case WindowID.DlgPkgInfo:
                path = "UIs/Tips/DlgPkgInfo";
                break;
            case WindowID.DlgLanguageSelect:
                path = "UIs/Tips/DlgLanguageSelect";
                break;
            case WindowID.DlgMarqueePanel:
                path = "UIs/Tips/DlgMarqueePanel";
                break;
            // DlgChatPanel does not follow the Tips folder pattern of the other Dlg windows; it
            // loads UIs/Chat/ChatPanel.
            case WindowID.DlgChatPanel:
                path = "UIs/Chat/ChatPanel";
                break;
            // DlgWeekGoodsPanel loads DlgWeekyGoodsPanel.
            case WindowID.DlgWeekGoodsPanel:
                path = "UIs/Tips/DlgWeekyGoodsPanel";
                break;
            case WindowID.DlgHiddenReward:
                path = "UIs/Tips/DlgHiddenRewardPanel";
                break;
            case WindowID.SettingPanel:
                path = "UIs/Setting/SettingPanel";
                break;
            case WindowID.BuyChallengePanel:
                path = "UIs/Compete/BuyChallengePanel";
                break;
            case WindowID.Conversation:
                path = "UIs/Conversation/Conversation";
                break;
            // Guide loads GuideLayer rather than a file named after the enum member.
            case WindowID.Guide:
                path = "UIs/Guide/GuideLayer";
                break;
            case WindowID.SocialityPanel:
                path = "UIs/Sociality/SocialityPanel";
                break;
            case WindowID.SocialityListPanel:
                path = "UIs/Sociality/SocialityList";
                break;
            case WindowID.SocialityMember:
                path = "UIs/Sociality/SocialityMember";
                break;
            case WindowID.SocialityLog:
                path = "UIs/Sociality/SocialityLog";
                break;
            case WindowID.SocialityManage:
                path = "UIs/Sociality/SocialityManage";
                break;
            // SocialityFacility loads the plural SocialityFacilities, and SocialityMemberTipsWnd
            // further down loads SocialityMemberTips.
            case WindowID.SocialityFacility:
                path = "UIs/Sociality/SocialityFacilities";
                break;
            case WindowID.SocialityShop:
                path = "UIs/Sociality/SocialityShop";
                break;
            case WindowID.SocialityMemberTipsWnd:
                path = "UIs/Sociality/SocialityMemberTips";
                break;
            case WindowID.SocialityLottery:
                path = "UIs/Sociality/SocialityLottery";
                break;
            case WindowID.SocialityUpgradeResult:
                path = "UIs/Sociality/SocialityUpgradeResultPanel";
                break;
            case WindowID.SocialityTechnologySelect:
                path = "UIs/Sociality/SocialityTechnologySelect";
                break;
            case WindowID.SocialityTechnology:
                path = "UIs/Sociality/SocialityTechnology";
                break;
            case WindowID.SocialityCampaignSelect:
                path = "UIs/Sociality/SocialityCampaignSelect";
                break;
            // The score-battle and boss-battle windows sit in their own subfolders under
            // Sociality, and the harm-rank window goes one level deeper.
            case WindowID.SocialityScoreBattle:
                path = "UIs/Sociality/ScoreBattle/SocialityScoreBattlePanel";
                break;
            case WindowID.SocialityBossBattle:
                path = "UIs/Sociality/BossBattle/SocialityBossBattlePanel";
                break;
            case WindowID.SocialityBossHarmRank:
                path = "UIs/Sociality/BossBattle/HarmRank/SocialityBossHarmRankPanel";
                break;
            case WindowID.SocialityViewInfoPanel:
                path = "UIs/Sociality/SocialityViewInfoPanel";
                break;
            case WindowID.RechargeActivitiesPanel:
                path = "UIs/RechargeActivities/RechargeActivitiesPanel";
                break;
            // DownloadChapterPanel reverses its words in the folder name, ChapterDownload, and
            // drops the suffix in the file name, DownloadChapter.
            case WindowID.DownloadChapterPanel:
                path = "UIs/ChapterDownload/DownloadChapter";
                break;
            // ScoreBattleHelpPanel loads a tip from UIs/Tips, not from the Sociality/ScoreBattle
            // folder.
            case WindowID.ScoreBattleHelpPanel:
                path = "UIs/Tips/ScoreBattleHelpTip";
                break;
            // RoleInfoPanel is stored under the Friend folder.
            case WindowID.RoleInfoPanel:
                path = "UIs/Friend/RoleInfoPanel";
                break;
        }

        // Returns the chosen path or the empty string.
        return path;
    }

    /// <summary>
    /// 根据英雄类型取得相应英雄颜色的圆形图标
    /// </summary>
    public static string GetAttrIconSpriteName(HeroMainAttribute type)
    {
        // Only Agility, Intelligence and Power have sprites. Any other HeroMainAttribute value,
        // including one cast from an arbitrary int, returns an empty name without logging, unlike
        // GetBorderSpriteName and the other int-based lookups that warn.
        string spriteName = string.Empty;

        switch (type)
        {
            case HeroMainAttribute.Agility: //敏捷属性
                spriteName = "img_herotype_agi";
                break;
            case HeroMainAttribute.Intelligence://智力属性
                spriteName = "img_herotype_int";
                break;
            case HeroMainAttribute.Power: //力量属性
                spriteName = "img_herotype_str";
                break;
        }

        return spriteName;
    }

    /// <summary>
    /// 根据品质获得背景图
    /// </summary>
    public static string GetColorSpriteName(HeroColorType color)
    {
        // Four enum cases map to four sprite names. Any other HeroColorType value returns empty
        // silently, with no warning.
        string spName = string.Empty;
        switch (color)
        {
            case HeroColorType.White://SSR白色
                spName = "yingxiongkapai_card_name_hui";
                break;
            case HeroColorType.Green://SR绿色
                spName = "yingxiongkapai_card_name_lv";
                break;
            case HeroColorType.Blue://R蓝色
                spName = "yingxiongkapai_card_name_lan";
                break;
            case HeroColorType.Purple://紫色
                spName = "yingxiongkapai_card_name_zi";
                break;
        }
        return spName;
    }

    /// <summary>
    /// 根据品质获得边框
    /// </summary>
    public static string GetBorderSpriteName(int borer)
    {
        // Takes the tier as a plain int in the range 0–2. Anything else, for example 3 or -1, logs
        // "Border Error:3" or "Border Error:-1" through Debug.LogWarning and returns an empty name
        // instead of throwing.
        string spName = string.Empty;
        switch (borer)
        {
            case 0://铁
                spName = "yingxiongkapai_card_tiebian";
                break;
            case 1://银
                spName = "yingxiongkapai_card_yinbian";
                break;
            case 2://金
                spName = "yingxiongkapai_card_jinbian";
                break;
            default:
                UnityEngine.Debug.LogWarning("Border Error:" + borer);
                break;
        }
        return spName;
    }

    /// <summary>
    /// 根据品质获得背景图
    /// </summary>
    public static string GetHeroColorBG(int color)
    {
        // Accepts 0–3. 4 and above log "Color Error:4" and return empty. GetItemDebrisFrame and
        // GetIconFrameSpriteName accept 0–4, so the same color int can be valid there and rejected
        // here.
        string spName = string.Empty;
        switch (color)
        {
            case 0://SSR白色
                spName = "yingxiongziliao_ziliaokuang_ziliao_hui";
                break;
            case 1://SR绿色
                spName = "yingxiongziliao_ziliaokuang_ziliao_lv";
                break;
            case 2://R蓝色
                spName = "yingxiongziliao_ziliaokuang_ziliao_lan";
                break;
            case 3://紫色
                spName = "yingxiongziliao_ziliaokuang_ziliao_zi";
                break;
            default:
                UnityEngine.Debug.LogWarning("Color Error:" + color);
                break;
        }
        return spName;
    }

    /// <summary>
    /// head icon sprite
    /// </summary>
    public static string GetIconBorderSprite(int border)
    {
        // Uses the same 0–2 range and the same "Border Error:" warning text as
        // GetBorderSpriteName, so a logged warning does not show which of the two methods produced
        // it.
        string spName = string.Empty;
        switch (border)
        {
            case 0://铁
                spName = "icon_touxiang_tie";
                break;
            case 1://银
                spName = "icon_touxiang_yin";
                break;
            case 2://金
                spName = "icon_touxiang_jin";
                break;
            default:
                UnityEngine.Debug.LogWarning("Border Error:" + border);
                break;
        }
        return spName;
    }

    /// <summary>
    /// item debris  frame sprite
    /// </summary>
    public static string GetItemDebrisFrame(int color)
    {
        // Five tiers, 0–4. Anything else logs "Color Error:" followed by the value and returns
        // empty.
        string spName = string.Empty;
        switch (color)
        {
            case 0://白色
                spName = "pieces_zhuangbei_hui";
                break;
            case 1://绿色
                spName = "pieces_zhuangbei_lv";
                break;
            case 2://蓝色
                spName = "pieces_zhuangbei_lan";
                break;
            case 3://紫色
                spName = "pieces_zhuangbei_zi";
                break;
            case 4://橙色
                spName = "pieces_zhuangbei_cheng";
                break;
            default:
                UnityEngine.Debug.LogWarning("Color Error:" + color);
                break;
        }
        return spName;
    }

    /// <summary>
    /// Same 0–4 range and same "Color Error:" text as GetItemDebrisFrame and GetHeroColorBG; an
    /// out-of-range value returns an empty name.
    /// </summary>
    public static string GetIconFrameSpriteName(int pColor)
    {
        string spName = string.Empty;
        switch (pColor)
        {
            case 0://SSR白色
                spName = "icon_touxiang_bai";
                break;
            case 1://SR绿色
                spName = "icon_touxiang_lv";
                break;
            case 2://R蓝色
                spName = "icon_touxiang_lan";
                break;
            case 3://紫色
                spName = "icon_touxiang_zi";
                break;
            case 4://橙色
                spName = "icon_touxiang_cheng";
                break;
            default:
                UnityEngine.Debug.LogWarning("Color Error:" + pColor);
                break;
        }
        return spName;
    }

    /// <summary>
    /// 背景职业类型
    /// </summary>
    public static string GetRarity1SpriteName(int rarity)
    {
        // The same 0–3 rarity index also drives GetRarity3SpriteName, GetRaritySpriteName,
        // GetRarityTextColor, GetShortRarityText and GetAllRarityText. A new rarity needs a case
        // in each of them, or those methods return empty or white for it.
        string spName = string.Empty;
        switch (rarity)
        {
            case 0:
                spName = "img_herotrait1_super";
                break;
            case 1:
                spName = "img_herotrait1_rare";
                break;
            case 2:
                spName = "img_herotrait1_epic";
                break;
            case 3:
                spName = "img_herotrait1_saga";
                break;
            default:
                UnityEngine.Debug.LogWarning("Rarity Error:" + rarity);
                break;
        }
        return spName;
    }

    /// <summary>
    /// ssr...
    /// </summary>
    public static string GetRaritySpriteName(int rarity)
    {
        // Returns short rarity codes rather than names in the "img_" pattern of its siblings. An
        // index outside 0–3 returns empty with no warning, unlike GetRarity1SpriteName and
        // GetRarity3SpriteName.
        string spName = string.Empty;
        switch (rarity)
        {
            case 0:
                spName = "C";       // chuan qi    
                break;
            case 1:
                spName = "UC";// xi you
                break;
            case 2:
                spName = "R";// shi shi
                break;
            case 3:
                spName = "SR";// chao shi dai
                break;
            default:
                break;
        }
        return spName;
    }

    /// <summary>
    /// 同名职业
    /// </summary>
    public static string GetRarity3SpriteName(int rarity)
    {
        // Parallel to GetRarity1SpriteName: the same indices select names that differ only in the
        // herotrait1/herotrait3 part, and it uses the same "Rarity Error:" warning.
        string spName = string.Empty;
        switch (rarity)
        {
            case 0:
                spName = "img_herotrait3_super";
                break;
            case 1:
                spName = "img_herotrait3_rare";
                break;
            case 2:
                spName = "img_herotrait3_epic";
                break;
            case 3:
                spName = "img_herotrait3_saga";
                break;
            default:
                UnityEngine.Debug.LogWarning("Rarity Error:" + rarity);
                break;
        }
        return spName;
    }

    /// <summary>
    /// Returns display text, not a key. The localized string for the state is passed through
    /// Tools.ChangeColor with a TextColor. An unlisted state returns empty without calling
    /// Localization at all.
    /// </summary>
    public static string GetEquipStateStr(SeateState state)
    {
        string stateStr = string.Empty;
        switch (state)
        {
            case SeateState.CanNotEquip://占位
                stateStr = Tools.ChangeColor(Localization.Get("Equip_LvLimit"), TextColor.Yellow);
                break;
            case SeateState.EquipCraftable://可合成
                stateStr = Tools.ChangeColor(Localization.Get("Equip_Craft"), TextColor.Green);
                break;
            case SeateState.EquipNOwned://没装备
                stateStr = Tools.ChangeColor(Localization.Get("Equip_Empty"), TextColor.Gray);
                break;
            case SeateState.EquipOwned://可装备
                stateStr = Tools.ChangeColor(Localization.Get("Equip_Available"), TextColor.Green);
                break;
        }
        return stateStr;
    }

    /// <summary>
    /// Only CanEquip and NoEquip have icons; any other AddState returns an empty name.
    /// </summary>
    public static string GetAddStateStr(AddState state)
    {
        string iconName = string.Empty;
        switch (state)
        {
            case AddState.CanEquip://可装备
                iconName = "Plus_green";
                break;
            case AddState.NoEquip://不可装备
                iconName = "Plus_yellow";
                break;
        }
        return iconName;
    }

    /// <summary>
    /// Unlike most lookups here, an unknown count falls back to the case-1 sprite and logs with
    /// Debug.Log rather than LogWarning. For example, 0 returns "jiantou_111" and logs "Error:0".
    /// </summary>
    public static string GetComposeLineSprName(int count)
    {
        string lineName = string.Empty;
        switch (count)
        {
            case 1://所有道具是可以合成的
                lineName = "jiantou_111";
                break;
            case 2://有道具不可合成，需先合成子道具
                lineName = "jiantou_222";
                break;
            case 3://特殊类型的道具不可合成
                lineName = "jiantou_333";
                break;
            case 4://道具不可合成
                lineName = "jiantou_444";
                break;
            default:
                lineName = "jiantou_111";
                UnityEngine.Debug.Log("Error:" + count);
                break;
        }
        return lineName;
    }

    /// <summary>
    /// 货币种类
    /// </summary>
    public static string GetMoneyTypeName(ResourceType type)
    {
        // Only the five listed resource types have a sprite; any other ResourceType returns empty
        // through the explicit default.
        string spriteName = string.Empty;
        switch (type)
        {
            case ResourceType.Gold:
                spriteName = "gold";
                break;
            case ResourceType.Diamond:
                spriteName = "diamond";
                break;
            case ResourceType.Energy:
                spriteName = "stamina";
                break;
            case ResourceType.Honour:
                spriteName = "honour";  //荣誉币
                break;
            case ResourceType.Contribution:
                spriteName = "Sociality_contributionmini";  //公会币
                break;
            default:
                break;
        }
        return spriteName;
    }

    /// <summary>
    /// Ranks 1–3 each get their own background, and every other int, including 0 and negatives,
    /// gets the fourth. For example, rank 10 returns "tujian_background_kapai_tie".
    /// </summary>
    public static string GetRankBGSprite(int rank)
    {
        string spName = string.Empty;
        switch (rank)
        {
            case 1:
                spName = "tujian_background_kapai_jin";
                break;
            case 2:
                spName = "tujian_background_kapai_yin";
                break;
            case 3:
                spName = "tujian_background_kapai_tong";
                break;
            default:
                spName = "tujian_background_kapai_tie";
                break;
        }
        return spName;
    }


    /// <summary>
    /// Box icon switch
    /// </summary>
    public static string GetStateBoxName(int ID, bool bOpen, bool bGain)
    {
        // ID selects one of three chest families, and the flags select the state within the
        // family. For example, ID 1 open and gained gives "chest_yin_kai", open but not gained
        // gives "chest_yin_liang", and closed gives "chest_yin" whatever bGain is. An ID outside
        // 0–2 returns empty for any flags.
        string spName = string.Empty;
        switch (ID)
        {
            case 0:
                if (bOpen)
                {
                    spName = bGain ? "chest_tie_kai" : "chest_tie_liang";
                }
                else
                {
                    spName = "chest_tie";
                }
                break;
            case 1:
                if (bOpen)
                {
                    spName = bGain ? "chest_yin_kai" : "chest_yin_liang";
                }
                else
                {
                    spName = "chest_yin";
                }
                break;
            case 2:
                if (bOpen)
                {
                    spName = bGain ? "chest_jin_kai" : "chest_jin_liang";
                }
                else
                {
                    spName = "chest_jin";
                }
                break;
        }

        return spName;
    }

    /// <summary>
    /// Returns the same four names as GetRankBGSprite for every rank, with the same fallback for
    /// ranks other than 1–3.
    /// </summary>
    public static string GetCompeteRankItemBG(int tRank)
    {
        string spriteName = string.Empty;
        switch (tRank)
        {
            case 1:
                spriteName = "tujian_background_kapai_jin";
                break;
            case 2:
                spriteName = "tujian_background_kapai_yin";
                break;
            case 3:
                spriteName = "tujian_background_kapai_tong";
                break;
            default:
                spriteName = "tujian_background_kapai_tie";
                break;
        }
        return spriteName;
    }

    /// <summary>
    /// 取得属性名字
    /// </summary>
    public static string GetAttributeName(HeroAttributeType attrType)
    {
        // Uses the enum member's name as the localization key, so renaming a HeroAttributeType
        // member changes which entry is fetched. An int cast to the enum with no named member
        // produces its digits as the key.
        string resultStr = string.Empty;

        resultStr = Localization.Get(attrType.ToString());

        return resultStr;
    }

    /// <summary>
    /// Same scheme as GetAttributeName: the ResourceType member's name is the localization key.
    /// </summary>
    public static string GetRewardItemName(ResourceType rewardType)
    {
        string resultStr = string.Empty;

        resultStr = Localization.Get(rewardType.ToString());

        return resultStr;
    }

    /// <summary>
    /// Channels are written as 0–255 values and passed to UsefulMath.color256. Ranks 1–3 get
    /// distinct colors, and every other rank gets the default case, so the result always comes from
    /// the switch.
    /// </summary>
    public static Color GetRankWaterColor(int rank)
    {
        Color resultColor = Color.white;
        switch (rank)
        {
            case 1:
                resultColor = UsefulMath.color256(251f, 180f, 91f, 255f);
                break;
            case 2:
                resultColor = UsefulMath.color256(119f, 194f, 214f, 255f);
                break;
            case 3:
                resultColor = UsefulMath.color256(216f, 165f, 111f, 255f);
                break;
            default:
                resultColor = UsefulMath.color256(119f, 146f, 214f, 255f);
                break;
        }
        return resultColor;
    }

    /// <summary>
    /// 根据类型返回颜色
    /// </summary>

    public static Color getTopColorByType(ColorType pType)
    {
        // Paired with getBottomColorByType: the same ColorType selects different colors in the two
        // methods. For example, Red gives (255,127,0) here and (255,0,0) there. An unlisted type
        // returns white from both.
        Color resultColor = Color.white;
        switch (pType)
        {
            case ColorType.Red:
                resultColor = UsefulMath.color256(255f, 127f, 0f, 255f);
                break;
            case ColorType.Green:
                resultColor = UsefulMath.color256(0f, 255f, 127f, 255f);
                break;
            case ColorType.Blue:
                resultColor = UsefulMath.color256(0f, 127f, 255f, 255f);
                break;
            case ColorType.Yellow:
                resultColor = UsefulMath.color256(255f, 191f, 0f, 255f);
                break;
            default:
                break;
        }
        return resultColor;
    }

    /// <summary>
    /// For each listed type this returns the second color of the pair started in getTopColorByType,
    /// for example Blue gives (0,255,255) here against (0,127,255) there.
    /// </summary>
    public static Color getBottomColorByType(ColorType pType)
    {
        Color resultColor = Color.white;
        switch (pType)
        {
            case ColorType.Red:
                resultColor = UsefulMath.color256(255f, 0f, 0f, 255f);
                break;
            case ColorType.Green:
                resultColor = UsefulMath.color256(0f, 255f, 0f, 255f);
                break;
            case ColorType.Blue:
                resultColor = UsefulMath.color256(0f, 255f, 255f, 255f);
                break;
            case ColorType.Yellow:
                resultColor = UsefulMath.color256(255f, 255f, 0f, 255f);
                break;
            default:
                break;
        }
        return resultColor;
    }

    /// <summary>
    /// Ten rune types have explicit colors; any other RuneType returns Color.white through the
    /// empty default.
    /// </summary>
    public static Color GetRuneColor(RuneType pType)
    {
        Color resultColor = Color.white;
        switch (pType)
        {
            case RuneType.Purple:
                resultColor = UsefulMath.color256(127f, 0f, 127f, 255f);
                break;
            case RuneType.Blue:
                resultColor = UsefulMath.color256(16f, 66f, 149f, 255f);
                break;
            case RuneType.Gray:
                resultColor = UsefulMath.color256(128f, 128f, 128f, 255f);
                break;
            case RuneType.White:
                resultColor = UsefulMath.color256(234f, 246f, 248f, 255f);
                break;
            case RuneType.Red:
                resultColor = UsefulMath.color256(250f, 0f, 113f, 255f);
                break;
            case RuneType.Pink:
                resultColor = UsefulMath.color256(251f, 110f, 175f, 255f);
                break;
            case RuneType.Black:
                resultColor = UsefulMath.color256(32f, 35f, 51f, 255f);
                break;
            case RuneType.Green:
                resultColor = UsefulMath.color256(39f, 255f, 0f, 255f);
                break;
            case RuneType.Silver:
                resultColor = UsefulMath.color256(218f, 218f, 218f, 255f);
                break;
            case RuneType.Gold:
                resultColor = UsefulMath.color256(254f, 255f, 0f, 255f);
                break;
            default:
                break;
        }
        return resultColor;
    }

    /// <summary>
    /// Covers the same 0–4 range as GetItemDebrisFrame. An index outside it returns white with no
    /// warning, even though the frame lookup logs one for the same value.
    /// </summary>
    public static Color GetDebrisColor(int pColor)
    {
        Color resultColor = Color.white;
        switch (pColor)
        {
            case 0:
                resultColor = UsefulMath.color256(218f, 218f, 218f, 255f);
                break;
            case 1:
                resultColor = UsefulMath.color256(72f, 244f, 65f, 255f);
                break;
            case 2:
                resultColor = UsefulMath.color256(99f, 85f, 255f, 255f);
                break;
            case 3:
                resultColor = UsefulMath.color256(255f, 78f, 251f, 255f);
                break;
            case 4:
                resultColor = UsefulMath.color256(243f, 126f, 50f, 255f);
                break;
        }
        return resultColor;
    }

    /// <summary>
    /// GetServerStateColor, GetServerStateTextColor and GetServerStateSprite switch on the same
    /// four GameServerType values. A new server status needs a case in all three, or it gets white,
    /// Gray and an empty sprite respectively.
    /// </summary>
    public static Color GetServerStateColor(GameServerType pType)
    {
        Color resultColor = Color.white;
        switch (pType)
        {
            case GameServerType.ServerStatusRepait:
                resultColor = UsefulMath.color256(153f, 153f, 153f, 255f);
                break;
            case GameServerType.ServerStatusNormal:
                resultColor = UsefulMath.color256(255f, 255f, 0f, 255f);
                break;
            case GameServerType.ServerStatusFull:
                resultColor = UsefulMath.color256(255f, 0f, 0f, 255f);
                break;
            case GameServerType.ServerStatusRecommend:
                resultColor = UsefulMath.color256(0f, 255f, 0f, 255f);
                break;
        }
        return resultColor;
    }

    public static TextColor GetServerStateTextColor(GameServerType pType)
    {
        // Gray is both the initializer and the ServerStatusRepait result, so a status with no case
        // shows in the same text color as ServerStatusRepait.
        TextColor resultColor = TextColor.Gray;
        switch (pType)
        {
            case GameServerType.ServerStatusRepait:
                resultColor = TextColor.Gray;
                break;
            case GameServerType.ServerStatusNormal:
                resultColor = TextColor.Green;
                break;
            case GameServerType.ServerStatusFull:
                resultColor = TextColor.Red;
                break;
            case GameServerType.ServerStatusRecommend:
                resultColor = TextColor.Yellow;
                break;
        }
        return resultColor;
    }

    /// <summary>
    /// An unlisted status returns an empty sprite name.
    /// </summary>
    public static String GetServerStateSprite(GameServerType pType)
    {
        string stateSprite = string.Empty;
        switch (pType)
        {
            case GameServerType.ServerStatusRepait:
                stateSprite = "xuanqu_weihu";
                break;
            case GameServerType.ServerStatusNormal:
                stateSprite = "xuanqu_zhengchang";
                break;
            case GameServerType.ServerStatusFull:
                stateSprite = "xuanqu_baoman";
                break;
            case GameServerType.ServerStatusRecommend:
                stateSprite = "xuanqu_tuijian";
                break;
        }

        return stateSprite;
    }

    public static string getLanguage(LanguageType num)
    {
        // Starts as "Chinese", so any LanguageType without a case, including a cast out-of-range
        // value, resolves to "Chinese" rather than empty.
        string tLanguage = "Chinese";
        switch (num)
        {
            case LanguageType.Chinese:
                tLanguage = "Chinese";
                break;
            case LanguageType.English:
                tLanguage = "English";
                break;
            case LanguageType.Thai:
                tLanguage = "Thai";
                break;
            case LanguageType.Vietnamese:
                tLanguage = "Vietnamese";
                break;
            default:
                break;
        }
        return tLanguage;
    }

    /// <summary>
    /// Rarity 0–3 maps to four colors on the 0–255 scale; any other value keeps Color.white.
    /// </summary>
    public static Color GetRarityTextColor(int pRarity)
    {
        Color resultColor = Color.white;
        switch (pRarity)
        {
            case 0:
                resultColor = UsefulMath.color256(123f, 184f, 211f, 255f);
                break;
            case 1:
                resultColor = UsefulMath.color256(252f, 176f, 114f, 255f);
                break;
            case 2:
                resultColor = UsefulMath.color256(176f, 255f, 252f, 255f);
                break;
            case 3:
                resultColor = UsefulMath.color256(227f, 208f, 82f, 255f);
                break;

        }

        return resultColor;
    }

    /// <summary>
    /// Looks up the bare keys Super, Rare, Epic and Saga. GetAllRarityText below uses the same
    /// indices with a "Hero_" prefix, so the two methods read different localization entries.
    /// </summary>
    public static string GetShortRarityText(int pRarity)
    {
        string resultStr = string.Empty;

        switch (pRarity)
        {
            case 0:
                resultStr = Localization.Get("Super");
                break;
            case 1:
                resultStr = Localization.Get("Rare");
                break;
            case 2:
                resultStr = Localization.Get("Epic");
                break;
            case 3:
                resultStr = Localization.Get("Saga");
                break;
        }

        return resultStr;
    }

    /// <summary>
    /// An index outside 0–3 returns empty without touching Localization.
    /// </summary>
    public static string GetAllRarityText(int pRarity)
    {
        string resultStr = string.Empty;

        switch (pRarity)
        {
            case 0:
                resultStr = Localization.Get("Hero_Super");
                break;
            case 1:
                resultStr = Localization.Get("Hero_Rare");
                break;
            case 2:
                resultStr = Localization.Get("Hero_Epic");
                break;
            case 3:
                resultStr = Localization.Get("Hero_Saga");
                break;
        }

        return resultStr;
    }

    /// <summary>
    /// 获取道具加成
    /// </summary>

    public static string GetItemBasicAttribute(int itemId)
    {
        // Builds one line per attribute bonus of the item, as an attribute name followed by its
        // value, and returns them joined by newlines.
        string resultStr = string.Empty;
        // The item record is fetched by id on each call. Only its parallel upAttributeID and
        // upAttributeNumber arrays are read.
        ItemMetadata tItemData = ItemDataStore.getItemData(itemId);

        // An empty id array skips the loop, and the method returns an empty string.
        if (tItemData.upAttributeID.Length != 0)
        {
            for (int i = 0; i < tItemData.upAttributeID.Length; i++)
            {
                // upAttributeNumber can be shorter than upAttributeID. This bound skips ids that
                // have no paired amount, so three ids and two numbers produce two lines.
                if (i < tItemData.upAttributeID.Length && i < tItemData.upAttributeNumber.Length)
                {
                    // Each line is the localized attribute name, immediately followed by
                    // Tools.getStringOfValue's rendering of the amount (called with true) and a
                    // newline. The id is cast to HeroAttributeType, so an id with no named member
                    // still yields a key made of its digits.
                    resultStr = resultStr + NounMapper.GetAttributeName((HeroAttributeType)tItemData.upAttributeID[i]) + Tools.getStringOfValue(tItemData.upAttributeNumber[i], true) + "\n";
                }
            }
        }
        // TrimEnd with an empty char array removes trailing white space, which strips the final
        // newline. Two bonuses therefore give "A…\nB…" with no trailing break.
        return resultStr.TrimEnd(new char[0]);
    }

    /// <summary>
    /// 生产遗迹的队伍前缀
    /// </summary>

    public static string GetRelicTeamPrefix(int teamId, int index)
    {
        // Concatenates the server identity, the current player's id, the literal "RelicTeam", the
        // team id, an underscore and the index, with no separator between the first two. For
        // example, identity 3, player 45, team 2 and index 1 give "345RelicTeam2_1". The
        // DataManager server info and the current player must already be available when this runs.
        return Singleton<DataManager>.Instance.serverInfo.identity.ToString() + PlayerDetailData.getCurrent().playerID.ToString() + "RelicTeam" + teamId.ToString() + "_" + index;
    }

    /// <summary>
    /// Three member jobs map to localized titles. Any other SocialityMemberJob returns an empty
    /// string through the explicit default.
    /// </summary>
    public static string getJobNameByType(SocialityMemberJob pJobType)
    {
        string tJobName = string.Empty;
        switch (pJobType)
        {
            case SocialityMemberJob.SocialityMember_Common:
                tJobName = Localization.Get("CareerMember");
                break;
            case SocialityMemberJob.SocialityMember_Elder:
                tJobName = Localization.Get("CareerElder");
                break;
            case SocialityMemberJob.SocialityMember_Chief:
                tJobName = Localization.Get("CareerChief");
                break;
            default:
                break;
        }
        return tJobName;
    }
}
