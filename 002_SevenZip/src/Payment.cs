/*
 * Drives an in-game purchase from button press to server commit. rechargeStart locks the purchase
 * to one RechargeItem and asks VIPData for an order. UpdateOrderId stores the order id, records it
 * in a per-player comma-separated list in PlayerPrefs, and then either hands payment to the SDK
 * through commitOrder or shows a confirmation dialog answered by directlyCommit. The SDK's
 * BuyFinishEvent reaches buyFinish, which clears the pending order and commits the outcome to
 * VIPData. currentRechargeItem and currentOrderId are the state these steps share.
 */
using System.Collections;
using UnityEngine;

public class Payment : Singleton<Payment>
{
    public event EventWithNoArgs buySucceedEvent;

    public enum PayState
    {
        PayStateNULL = 0,
        PayStateGetOrderId = 1,
        PayStatePaying = 2,
        PayStatePayBack = 3
    }

    [HideInInspector]
    public bool rechargeEnable=false; //是否允许购买
    public bool isRecharging = false; //购买中
    PayState state;
    RechargeItem currentRechargeItem;
    string currentOrderId;

    public string OrderListKey
    {
        get { return PlayerDetailData.getCurrent().playerID + ".pay.order.list"; }
    }
    /// <summary>
    /// Splits on commas. PushOrder puts a comma before each id, so the first element is empty:
    /// ",A,B" gives "", "A", "B". Callers must skip empty entries, as CheckOrder does.
    /// </summary>
    public string[] Orders
    {
       get { return PlayerPrefs.GetString(OrderListKey,string.Empty).Split(new char[] { ',' }); }
    }

	void Start () {
        SDKInterface.Instance.BuyFinishEvent += buyFinish;
	}

    /// <summary>
    /// Regaining focus drops the pending item, which lifts the busy guard in rechargeStart.
    /// currentOrderId is kept, so a late SDK result can still be committed.
    /// </summary>
    void OnApplicationFocus(bool pFocusState)
    {
        if (pFocusState)
        {
            currentRechargeItem = null;//重置数据
        }
    }

    public void CleanUp()
    {
        isRecharging = false;
        currentOrderId = null;
        currentRechargeItem = null;
    }

