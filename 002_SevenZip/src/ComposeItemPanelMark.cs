/*
 * Keeps one shared record of this panel's flag, tab index, last chosen item and a map from id to
 * draw depth.
 */
using System.Collections.Generic;

public class ComposeItemPanelMark
{
    public bool bMark;
    public int TabIndex;
    public int  choosedItem;        //上次操作的物品
    public Dictionary<int, int> DepthMap; //<Id,Depth>绘画层
    private static ComposeItemPanelMark mInstance;
    /// <summary>
    /// Private, so GetInstance is the only way in; DepthMap is never null.
    /// </summary>
    ComposeItemPanelMark() 
    {
        DepthMap = new Dictionary<int, int>();
    }
    public static ComposeItemPanelMark GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new ComposeItemPanelMark();
        }
        return mInstance;
    }
}
