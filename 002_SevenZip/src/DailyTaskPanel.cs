/*
 * Shows the daily task list as reusable TaskItem rows in a scrolling grid. Init loads the row
 * prefab and subscribes to three task events. OnOpen and any TaskChange event open the DlgTipWait
 * window and ask DailyTaskData for fresh data, and only the data response triggers RefreshPanel.
 * The reward response also refreshes, then opens DlgGetReward with the reward list. Rows are never
 * destroyed: RefreshPanel either grows the pool or hides the surplus rows.
 */
using System.Collections.Generic;

public class DailyTaskPanel : UIDialog {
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

        // TaskChange does not redraw by itself; it only starts a new request, and the rows are
        // redrawn when DailyTaskDataRespose arrives.
        AddEventHandler(TaskEvent.TaskChange.ToString(), RequestData);
        AddEventHandler(TaskEvent.DailyTaskRewardResponse.ToString(), DialyTaskRewardHandle);
        AddEventHandler(TaskEvent.DailyTaskDataRespose.ToString(), RequestDataHandle);
    }

    //关闭按钮
    public void CloseButton() {
        // BMark is set true in OnOpen and cleared only here; OnClose leaves it as it is.
        DailyTaskMark.GetInstance().BMark = false;
        CloseWindow();
    }

    protected override void OnOpen(params object[] args) {
        Singleton<UIWindowManager>.Instance.worldUIInstance.RecoveryResourceBar();

        RequestData();
        DailyTaskMark.GetInstance().BMark = true;
    }

    protected override void OnFocusIn() {
        Singleton<UIWindowManager>.Instance.worldUIInstance.RecoveryResourceBar();

        //Grid.parent 是UIScrollView 为了ResetPosition而做，否则出现移位情况
        m_grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    protected override void OnClose() {
        Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(ResourceType.None);
        base.OnClose();
    }

    //请求数据
    void RequestData(params object[] args) {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        DailyTaskData.RequestDailyTaskData();
    }

    //请求数据回调
    void RequestDataHandle(params object[] args) {
        RefreshPanel();
    }

    //刷新Panel
    void RefreshPanel() {
        //刷新UI的深度
        m_scrollPanel.depth =myPanel.depth + 1;

        DailyTaskData dailyTaskData = Singleton<DataManager>.Instance.getData<DailyTaskData>();
        // Sorting runs before the rows are filled, so row i shows entry i of the sorted list.
        DailyTaskData.TaskDataListSort();
        // Grows the pool when the list is longer. The growing branch also reactivates rows hidden
        // by an earlier, shorter refresh.
        if (dailyTaskData.TaskDataList.Count > m_taskInstances.Count) {
            for (int i = 0; i < dailyTaskData.TaskDataList.Count; i++) {
                if (i < m_taskInstances.Count) {
                    m_taskInstances[i].gameObject.SetActive(true);
                    TaskItem taskObj = m_taskInstances[i].GetComponent<TaskItem>();
                    taskObj.Init(dailyTaskData.TaskDataList[i], TaskType.DailyTask);
                }
                else {
                    UnityEngine.GameObject taskInstance = NGUITools.AddChild(m_grid.gameObject, m_itemPrefab);
                    TaskItem taskObj = taskInstance.GetComponent<TaskItem>();
                    taskObj.Init(dailyTaskData.TaskDataList[i], TaskType.DailyTask);
                    m_taskInstances.Add(taskObj);
                }
            }
        }
        else {
            // The pool is at least as long as the list here: with 5 rows and 3 tasks, rows 0 to 2
            // are reinitialised and rows 3 and 4 are only hidden.
            for (int i = 0; i < m_taskInstances.Count; i++) {
                if (i < dailyTaskData.TaskDataList.Count) {
                    m_taskInstances[i].gameObject.SetActive(true);
                    TaskItem taskObj = m_taskInstances[i].GetComponent<TaskItem>();
                    taskObj.Init(dailyTaskData.TaskDataList[i], TaskType.DailyTask);
                }
                else {
                    m_taskInstances[i].gameObject.SetActive(false);
                }
            }
        }


        // Layout is redone after rows were added, shown or hidden, and then the scroll view is
        // moved back to its start.
        m_grid.Reposition();
        m_scrollPanel.GetComponent<UIScrollView>().ResetPosition();
    }

    //领取任务的回调
    void DialyTaskRewardHandle(params object[] args) {
        RefreshPanel();

        // RefreshPanel uses the data already held; args[0] must be a DailyTaskRewardData or this
        // cast throws.
        DailyTaskRewardData dailyTaskRewardData = (DailyTaskRewardData)args[0];
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgGetReward, new object[] {
              RewardDataType.ResourceData,
              dailyTaskRewardData.TaskRewardList
        });
    }
}
