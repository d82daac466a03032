/*
 * Shows one material needed for a technology upgrade as an icon, a colour frame and "owned/needed"
 * text. It returns whether the owned amount is enough, with the text coloured to match.
 */
using UnityEngine;

public class SocialityUpTechItemIcon : MonoBehaviour
{
    public UITexture IconSprite;
    public UISprite FrameSprite;
    public UILabel NumLabel;
    int m_itemId;
    public bool Init(int itemId, int needCount, int ownCount)
    {
        ItemMetadata itemMD = ItemDataStore.getItemData(itemId);
        m_itemId = itemId;
        IconSprite.mainTexture = ResourceLoader.loadItemIcon(itemMD.itemIcon);
        FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(itemMD.colour);
        // Only the display is capped: owning 1500 of 2000 shows a red "999+/2000" and returns
        // false, because the comparison below uses the real count.
        string numStr = ownCount > 999 ? "999+" : ownCount.ToString();
        NumLabel.text = string.Format("{0}/{1}", numStr, needCount);
        if (ownCount < needCount)
        {
            NumLabel.text = Tools.ChangeColor(NumLabel.text, TextColor.Red);
            return false;
        }
        else
        {
            NumLabel.text = Tools.ChangeColor(NumLabel.text, TextColor.Green);
            return true;
        }
    }
}
