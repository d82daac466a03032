/*
 * Shows one guild member row in the score-battle sign-up list and reports taps on it to its owner
 * through two events. initMemberSignUpCell fills the labels, and either the defence-hero icons
 * (after sign-up) or the battle point, last login and a selection state (before it). switchOn
 * toggles isChoosed and raises switchEvent with the cell's index, while chooseMember raises
 * chooseEvent with that index. isChoosed is kept across re-initialisation, and the owner relies on
 * this when it recounts selections.
 */
using UnityEngine;

public class MemberSignUpCell : ListCell {
    MemberSignUpConfig config;

    public UITexture texIcon;
    public UILabel labelName;
    public UILabel labelLevel;
    public UILabel labelBattlePoint;
    public UILabel labelTime;
    public HeroIconItem[] defenceHeroIcons;
    public GameObject switchPart;
    public UILabel labelState;
    public GameObject signUpBack;
    public GameObject notSignUpBack;
    public GameObject signUpInfo;
    public GameObject notSignUpInfo;

    public event EventWithTwoArgs<int, bool> switchEvent;
    public event EventWithOneArg<int> chooseEvent;

    public bool isChoosed;

    public void initMemberSignUpCell(MemberSignUpConfig pConfig) {
        config = pConfig;

        texIcon.mainTexture = ResourceLoader.loadHeroIcon(config.memberIcon);
        labelName.text = config.memberName;
        labelLevel.text = "Lv." + config.memberLevel;
        switchPart.gameObject.SetActive(config.isMaster && !config.hasSignUp);
        signUpBack.SetActive(config.hasSignUp);
        notSignUpBack.SetActive(!config.hasSignUp);
        signUpInfo.SetActive(config.hasSignUp);
        notSignUpInfo.SetActive(!config.hasSignUp);

        if (!config.hasSignUp) {
            labelBattlePoint.text = config.memberBattlePoint.ToString();
            labelTime.text = config.lastLoginTime;
            // refreshState runs after the lines above, so before sign-up the two backgrounds
            // follow isChoosed rather than hasSignUp.
            refreshState();
        }
        if (config.hasSignUp) {
            //已报名
            for (int i = 0; i < defenceHeroIcons.Length; i++) {
                // Icons beyond the hero count are hidden: with 3 heroes and 5 icons, icons 3 and 4
                // are turned off. Heroes past the icon count are not shown.
                if (i < config.defenceHeroes.Count) {
                    DefenceHero defence=config.defenceHeroes[i];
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
    }

    //点击开关
    public void switchOn() {
        // A member without a defence formation cannot be selected. The tip opens, isChoosed stays
        // as it was, and no event is raised.
        if (!config.hasDefence) {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal,new object[]{Localization.Get("ScoreBattle_LackFormation")});
            return;
        }
        isChoosed = !isChoosed;
        refreshState();

        if (switchEvent != null) {
            switchEvent(index,isChoosed);
        }
    }

    //点击整体
    public void chooseMember() {
        if (chooseEvent != null) {
            chooseEvent(index);
        }
    }

    void refreshState() {
        signUpBack.SetActive(isChoosed);
        notSignUpBack.SetActive(!isChoosed);
        // The state text has three outcomes: joined when chosen, waiting when not chosen, and out
        // whenever there is no defence, whatever isChoosed holds.
        if (config.hasDefence) {
            labelState.text = isChoosed ? Tools.ChangeColor(Localization.Get("ScoreBattle_Joined"), TextColor.DiamondColor) :
                Tools.ChangeColor(Localization.Get("ScoreBattle_Stay"), TextColor.Yellow);
        }
        else {
            labelState.text = Tools.ChangeColor(Localization.Get("ScoreBattle_Out"), TextColor.Red);
        }
    }
}
