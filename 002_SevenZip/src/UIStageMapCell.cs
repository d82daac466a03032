/*
 * Draws one chapter page of the stage map. SetChapterData stores the chapter metadata, fetches
 * StageData and the level store, finds this chapter's progress by mapId and calls UpdateUI.
 * UpdateUI places each level point, sets its open and progress state, sums the star ratings and
 * fills the three star-threshold reward boxes. While enabled, the cell listens for
 * StageDataEventUpdateChapter and redraws only when the event names its own chapter data.
 * GetIronAward, GetSliverAward and GetGoldAward open DlgMapReward for tiers one to three; tier k
 * counts as claimed when rewardPhase is above k and is claimable only when rewardPhase equals k.
 */
using System.Collections.Generic;

public class UIStageMapCell :PageTableViewCell {

    public UITexture titleTexture;


    public UIProgressBar awardProgress;
    public UILabel GainStarLable;
    public UILabel[] awardStar;
    public UISprite[] AwardBox;
    public UIButton[] awardButtons;
    public UISprite[] BoxRedPoint;
    public List<UIStageMapPoint> LevelsList;//地图上该地图所有关卡
    public UITexture MapBGTexture;

    BattleChapterMetadata chapterData;
    StageChapterData stageChapterData;
    BattleLevelDataStore levelDataStore;
    StageData stageData;

    //地图全部奖励
    int allAWardStarCount; 

    public static int highlightLevelId = -1;

    /// <summary>
    /// Subscribing only while enabled means hidden cells skip redraws; UpdateUI needs
    /// SetChapterData to have run first.
    /// </summary>
    void OnEnable() {
        NotifyManager.AddEventHandler(StageDataEvent.StageDataEventUpdateChapter.ToString(), UpdateData);
    }

    void OnDisable() {
        NotifyManager.RemoveEventHandler(StageDataEvent.StageDataEventUpdateChapter.ToString(), UpdateData);
    }

    public void UpdateData(params object[] objs) {
        if (objs.Length > 0) {
            // Both sides are typed object, so this is a reference comparison: only the exact
            // StageChapterData this cell holds triggers a redraw.
            if (objs[0] == stageChapterData) {
                UpdateUI();
            }
        }
    }


    /// <summary>
    /// 设置该关卡数据, 用获取的数据去更新
    /// </summary>
    /// <param name="chapter"></param>
    public void SetChapterData(BattleChapterMetadata chapter) {
        chapterData = chapter;
        stageData = Singleton<DataManager>.Instance.getData<StageData>();
        levelDataStore = Singleton<DataManager>.Instance.getDataStore<BattleLevelDataStore>();
        stageChapterData = stageData.getChapterDataWithMapId(chapter.mapId);

        UpdateUI();
    }

