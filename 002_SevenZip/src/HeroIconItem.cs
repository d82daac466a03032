/*
 * Renders a compact hero icon: configHeroIconItem loads the icon texture and sets the star count
 * and level text, and setFrame turns the quality into frame and advanced-sign sprites.
 */
using UnityEngine;

public class HeroIconItem : MonoBehaviour
{
    [SerializeField]
    private StarSignView starSign;
    [SerializeField]
    private UITexture spriteIcon;
    [SerializeField]
    private UISprite spriteFrame;
    [SerializeField]
    private UISprite spriteAdvancedSign;
    [SerializeField]
    private UILabel labelLevel;


    public void configHeroIconItem(string pIconName, int pStarCount, int pQuality, int pLevel)
    {
        spriteIcon.mainTexture = ResourceLoader.loadHeroIcon(pIconName);
        starSign.setStarNumber(pStarCount);
        setFrame(pQuality);
        labelLevel.text = pLevel.ToString();
    }

    private void setFrame(int pQuality)
    {
        int _BorderColor;
        int _Border;
        // Quality is split into a color, which picks the frame sprite, and a border value, which
        // picks the advanced-sign sprite.
        Tools.getColorAndBorder(pQuality, out _BorderColor, out _Border);
        spriteFrame.spriteName = NounMapper.GetIconFrameSpriteName(_BorderColor);
        spriteAdvancedSign.spriteName = NounMapper.GetIconBorderSprite(_Border);
    }
}