    /// <summary>
    /// Starts a purchase only when recharging is enabled and no item is pending; otherwise it shows
    /// a tip. A non-null currentRechargeItem is the busy lock until something clears it.
    /// </summary>
    public void rechargeStart(RechargeItem item)
    {
        if (item == null) { return; }
        if (!rechargeEnable)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("Recharge_NotOpen"));
            return;
        }
        if (currentRechargeItem != null)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("Recharge_TooBusy"));
            return;
        }
        currentRechargeItem = item;
        // currentOrderId stays null until UpdateOrderId supplies one.
        VIPData.RequestCreatedOrder(item.dealId);
        Debugger.print("Recharge:"+ item.dealId.ToString());
    }

    public void rechargeFinish()
    {
       isRecharging=false;
    }

    /// <summary>
    /// With an SDK account and no login, the message is ignored and the pending state is left
    /// untouched.
    /// </summary>
    void buyFinish(Hashtable message)
    {
        Debugger.print("BuyFinish : "+message);
        if ((SDKInterface.Instance.hasSDKAccount) && !SDKInterface.Instance.isLogined)
        {
            return;
        }

        // Taking and clearing the order first means a repeated result for the same purchase finds
        // null and stops.
        string orderId = currentOrderId;
        currentOrderId = null;
        currentRechargeItem = null; 


        if (orderId==null)
        {
            return;
        }
        // message must carry "result", and on failure "error", as numeric strings, or int.Parse
        // throws. Only 1 counts as paid.
        bool result =  int.Parse((string)message["result"]) == 1 ? true : false;
        if (!result) {
            // Failure status defaults to 3 and only error -10 lowers it to 2; for example, error
            // -5 commits 3.
            int e=3;

            int error = int.Parse((string)message["error"]);
            switch (error)
            {
                case -10://用户取消
                    e = 2;
                    if (GameConfig.Instance.gameChannel.Equals(GameChannel.YD.ToString()))
                    {
                        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo,
                                                                   new DlgYesNoUIData((EventWithOneArg<int>)null,
                                                                   Localization.Get("Recharge_Cancel"),
                                                                   ConstDataStore.getDefault().payError,
                                                                   DlgYesNoType.Close,
                                                                   string.Empty, string.Empty, false));
                    }
                    else
                    {
                        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("Recharge_Cancel"));
                    }
                    break;
            }
            VIPData.RequestCommitOrder(orderId,e);
            return;
        }

        isRecharging = true;

        // Messages with appleData commit their receipt, order and currency fields. Other successes
        // use the status-1 commit plus the order-check timer.
        bool isAppStoreFormate =  message.Contains("appleData");
        if (isAppStoreFormate)
        {
            VIPData.requestAppStoreCommit(orderId, (string)message["appleData"], (string)message["appleOrder"], (string)message["currencyType"]);

        }
        else
        {
            // A paid result is committed with status 1 (2 is cancelled and 3 failed, as above).
            VIPData.RequestCommitOrder(orderId, 1); //告诉后台需要校验
            Singleton<TimerManager>.Instance.startCheckOrderTimer();
        }

        if (buySucceedEvent != null)
        {
            buySucceedEvent.Invoke();
        }

        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal,Localization.Get("Recharge_WaitOrder"));
    }

    /// <summary>
    /// With the leading comma, an empty list becomes ",id", which matches what PopOrder removes.
    /// Saving right away keeps the list across restarts.
    /// </summary>
    public void PushOrder(string orderId)
    {
        string orderList = PlayerPrefs.GetString(OrderListKey, string.Empty);
        orderList = orderList + "," + orderId;
        PlayerPrefs.SetString(OrderListKey, orderList);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Replace removes every ",orderId" occurrence; ",A,B" popping B gives ",A".
    /// </summary>
    public void PopOrder(string orderId)
    {
        string orderList = PlayerPrefs.GetString(OrderListKey, string.Empty);
        orderList = orderList.Replace("," + orderId,string.Empty);
        PlayerPrefs.SetString(OrderListKey, orderList);
        PlayerPrefs.Save();
    }

    public void CheckOrder()
    {
        if (!rechargeEnable)
        {
            return;
        }
        string[] orders = Orders;
        for (int i = 0; i < orders.Length; i++)
        {
            string order = orders[i];
            if (!string.IsNullOrEmpty(order))
            {
                VIPData.RequestUpdateOrder(order);
            }
        }
    }

    /// <summary>
    /// A null id aborts the pending purchase. Otherwise the id is persisted before payment starts,
    /// so CheckOrder can find it later.
    /// </summary>
    public void UpdateOrderId(string orderId)
    {
        if (orderId == null)
        {
            currentOrderId = null;
            currentRechargeItem = null;
            return;
        }
        currentOrderId = orderId;

        PushOrder(currentOrderId);

        // Both paths read currentRechargeItem, so it must still be set here.
        if (SDKInterface.Instance.hasSDKAccount)
        {
            commitOrder();
        }
        else//海外版
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo,
                                                           new DlgYesNoUIData(new EventWithOneArg<int>(directlyCommit),
                                                          "Order",
                                                           "PlayerID: "+PlayerDetailData.getCurrent().playerID.ToString().ChangeColor(TextColor.Yellow)+"\n"+
                                                          "Order: " + currentOrderId.ChangeColor(TextColor.Green) + "\n" +
                                                          "Price: " + currentRechargeItem.priceLabel.ChangeColor(TextColor.DiamondColor),
                                                           DlgYesNoType.YesNo,
                                                           string.Empty, string.Empty, false));
        }
    }

    /// <summary>
    /// pResult 1 commits directly with the deal amount and notifies listeners; any other value
    /// commits status 2. Both clear the pending order and item.
    /// </summary>
    void directlyCommit(int pResult)
    {
        if (pResult == 1)
        {
            VIPData.directlyCommitOrder(GameConfig.Instance.gameChannel, currentOrderId, currentRechargeItem.dealAmount);

            currentOrderId = null;
            currentRechargeItem = null;
            if (buySucceedEvent != null)
            {
                buySucceedEvent.Invoke();
            }
        }
        else
        {
            VIPData.RequestCommitOrder(currentOrderId,2);
            currentOrderId = null;
            currentRechargeItem = null;
        }
    }
	void commitOrder()
	{
        SDKInterface.Instance.buyAsyn(currentOrderId,
                                      currentRechargeItem.description,
                                      currentRechargeItem.dealId.ToString(),
                                      currentRechargeItem.title,
                                      currentRechargeItem.goodsID,
                                      currentRechargeItem.dealAmount,
                                      currentRechargeItem.diamond,
                                      RoleDetailData.getByPlayer(PlayerDetailData.getCurrent().level));
	}
}
