/*
 * Handles responses for payment orders, VIP data and weekly goods. An order ID is saved on the
 * Payment singleton when an order is created, or cleared to null when creation fails. A direct
 * commit starts the check-order timer. CheckOrderDataHandle stops that timer when the recharge has
 * succeeded, or on any error except code 87. In both the App Store commit and check-order paths, a
 * rechargeState other than 0 removes the order from Payment, and a state of exactly 1 also grants
 * and shows diamonds and VIP experience. After granting, both paths request fresh VIP and activity
 * data and raise TaskChange.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AppStoreCommitDataHandler : BaseDataHandler
{
    public AppStoreCommitDataHandler()
    {
    }

    protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
    {
        AppStoreCommitData onAppStoreCommitData = AppStoreCommitData.parseAppStoreCommitData(pJsonNode);
        // The parsed commit is stored in DataManager before any branch runs, whatever its
        // rechargeState.
        Singleton<DataManager>.Instance.setData<AppStoreCommitData>(onAppStoreCommitData);

        // Any nonzero state drops the order from Payment. Only state 1 goes on to grant rewards
        // below.
        if (onAppStoreCommitData.rechargeState != 0)
        {
            Singleton<Payment>.Instance.PopOrder(onAppStoreCommitData.orderID);
        }

        if (onAppStoreCommitData.rechargeState == 1)
        {
            Singleton<Payment>.Instance.PopOrder(onAppStoreCommitData.orderID);
            Singleton<Payment>.Instance.rechargeFinish();

			List<ResourceData> resList = new List<ResourceData>();
			ResourceData res = new ResourceData();
			res.Type = ResourceType.Diamond;
			// Three amounts are summed into one diamond entry. For example, diamond 60 plus
			// firstPresent 60 plus presentDiamond 6 gives one line of 126.
			res.Value1 = onAppStoreCommitData.diamond + onAppStoreCommitData.firstPresent + onAppStoreCommitData.presentDiamond;
			resList.Add(res);
			res = new ResourceData();
			res.Type = ResourceType.VIPExp;
			res.Value1 = onAppStoreCommitData.vipEXP;
			resList.Add(res);
			// The same list is applied to the player's resources and then handed to the reward
			// window, so what is shown is exactly what was added.
			ResourceData.updateResourceData(resList);
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgGetReward ,RewardDataType.ResourceData,resList);

			// After granting, VIP and activity data are requested again, and task listeners are
			// told about the change.
			VIPData.RequestData();
			ActivitiesInfoData.RequestActivitiesData();
            RaiseEvent(TaskEvent.TaskChange.ToString());
        }

    }
}

public class CheckOrderDataHandle : BaseDataHandler
{
    public CheckOrderDataHandle() : base() { }

    protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
    {
        // The order ID, recharge state and valid state are read first, because both branches below
        // need them.
        string onorderId = (string)pJsonNode["orderId"];
        int onrechargeState = (int)pJsonNode["rechargeState"];
        int onvalidState = (int)pJsonNode["validState"];
        Debugger.print(string.Format("order:{0},rechargeState:{1},validState:{2}", onorderId, onrechargeState, onvalidState));

        // Any nonzero recharge state removes the order. Only state 1 reads the grant fields and
        // stops the timer.
        if (onrechargeState != 0)
        {
            Singleton<Payment>.Instance.PopOrder(onorderId);
        }

        if (onrechargeState == 1)
        {
            #region 获取数据
            int ondiamond = (int)pJsonNode["diamond"];
            int onfirstPresent = (int)pJsonNode["firstPresent"];
            int onpresentDiamond = (int)pJsonNode["presentDiamond"];
            // The three diamond amounts are added into one value. For example, 300, 0 and 30 give
            // 330.
            int addDiamond = ondiamond + onfirstPresent + onpresentDiamond;

            int addVIPExp = (int)pJsonNode["vipExp"];
            List<ResourceData> earnResourceList = new List<ResourceData>();
            // Extra resources are parsed only when "earnResourceList" is a JSON array. Otherwise
            // the list stays empty and nothing extra is granted.
            if (pJsonNode["earnResourceList"] is SimpleJSON.JSONArray)
            {
                SimpleJSON.JSONArray tmpJSONArr = pJsonNode["earnResourceList"] as SimpleJSON.JSONArray;
                foreach (SimpleJSON.JSONNode e in tmpJSONArr)
                {
                    earnResourceList.Add(ResourceData.ParseJson(e));
                }
            }
            #endregion
            // The timer started by DirectlyCommitDataHandler is stopped once the recharge is
            // confirmed.
            Singleton<TimerManager>.Instance.stopCheckOrderTimer();
            Singleton<Payment>.Instance.PopOrder(onorderId);

            Singleton<Payment>.Instance.rechargeFinish();

			List<ResourceData> resList = new List<ResourceData>();
			// A diamond or VIP entry is listed only when its amount is above 0. Extra resources
			// are added after them, so with no gains the window receives an empty list.
			if (addDiamond > 0)
			{
				ResourceData res = new ResourceData();
				res.Type = ResourceType.Diamond;
				res.Value1 = addDiamond;
				resList.Add(res);
			}
			if (addVIPExp > 0)
			{
				ResourceData res = new ResourceData();
				res.Type = ResourceType.VIPExp;
				res.Value1 = addVIPExp;
				resList.Add(res);
			}
			if (earnResourceList.Count > 0)
			{
				resList.AddRange(earnResourceList);
			}
			// The merged list is applied to the player first and then shown, so the window matches
			// the amounts added.
			ResourceData.updateResourceData(resList);
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgGetReward ,RewardDataType.ResourceData,resList);

			VIPData.RequestData();
			ActivitiesInfoData.RequestActivitiesData();
			RaiseEvent(TaskEvent.TaskChange.ToString());
        }

        
    }

    /// <summary>
    /// The base error handling runs first for every code. The switch then decides only about the
    /// timer.
    /// </summary>
    protected override void handlerError(int pCodeState, SimpleJSON.JSONNode pJsonNode)
    {
        base.handlerError(pCodeState, pJsonNode);
        switch (pCodeState)
        {
            // For code 87 the check-order timer keeps running. Every other error code stops it.
            case 87:
                break;
            default:
                {
                    Singleton<TimerManager>.Instance.stopCheckOrderTimer();
                }
                break;
        }
    }
}

public class CommitOrderDataHandle : BaseDataHandler
{
    public CommitOrderDataHandle()
    {
    }
    protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
    {
        // The response's orderId is removed from Payment on success, with no check of any recharge
        // state.
        string onorderId = (string)pJsonNode["orderId"];
        Singleton<Payment>.Instance.PopOrder(onorderId);
    }
}

public class DirectlyCommitDataHandler : BaseDataHandler
{
    public DirectlyCommitDataHandler()
    {
    }
    protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
    {
        // Success here only starts the check-order timer. The recharge result is handled later by
        // CheckOrderDataHandle.
        Singleton<TimerManager>.Instance.startCheckOrderTimer();
    }
}

public class RechargeOrderCreatedDataHandle : BaseDataHandler
{
    public RechargeOrderCreatedDataHandle()
    {
    }
    protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
    {
        // The server-assigned orderId is saved on Payment.
        Singleton<Payment>.Instance.UpdateOrderId((string)pJsonNode["orderId"]);
    }

    protected override void handlerError(int pCodeState, SimpleJSON.JSONNode pJsonNode)
    {
        base.handlerError(pCodeState, pJsonNode);
        // After the base error handling, the stored order ID is cleared by passing null.
        Singleton<Payment>.Instance.UpdateOrderId(null);
    }
}

public class VIPDataHandle : BaseDataHandler
{
    public VIPDataHandle()
    {
    }

    protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
    {
        // VIPData updates itself from the raw node. Two events follow: VIPDataResponse and then
        // VIPDataUpdate, in that order.
        VIPData.UpdateData(pJsonNode);
        RaiseEvent(VIPDataEvent.VIPDataResponse.ToString());
        RaiseEvent(VIPDataEvent.VIPDataUpdate.ToString());
    }
}

public class WeekGoodsDataHandle : BaseDataHandler
{
    public WeekGoodsDataHandle()
    {
    }

    protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
    {
        // Replaces the stored WeekGoodsData and then raises WeekGoodsResponse, so listeners read
        // the new object.
        WeekGoodsData onWeekGoodsData = WeekGoodsData.ParseWeekGoodsData(pJsonNode);
        Singleton<DataManager>.Instance.setData<WeekGoodsData>(onWeekGoodsData);
        RaiseEvent(VIPDataEvent.WeekGoodsResponse.ToString());
    }
}
