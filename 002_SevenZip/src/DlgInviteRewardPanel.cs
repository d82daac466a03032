using UnityEngine;
using System.Collections.Generic;

public class DlgInviteRewardPanel : UIWindow
{
    public TweenScale mTweenScale;

    private string mCodeStr;


    public UIGrid mGrid;
    public GameObject mRewardItemPrefab;

    /// <summary>
    /// args[0] is the code the gain button sends; it is not shown. The reward strings come from
    /// entry 1, and if that entry is missing the grid stays empty.
    /// </summary>
    protected override void OnOpen(params object[] args)
    {
        mCodeStr = (string)args[0];
        List<ResourceData> rewardList = new List<ResourceData>();
        InviteCodeRewardMetadata tMetadata = InviteCodeRewardDataStore.getDataByID(1);
        if (tMetadata != null)
        {
            string[] tStr = tMetadata.invitationCodeReward;
            foreach (var data in tStr)
            {
                rewardList.Add(ResourceData.FromString(data));
            }
        }

        foreach (var data in rewardList)
        {
            GameObject tObject = NGUITools.AddChild(mGrid.gameObject, mRewardItemPrefab);
            ResourceItem tItem = tObject.GetComponent<ResourceItem>();
            tItem.InitItem(data);
        }
    }

    //关闭
    public void OnCloseButton()
    {
        mTweenScale.onFinished.Add(new EventDelegate(new EventDelegate.Callback(CloseWindow)));
        mTweenScale.PlayReverse();
    }

    /// <summary>
    /// 关闭当前面板，打开获得奖励面板
    /// </summary>
    public void OnGainButton()
    {
        mTweenScale.onFinished.Add(new EventDelegate(new EventDelegate.Callback(CloseWindow)));
        mTweenScale.PlayReverse();
        InviteCodeRewardData.RequestGiftData(mCodeStr);
    }
}
