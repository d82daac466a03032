/*
 * Fills a list cell with a hero's icon, star, quality, level and experience bar, and reports the
 * hero id through chooseHero when clicked.
 */
using UnityEngine;

public class HeroItemCell : ListCell {
    public delegate void ChooseHero(int heroId);
    public HeroIconItem heroIcon ;
    public ProgressBarController levelBar;
    public ChooseHero chooseHero;

    public HeroBaseData data;

	public void SetData (HeroBaseData heroData)
    {
        data = heroData ;
        var levelData = HeroLevelUpgradeDataStore.getDataByHeroLevel(data.heroLevel);
        HeroMetadata metaData = HeroDataStore.getDataByHeroID(data.heroId);
		heroIcon.configHeroIconItem(HeroDataStore.getIconOfAvatarIndex(metaData, heroData.avatarIndex), data.star, data.quality, heroData.heroLevel);
		// The fill is heroExp over the level's required experience. If there is no data for the
		// level (null), the bar is set to full.
		levelBar.slideTo(levelData != null ? data.heroExp / levelData.heroEXP : 1f, 0f, 0f);
    }
    public void OnClick() {
        if (chooseHero != null) {
            chooseHero(data.heroId);
        }
    }

}
