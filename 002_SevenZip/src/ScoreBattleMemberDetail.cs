/*
 * Builds a read-only snapshot of a teammate's score-battle profile from allied data and shows it
 * in a popup. configScoreBattleMember copies the player fields and a new list of defence heroes,
 * casting the numeric job ID to SocialityMemberJob. initScoreBattleMemberDetail writes the labels
 * and hero icons, and closeDetail plays the scale tween backwards before the popup destroys
 * itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreBattleMemberConfig {
    public string playerName;
    public int playerLevel;
    public int playerVIP;
    public SocialityMemberJob job;
    public int totalStar;
    public int battlePoint;
    public List<DefenceHero> defenceHeroes;

    public static ScoreBattleMemberConfig configScoreBattleMember(ScoreBattleAlliedData pData) {
        return new ScoreBattleMemberConfig(){
            playerName=pData.memberInfo.playerName,
            playerLevel=pData.memberInfo.playerLevel,
            playerVIP=pData.memberInfo.playerVIP,
            job=(SocialityMemberJob)pData.memberInfo.jobID,
            totalStar=pData.memberInfo.totalStar,
            battlePoint=pData.memberInfo.battlePoint,
            defenceHeroes=new List<DefenceHero>(pData.defenceHeroes),
        };
    }
}

public class ScoreBattleMemberDetail : MonoNotifier {
    ScoreBattleMemberConfig config;

    public UILabel labelName;
    public UILabel labelLevel;
    public UILabel labelVIP;
    public UILabel labelJob;
    public UILabel labelStar;
    public UILabel labelBP;
    public HeroIconItem[] defenceHeroIcons;
    public TweenScale mTweenScale;

    public void initScoreBattleMemberDetail(ScoreBattleMemberConfig pConfig) {
        config = pConfig;
        labelName.text = config.playerName;
        labelLevel.text = "Lv." + config.playerLevel;
        labelVIP.text = "VIP " + config.playerVIP;
        labelJob.text = NounMapper.getJobNameByType(config.job);
        labelStar.text = config.totalStar.ToString();
        labelBP.text = config.battlePoint.ToString();

        // Each icon slot shows the hero at the same position. Slots past the end of the list are
        // hidden, and heroes past the last slot are left out.
        for (int i = 0; i < defenceHeroIcons.Length; i++) {
            if (i < config.defenceHeroes.Count) {
                DefenceHero defence = config.defenceHeroes[i];
                HeroMetadata heroInfo = HeroDataStore.getDataByHeroID(defence.heroID);
                defenceHeroIcons[i].gameObject.SetActive(true);
                defenceHeroIcons[i].configHeroIconItem(
                    HeroDataStore.getIconOfAvatarIndex(heroInfo, defence.heroAvatarIndex),
                    defence.heroStar, defence.heroQuality, defence.heroLevel);
            }
            else {
                defenceHeroIcons[i].gameObject.SetActive(false);
            }
        }
    }

    public void closeDetail() {
        // close is attached to onFinished before PlayReverse, so the object is destroyed only
        // after the shrinking tween ends.
        mTweenScale.onFinished.Add(new EventDelegate(close));
        mTweenScale.PlayReverse();
    }

    void close() {
        Destroy(gameObject);
    }
}
