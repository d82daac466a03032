/*
 * Fills a hero portrait with icon, quality frame and border, level and stars, either from a
 * defending hero record or from a hero card. Both methods run the same steps; only the data source
 * differs.
 */
using UnityEngine;

public class CompeteHeroIcon : MonoBehaviour
{
    public UITexture IconSprite;
    public UISprite FrameSprite;
    public UISprite BorderSprite;
    public UILabel labelLevel;
    public StarSignView StarParent;

    public void InitIcon(DefendHeroInfo defendHero)
    {
        HeroMetadata metaData = HeroDataStore.getDataByHeroID(defendHero.HeroId);
        // The icon is picked through the hero's metadata by avatar index, not by hero ID alone.
        IconSprite.mainTexture = ResourceLoader.loadHeroIcon(HeroDataStore.getIconOfAvatarIndex(metaData, defendHero.AvartarIndex));
        int color;
        int border;
        // Quality is split into a color index for the frame sprite and a border index for the
        // border sprite.
        Tools.getColorAndBorder(defendHero.Quality, out color, out border);
        FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(color);
        BorderSprite.spriteName = NounMapper.GetIconBorderSprite(border);
        labelLevel.text = defendHero.HeroLevel.ToString();
        StarParent.setStarNumber(defendHero.Star);
    }

    public void InitIconByCard(HeroCardUnitData unitCardData)
    {
        HeroMetadata metaData = HeroDataStore.getDataByHeroID(unitCardData.heroBaseData.heroId);
        IconSprite.mainTexture = ResourceLoader.loadHeroIcon(HeroDataStore.getIconOfAvatarIndex(metaData, unitCardData.heroBaseData.avatarIndex));
        int color;
        int border;
        Tools.getColorAndBorder(unitCardData.heroBaseData.quality, out color, out border);
        FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(color);
        BorderSprite.spriteName = NounMapper.GetIconBorderSprite(border);
        labelLevel.text = unitCardData.heroBaseData.heroLevel.ToString();
        StarParent.setStarNumber(unitCardData.heroBaseData.star);
    }
}
