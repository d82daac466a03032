/*
 * Shows the recharge items whose openService is 1, 2 or 3 as a grid of reusable cells. The grid is
 * rebuilt when OpenGroup activates the panel, and again whenever the VIP data update event fires
 * while the panel is enabled. Items are ordered with service 2 first, then 1, then 3. Cells are
 * pooled: a new one is made from the prefab only when there are more items than cells, and surplus
 * cells are hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIWelfarePanel : MonoNotifier {

    public GameObject RechargeItemPrefab;
    public UIGrid mGrid;
    /// <summary>
    /// Holds the pooled cells in grid order. The pool only grows; entries past the current item
    /// count are deactivated rather than destroyed.
    /// </summary>
    private List<UIRechargeItemCell> mInstanceList = new List<UIRechargeItemCell>();

    /// <summary>
    /// Subscribes only while enabled, so a disabled panel ignores VIP updates; OnDisable removes
    /// the handler using the same key.
    /// </summary>
    void OnEnable() {
        this.AddEventHandler(VIPDataEvent.VIPDataUpdate.ToString(), refresh);
    }

    void OnDisable() {
        this.RemoveEventHandler(VIPDataEvent.VIPDataUpdate.ToString(), refresh);
    }

    public void OpenGroup() {
        this.gameObject.SetActive(true);
        // Refreshes explicitly, because becoming enabled only subscribes to the event and does not
        // redraw the grid.
        refresh();
    }

    /// <summary>
    /// pArgs is ignored; the params signature lets this method serve as an event handler.
    /// </summary>
    void refresh(params object[] pArgs) {
        VIPData data = Singleton<DataManager>.Instance.getData<VIPData>();
        List<RechargeItem> list = new List<RechargeItem>();
        foreach (RechargeItem item in data.items) {
            // Keeps services 1 to 3 only; zero, negative values and 4 or more are dropped.
            if (item.openService > 0 && item.openService < 4) {
                list.Add(item);
            }
        }
        // For example, services [3,1,2] sort to [2,1,3]. The comparer never returns 0, and
        // List.Sort is unstable, so items of equal weight have no guaranteed order.
        list.Sort((x, y) => {
            if (getWeightOfOpenService(x.openService) < getWeightOfOpenService(y.openService)) {
                return -1;
            }
            else {
                return 1;
            }
        });

        for (int i = 0; i < list.Count; i++) {
            // Reuses an existing cell, reactivating it in case an earlier refresh hid it.
            if (i < mInstanceList.Count) {
                mInstanceList[i].gameObject.SetActive(true);
                UIRechargeItemCell cell = mInstanceList[i];
                cell.setData(list[i]);
            }
            else {
                // Instantiates the prefab under the grid; the prefab must carry
                // UIRechargeItemCell.
                GameObject obj = NGUITools.AddChild(mGrid.gameObject, RechargeItemPrefab);
                UIRechargeItemCell cell = obj.GetComponent<UIRechargeItemCell>();
                cell.setData(list[i]);
                mInstanceList.Add(cell);
            }
        }
        // For example, with 5 pooled cells and 3 items, cells 3 and 4 are hidden.
        if (mInstanceList.Count > list.Count) {
            for (int i = list.Count; i < mInstanceList.Count; i++) {
                mInstanceList[i].gameObject.SetActive(false);
            }
        }
        mGrid.repositionNow = true;
    }

    public void CloseGroup() {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Maps service 2 to weight 0, service 1 to 1 and any other value to 2; lower weights sort
    /// first.
    /// </summary>
    int getWeightOfOpenService(int pService) {
        if (pService == 2) {
            return 0;
        }
        else if (pService == 1) {
            return 1;
        }
        return 2;
    }
}