    /// <summary>
    /// 更新UI
    /// </summary>
    public void UpdateUI() {
        // Reset because UpdateUI reruns on every matching event and must add up the ratings from
        // zero.
        allAWardStarCount = 0;
      

        MapBGTexture.mainTexture = ResourceLoader.loadMapTexture(chapterData.mapPicture);

        // The language enum's integer value is used as the folder prefix, so value 2 gives "2/"
        // followed by mapNamePicture.
        string changeMapPicture = (int)GameCore.singleTon().mCurrentLanguage + "/" + chapterData.mapNamePicture;
        titleTexture.mainTexture = ResourceLoader.loadMapTitle(changeMapPicture);
        titleTexture.MakePixelPerfect();


        // LevelsList needs at least as many points as levelId has entries; a level without
        // metadata leaves its point untouched.
        for (int i = 0; i < chapterData.levelId.Length; ++i) {
            int levelId = chapterData.levelId[i];
            BattleLevelMetadata data = BattleLevelDataStore.getLevelMetadataWithId(levelId);

            if (data != null) {//存在该关卡数据.
                UnityEngine.Vector3 levelPos = new UnityEngine.Vector3(data.coordX, data.coordY, 0);
                UIStageMapPoint levelObject = LevelsList[i];
                levelObject.transform.localPosition = levelPos;
                StageLevelData levelData = stageData.getLevelDataWithSplit(levelId);


                // Ratings are summed whenever server data exists, even for a level that the
                // player-level check below then locks.
                if (levelData != null) {//该关卡存在服务器返回的数据

                    //计入统计这个地图的获得星数
                    allAWardStarCount += levelData.rating;
                }

                levelObject.SetLevelData(data);

                if (levelData == null || PlayerDetailData.getCurrent().level < data.levelOpenLevel) {   //该关卡不存在,不再正常显示的关卡序列中
                    levelObject.SetIsOpen(false);
                }
                else {//该关卡存在, 正常显示关卡序列
                    levelObject.SetIsOpen(true);

                    // Defaults to the last fight; the first chapterID equal to the current elite
                    // or normal fight id wins, so {101, 102, 103} with current normal fight 102
                    // gives 1.
                    int index = data.chapterID.Length - 1;
                    for (int j = 0; j < data.chapterID.Length; ++j) {
                        if (data.chapterID[j] == stageData.currentEliteFightId ||
                            data.chapterID[j] == stageData.currentNormalFightId) {
                            index = j;
                            break;
                        }
                    }
                    // Rated levels show attempts and stars; unrated ones show fight progress when
                    // setMap is odd and the boss state when it is even.
                    if (levelData.rating > 0) {
                        levelObject.SetFightCount(levelData.fightCount, levelData.rating);
                    }
                    else {
                        if (data.setMap % 2 == 1) {
                            levelObject.SetFightIndex(index);
                        }
                        else {
                            levelObject.SetBossFight();
                        }
                    }
                }
            }
        }

        GainStarLable.text = string.Format("{0}", allAWardStarCount);
        // Progress is measured against a fixed 24 stars, so 12 stars give 0.5.
        awardProgress.value =  (float)allAWardStarCount / 24;

        // Each threshold turns green once the star total reaches it, and stays red otherwise.
        awardStar[0].text = (allAWardStarCount >= chapterData.star1Rewards) ? Tools.ChangeColor(string.Format("{0}", chapterData.star1Rewards), TextColor.Green) : Tools.ChangeColor(string.Format("{0}", chapterData.star1Rewards), TextColor.Red);
        awardStar[1].text = (allAWardStarCount >= chapterData.star2Rewards) ? Tools.ChangeColor(string.Format("{0}", chapterData.star2Rewards), TextColor.Green) : Tools.ChangeColor(string.Format("{0}", chapterData.star2Rewards), TextColor.Red);
        awardStar[2].text = (allAWardStarCount >= chapterData.star3Rewards) ? Tools.ChangeColor(string.Format("{0}", chapterData.star3Rewards), TextColor.Green) : Tools.ChangeColor(string.Format("{0}", chapterData.star3Rewards), TextColor.Red);

        // The buttons sit along a 640-unit bar at threshold/24 of its length, so a threshold of 8
        // lands at about 213.3.
        awardButtons[0].transform.localPosition = new UnityEngine.Vector3(chapterData.star1Rewards / 24f * 640f, 0, 0);
        awardButtons[1].transform.localPosition = new UnityEngine.Vector3(chapterData.star2Rewards / 24f * 640f, 0, 0);
        awardButtons[2].transform.localPosition = new UnityEngine.Vector3(chapterData.star3Rewards / 24f * 640f, 0, 0);

        //第一个奖励相关
        bool bCanGain = allAWardStarCount >= chapterData.star1Rewards;
        // rewardPhase above 0 means the first tier is claimed; the same pattern with 1 and 2
        // covers the other boxes.
        bool bGained = stageChapterData.rewardPhase > 0;
        AwardBox[0].spriteName = NounMapper.GetStateBoxName(0, bCanGain, bGained);
        // The red point shows only for a tier that is reachable and not yet claimed.
        BoxRedPoint[0].gameObject.SetActive(bCanGain && !bGained);

        //第二个奖励相关
        bool bCanGain1 = allAWardStarCount >= chapterData.star2Rewards;
        bool bGained1 = stageChapterData.rewardPhase > 1;
        AwardBox[1].spriteName = NounMapper.GetStateBoxName(1, bCanGain1, bGained1);
        BoxRedPoint[1].gameObject.SetActive(bCanGain1 && !bGained1);

        //第三个奖励相关
        bool bCanGain2 = allAWardStarCount >= chapterData.star3Rewards;
        bool bGained2 = stageChapterData.rewardPhase > 2;
        AwardBox[2].spriteName = NounMapper.GetStateBoxName(2, bCanGain2, bGained2);
        BoxRedPoint[2].gameObject.SetActive(bCanGain2 && !bGained2);
    }


