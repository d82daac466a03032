/*
 * Shows rewarded items or resources one at a time, then closes itself. OnOpen reads a
 * RewardDataType from args[0] and a matching list from args[1], appends the list to a queue field
 * and starts a repeating timer. Each tick of jumpOneItemData or jumpOneResourceData takes the
 * front entry, builds a RewardItem for it and passes it to JumpItem inside container. When a tick
 * finds its queue empty, it schedules CloseRewardWindow two seconds later; that stops every timer,
 * resets the depth counter and closes the window.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 获得道具的面板
/// </summary>
public class DlgGetReward : UIDialog
{

    /// <summary>
    /// 盛放item的容器
    /// </summary>
    public GameObject container;
    public GameObject mRewardItemPref;

    /// <summary>
    /// 遍历的元素
    /// </summary>
    private int jumpCount;

    /// <summary>
    /// 道具列表
    /// </summary>
    private List<ItemData> itemList = new List<ItemData>();
    private List<ResourceData> resourceList = new List<ResourceData>();

	public override void Init()
	{
		base.Init();
	}

    protected override void OnOpen(params object[] args)
    {
        RewardDataType reward_type =(RewardDataType) args[0];

        if (reward_type == RewardDataType.ItemData)
        {
            itemList.AddRange((List<ItemData>)args[1]);

            // The pending close and the running tick are stopped first, so reopening during a
            // display neither closes the window early nor runs two timers. The repeat count is one
            // more than the queue length: 3 entries give 4 calls, and the fourth finds the queue
            // empty and schedules the close.
            TimedDelayCall.stopCalling(gameObject, CloseRewardWindow);
            TimedDelayCall.stopCalling(gameObject, jumpOneItemData);
            TimedDelayCall.startCallingRepeat(gameObject, 0.0f, jumpOneItemData, 0.5f, itemList.Count + 1);
        }
        else if (reward_type == RewardDataType.ResourceData)
        {
            resourceList.AddRange((List<ResourceData>)args[1]);

            TimedDelayCall.stopCalling(gameObject, CloseRewardWindow);
            TimedDelayCall.stopCalling(gameObject, jumpOneResourceData);
            TimedDelayCall.startCallingRepeat(gameObject, 0.0f, jumpOneResourceData, 0.5f, resourceList.Count + 1);
        }
    }

    public void OnCloseButton()
    {
    }



    /// <summary>
    /// All three timers are stopped before the window closes, and jumpCount goes back to 0 so the
    /// next opening starts stacking depths again from myPanel.depth + 1.
    /// </summary>
    private void CloseRewardWindow()
    {
        jumpCount = 0;

        //停止跳动
        TimedDelayCall.stopCalling(gameObject, jumpOneItemData);
        TimedDelayCall.stopCalling(gameObject, jumpOneResourceData);
        TimedDelayCall.stopCalling(gameObject, CloseRewardWindow);

        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgGetReward, true);
    }



    private void jumpOneItemData()
    {
        if (itemList.Count > 0)
        {
            //取出第一条
            ItemData detail = itemList[0];
            itemList.RemoveAt(0);

            //生成item
            RewardItem item = ((GameObject)Instantiate(mRewardItemPref)).GetComponent<RewardItem>();
            item.InitItem(detail);

            //计数
            jumpCount++;

            //调整深度,跳动
            item.GetComponent<UIPanel>().depth = myPanel.depth+jumpCount;
            JumpItem.showItem2D(container, item.gameObject);
        }
        else
        {
            TimedDelayCall.startCalling(gameObject, 2.0f, CloseRewardWindow);
        }
    }


    private void jumpOneResourceData()
    {
        if (resourceList.Count > 0)
        {
            //取出第一条
            ResourceData detail = resourceList[0];
            resourceList.RemoveAt(0);

            //生成item
            RewardItem item = ((GameObject)Instantiate(mRewardItemPref)).GetComponent<RewardItem>();
            item.InitItem(detail);

            //计数
            jumpCount++;

            //调整深度,跳动
            item.GetComponent<UIPanel>().depth = myPanel.depth + jumpCount;
            JumpItem.showItem2D(container, item.gameObject);
        }
        else
        {
            TimedDelayCall.startCalling(gameObject, 2.0f, CloseRewardWindow);
        }
    }


}
