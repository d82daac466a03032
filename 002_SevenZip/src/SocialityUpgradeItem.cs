/*
 * Cell showing a guild item and the amount an upgrade requires. The click delegate receives the
 * cell itself, so one handler can serve many cells.
 */
using UnityEngine;

public class SocialityUpgradeItem : MonoBehaviour
{
    public UILabel mCount;
    public ItemIconNormal mIcon;
    public delegate void OnClick(SocialityUpgradeItem cell);
    public OnClick click;

    public void OnClickEvent()
    {
        if (null != click)
        {
            click(this);
        }
    }
    public void Init(int id, int count)
    {
        mIcon.InitItemIcon(id);
        // Finds the first guild goods entry whose Value1 equals the id and compares its Value2
        // with count. For example, count 10 and Value2 4 gives a red "10", while Value2 12 gives a
        // plain "10". With no data or no matching entry, the method falls through to red.
        SocialityAssetsData goodsData = Singleton<DataManager>.Instance.getData<SocialityAssetsData>();
        if (null != goodsData)
        {
            foreach (var v in goodsData.goodsList)
            {
                if (v.Value1 == id)
                {
                    mCount.text = v.Value2 < count ? Tools.ChangeColor(count.ToString(), TextColor.Red) : count.ToString();
                    return;
                }
            }
        }
        mCount.text = Tools.ChangeColor(count.ToString(), TextColor.Red);
    }
}
