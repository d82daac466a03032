/*
 * Draws a hero portrait: the icon texture, a star row, and frame and advanced-sign sprites chosen
 * by quality. configHeroIconItem loads the icon and sets the stars, then calls setFrame.
 */
using UnityEngine;

/// <summary>
/// 英雄头像控件
/// </summary>
public class HeroIconView : MonoBehaviour {

    /// <summary>
    /// 星星的管理器
    /// </summary>
    [SerializeField]
    private StarSignView starSign;
    [SerializeField]
    private UITexture spriteIcon;
    [SerializeField]
    private UISprite spriteFrame;
    [SerializeField]
    private UISprite spriteAdvancedSign;
    /// <summary>
    /// 配置控件的数据
    /// </summary>
    public void configHeroIconItem(string pIconName, int pStarCount, int pQuality,int pLevel)
    {
        spriteIcon.mainTexture = ResourceLoader.loadHeroIcon(pIconName);
        starSign.setStarNumber(pStarCount);
        this.setFrame(pQuality);
    }
    /// <summary>
    /// 设置进阶标志
    /// </summary>
    /// <param name="pQuality">英雄品质</param>
    private void setFrame( int pQuality)
    {
        int colorId, borderId;
        // Quality is converted to a colour id and a border id. Each id picks its own sprite name.
        Tools.getColorAndBorder(pQuality, out colorId, out borderId);
        spriteFrame.spriteName = NounMapper.GetIconFrameSpriteName(colorId);
        spriteAdvancedSign.spriteName = NounMapper.GetIconBorderSprite(borderId);
    }
}