    /// <summary>
    /// Tier one: the two reward items are filled only when rewards1Item has at least two entries,
    /// and rewards1Number must then have two as well or the index throws.
    /// </summary>
    public void GetIronAward() {
        DlgMapRewardUIData tempUIData = new DlgMapRewardUIData();
        tempUIData.MapId = chapterData.mapId;
        tempUIData.GoldCount = chapterData.rewards1Gold;
        tempUIData.DiamondCount = chapterData.rewards1Diamond;

        if (chapterData.rewards1Item.Length >= 2) {
            tempUIData.RewardItem1 = new ItemData();
            tempUIData.RewardItem1.itemId = chapterData.rewards1Item[0];
            tempUIData.RewardItem1.itemCount = chapterData.rewards1Number[0];

            tempUIData.RewardItem2 = new ItemData();
            tempUIData.RewardItem2.itemId = chapterData.rewards1Item[1];
            tempUIData.RewardItem2.itemCount = chapterData.rewards1Number[1];
        }

        // Claiming needs rewardPhase to be exactly 0, so tiers are claimed in order; enough stars
        // alone don't make a later tier claimable.
        tempUIData.BCanGain = (allAWardStarCount >= chapterData.star1Rewards) && (stageChapterData.rewardPhase == 0);
        tempUIData.BGained = stageChapterData.rewardPhase > 0;



        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgMapReward, new object[] {
            tempUIData
        });
    }

    public void GetSliverAward() {
        DlgMapRewardUIData tempUIData = new DlgMapRewardUIData();
        tempUIData.MapId = chapterData.mapId;
        tempUIData.GoldCount = chapterData.rewards2Gold;
        tempUIData.DiamondCount = chapterData.rewards2Diamond;

        if (chapterData.rewards2Item.Length >= 2) {
            tempUIData.RewardItem1 = new ItemData();
            tempUIData.RewardItem1.itemId = chapterData.rewards2Item[0];
            tempUIData.RewardItem1.itemCount = chapterData.rewards2Number[0];

            tempUIData.RewardItem2 = new ItemData();
            tempUIData.RewardItem2.itemId = chapterData.rewards2Item[1];
            tempUIData.RewardItem2.itemCount = chapterData.rewards2Number[1];
        }

        // Works like tier one but with rewardPhase 1, so silver stays unclaimable until the first
        // tier is claimed, whatever the star total.
        tempUIData.BCanGain = (allAWardStarCount >= chapterData.star2Rewards) && (stageChapterData.rewardPhase == 1);
        tempUIData.BGained = stageChapterData.rewardPhase > 1;

        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgMapReward, new object[] {
            tempUIData
        });
    }

    public void GetGoldAward() {
        DlgMapRewardUIData tempUIData = new DlgMapRewardUIData();
        tempUIData.MapId = chapterData.mapId;
        tempUIData.GoldCount = chapterData.rewards3Gold;
        tempUIData.DiamondCount = chapterData.rewards3Diamond;

        if (chapterData.rewards3Item.Length >= 2) {
            tempUIData.RewardItem1 = new ItemData();
            tempUIData.RewardItem1.itemId = chapterData.rewards3Item[0];
            tempUIData.RewardItem1.itemCount = chapterData.rewards3Number[0];

            tempUIData.RewardItem2 = new ItemData();
            tempUIData.RewardItem2.itemId = chapterData.rewards3Item[1];
            tempUIData.RewardItem2.itemCount = chapterData.rewards3Number[1];
        }

        // Tier three needs rewardPhase 2 and star3Rewards stars; rewardPhase 3 or more marks it as
        // claimed.
        tempUIData.BCanGain = (allAWardStarCount >= chapterData.star3Rewards) && (stageChapterData.rewardPhase == 2);
        tempUIData.BGained = stageChapterData.rewardPhase > 2;

        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgMapReward, new object[] {
            tempUIData
        });
    }
}
