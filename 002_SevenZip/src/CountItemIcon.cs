/*
 * Shows an item icon with a count label and reports clicks by item id. Each init method stores the
 * id, hands it to the nested ItemIconNormal, then writes the label. The label is either the
 * required count in yellow, or an "owned/required" ratio whose owned part comes from the player's
 * bag (InitItem) or from the guild asset store (InitGuildAssetItem). OnClickItem raises ClickEvent
 * with the id from the latest init call, so a click before any init passes 0.
 */
using UnityEngine;

public class CountItemIcon : MonoBehaviour
{
    public ItemIconNormal tItem;
    public UILabel CountLabel;

    public EventWithOneArg<int> ClickEvent;
    private int mItemId;    

    public void InitItem(int pItemId, int pCount, bool pShowBagCount = false)
    {
        mItemId = pItemId;
        tItem.InitItemIcon(pItemId);
        if(pShowBagCount)
        {
            int ownCount = BagData.GetItemCount(pItemId);
            // Green when the owned amount meets the requirement, red otherwise: owning 3 of 5
            // gives a red "3/5", owning 7 of 5 gives a green "7/5".
            CountLabel.text = ownCount >= pCount
                ? Tools.ChangeColor(ownCount.ToString() + "/" + pCount.ToString(), TextColor.Green)
                : Tools.ChangeColor(ownCount.ToString() + "/" + pCount.ToString(), TextColor.Red);
        }
        else
        {
            CountLabel.text = Tools.ChangeColor(pCount.ToString(), TextColor.Yellow);
        }
    }

    public void InitGuildAssetItem(int pItemId, int pCount, bool pShowGuildCount)
    {
        mItemId = pItemId;
        tItem.InitItemIcon(pItemId);
        if(pShowGuildCount)
        {
            int ownCount = SocialityAssetsData.GetAssetCount(pItemId);
            CountLabel.text = ownCount >= pCount
                ? Tools.ChangeColor(ownCount.ToString() + "/" + pCount.ToString(), TextColor.Green)
                : Tools.ChangeColor(ownCount.ToString() + "/" + pCount.ToString(), TextColor.Red);
        }
        else
        {
            CountLabel.text = Tools.ChangeColor(pCount.ToString(), TextColor.Yellow);
        }
    }

    public void OnClickItem()
    {
        if(ClickEvent != null)
        {
            ClickEvent(mItemId);
        }
    }
}
