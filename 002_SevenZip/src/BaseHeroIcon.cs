/*
 * Shows a hero's icon with a frame, border and star count. The icon texture comes from the hero's
 * metadata and avatar index, and the frame and border come from the quality value.
 */
using UnityEngine;

public class BaseHeroIcon : MonoBehaviour
{
    public UITexture IconSprite;
    public UISprite FrameSprite;
    public UISprite BorderSprite;
    public StarSignView StarParent;

    public void InitIcon(HeroBaseData tBaseData)
    {
        HeroMetadata tMetaData = HeroDataStore.getDataByHeroID(tBaseData.heroId) ;
        IconSprite.mainTexture = ResourceLoader.loadHeroIcon(HeroDataStore.getIconOfAvatarIndex(tMetaData, tBaseData.avatarIndex));

        int nFrameValue = 0;
        int nBorderValue = 0;
        // Tools.getColorAndBorder turns one quality value into two separate indexes, one for the
        // frame sprite name and one for the border sprite name.
        Tools.getColorAndBorder(tBaseData.quality, out nFrameValue, out nBorderValue);

        FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(nFrameValue) ;
        BorderSprite.spriteName = NounMapper.GetIconBorderSprite(nBorderValue) ;

        StarParent.setStarNumber(tBaseData.star);
    }
}
