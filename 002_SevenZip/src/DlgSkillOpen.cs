/*
 * Announces a skill unlocked at a hero level. From SkillOpenUIData it shows the hero's current
 * avatar icon, a frame chosen by quality, and a title with the level. It picks the skill to
 * describe from the level band and then scales the dialog in.
 */
using UnityEngine;

public class DlgSkillOpen : UIWindow {
    public TweenScale mTweenScale;

    public UITexture mHeroIcon;
    public UISprite HeroIconFrame;
    public UILabel TitleLabel;

    public UITexture SkillIcon;
    public UILabel SkillName;
    public UILabel SkillDescrible;

    protected override void OnOpen(params object[] args)
    {
        SkillOpenUIData uiData = (SkillOpenUIData)args[0];

        // The hero card's avatarIndex drives both the icon and the skill choice, so the card must
        // exist.
        HeroCardUnitData heroData = HeroCardData.getHeroCardUnitData((int)uiData.heroId);

        HeroMetadata card = HeroDataStore.getDataByHeroID(uiData.heroId);

        mHeroIcon.mainTexture = ResourceLoader.loadHeroIcon(HeroDataStore.getIconOfAvatarIndex(card, heroData.heroBaseData.avatarIndex));

        int colour = 0;
        int iconboard = 0;
        // Only colour is used. The border value is discarded.
        Tools.getColorAndBorder(uiData.heroQuality, out colour, out iconboard);

        HeroIconFrame.spriteName = NounMapper.GetIconFrameSpriteName(colour);

        TitleLabel.text = string.Format(Localization.Get("SkillOpenTitle"), uiData.heroLevel);

        // Levels 10–19 give the second skill and 20–29 the third. Any other level gives the
        // fourth. For example, 25 gives the third, while both 30 and 5 give the fourth.
        int skillId = -1;
        if (uiData.heroLevel >= 10 && uiData.heroLevel < 20)
        {
            skillId = HeroDataStore.getSecondSkillIdOfAvatarIndex(card, heroData.heroBaseData.avatarIndex);
        }
        else if (uiData.heroLevel >= 20 && uiData.heroLevel < 30)
        {
            skillId = HeroDataStore.getThirdSkillIdOfAvatarIndex(card, heroData.heroBaseData.avatarIndex);
        }
        else
        {
            skillId = HeroDataStore.getForthSkillIdOfAvatarIndex(card, heroData.heroBaseData.avatarIndex);
        }


        SkillPrototypeMetadata skillMetadata = SkillPrototypeDataStore.getDataByID(skillId);
        // An unknown skill id leaves the previous skill's name, icon and description in place.
        if (skillMetadata != null)
        {
            SkillName.text = Localization.Get(skillMetadata.skillNameID.ToString());

            SkillIcon.mainTexture = ResourceLoader.loadSkillIcon(skillMetadata.skillIcon);

            SkillDescrible.text = Localization.Get(skillMetadata.skillDescriptionID.ToString());
        }
       

        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
    }

    public void OnCloseButton()
    {
        mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();
    }
}
