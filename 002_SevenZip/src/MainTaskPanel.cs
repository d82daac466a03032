/*
 * Shows the main task list with the same row-pool scheme as the daily panel, bound to MainTaskData
 * and the main task events. Opening the window or a TaskChange event opens DlgTipWait and calls
 * MainTaskData.RequestMainTaskData; the MainTaskDataResponse event then rebuilds the rows.
 * MainTaskRewardResponse refreshes the rows and opens DlgGetReward with the received list.
 * MainTaskMark's BMark is true from OnOpen until CloseButton.
 */
using System.Collections.Generic;

public class MainTaskPanel : UIDialog {
    //滚动条Panel
    public UIPanel m_scrollPanel;

    //Grid
    public UIGrid m_grid;

    //预制体
    UnityEngine.GameObject m_itemPrefab;

    //实例化
    List<TaskItem> m_taskInstances;

    //初始化
    public override void Init() {
        m_itemPrefab = (UnityEngine.GameObject)UnityEngine.Resources.Load("UIs/Task/TaskItem");
        m_taskInstances = new List<TaskItem>();

        // TaskChange does not redraw directly; it only starts a new request, whose response
        // reaches RequestDataHandle.
        AddEventHandler(TaskEvent.TaskChange.ToString(), OnRequesetData);
        AddEventHandler(TaskEvent.MainTaskRewardResponse.ToString(), MainTaskRewardHandle);
        AddEventHandler(TaskEvent.MainTaskDataResponse.ToString(), RequestDataHandle);
    }

    //关闭
    public void CloseButton() {
        MainTaskMark.GetInstance().BMark = false;
        CloseWindow();
    }

    protected override void OnOpen(params object[] args) {
        Singleton<UIWindowManager>.Instance.worldUIInstance.RecoveryResourceBar();
        OnRequesetData();
        MainTaskMark.GetInstance().BMark = true;
    }


    protected override void OnFocusIn() {
        Singleton<UIWindowManager>.Instance.worldUIInstance.RecoveryResourceBar();

        // The grid's parent holds the UIScrollView, and resetting it on every refocus keeps the
        // list from staying shifted.
        m_grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    protected override void OnClose() {
        Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(ResourceType.None);
        base.OnClose();
    }

    void OnRequesetData(params object[] args) {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        MainTaskData.RequestMainTaskData();
    }

    //请求数据回调
    void RequestDataHandle(params object[] args) {
        RefreshPanel();
    }

    //刷新Panel
    void RefreshPanel() {
        //刷新UI的深度
        m_scrollPanel.depth = myPanel.depth + 1;

        MainTaskData mainTaskData = Singleton<DataManager>.Instance.getData<MainTaskData>();
        // Sorting runs before filling, so row order follows MainTaskDataSort; rows keep their
        // TaskItem but are reinitialised with whatever entry lands at their index.
        MainTaskData.MainTaskDataSort();
        // Grows the pool when the list is longer. The growing branch also reactivates rows hidden
        // by an earlier, shorter refresh.
        if (mainTaskData.TaskDataList.Count > m_taskInstances.Count) {
            for (int i = 0; i < mainTaskData.TaskDataList.Count; i++) {
                if (i < m_taskInstances.Count) {
                    m_taskInstances[i].gameObject.SetActive(true);
                    TaskItem taskObj = m_taskInstances[i].GetComponent<TaskItem>();
                    taskObj.Init(mainTaskData.TaskDataList[i], TaskType.MainTask);
                }
                else {
                    UnityEngine.GameObject taskInstance = NGUITools.AddChild(m_grid.gameObject, m_itemPrefab);
                    TaskItem taskObj = taskInstance.GetComponent<TaskItem>();
                    taskObj.Init(mainTaskData.TaskDataList[i], TaskType.MainTask);
                    m_taskInstances.Add(taskObj);
                }
            }
        }
        else {
            // Example: 4 rows and 4 tasks take this branch and all four are reinitialised; with 4
            // rows and 1 task, rows 1 to 3 are hidden.
            for (int i = 0; i < m_taskInstances.Count; i++) {
                if (i < mainTaskData.TaskDataList.Count) {
                    m_taskInstances[i].gameObject.SetActive(true);
                    TaskItem taskObj = m_taskInstances[i].GetComponent<TaskItem>();
                    taskObj.Init(mainTaskData.TaskDataList[i], TaskType.MainTask);
                }
                else {
                    m_taskInstances[i].gameObject.SetActive(false);
                }
            }
        }

        // Runs after every refresh so that a changed row count is laid out and the view starts at
        // its beginning.
        m_grid.Reposition();
        m_scrollPanel.GetComponent<UIScrollView>().ResetPosition();
    }

    void MainTaskRewardHandle(params object[] args) {
        RefreshPanel();

        // The cast needs a MainTaskRewardData in args[0]; its TaskRewardList is passed on as
        // ResourceData rewards.
        MainTaskRewardData mainTaskRewardData = (MainTaskRewardData)args[0];
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgGetReward, new object[] {
            RewardDataType.ResourceData,
            mainTaskRewardData.TaskRewardList
        });
    }
}
