/*
 * Handles daily and main task responses. The list handlers close the wait dialog, replace the
 * stored task data in DataManager and raise a response event. The reward handlers store the reward
 * object and refresh the stored task list from it. They apply the rewards to player resources and
 * then pass the reward object to listeners as an event argument.
 */
using UnityEngine;

public class DailyTaskDataHandle : BaseDataHandler
{
    public DailyTaskDataHandle()
    {
    }
    protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);

        DailyTaskData onDailyTaskData = DailyTaskData.parseDailyTaskData(pJsonNode);
        Singleton<DataManager>.Instance.setData<DailyTaskData>(onDailyTaskData);
        // RaiseEvent runs after setData, so listeners that read DailyTaskData get the new list.
        RaiseEvent(TaskEvent.DailyTaskDataRespose.ToString());
    }
}

public class DailyTaskRewardDataHandle : BaseDataHandler
{
    public DailyTaskRewardDataHandle()
    {
    }

    protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);

        DailyTaskRewardData onDailyTaskRewardData = DailyTaskRewardData.parseDailyTaskData(pJsonNode);
        Singleton<DataManager>.Instance.setData<DailyTaskRewardData>(onDailyTaskRewardData);
        // The task list is refreshed from the reward response and the rewards are applied before
        // the event fires. Listeners therefore see both in their new state.
        DailyTaskData.UpdateTaskDataList(onDailyTaskRewardData.TaskDataList);
        ResourceData.updateResourceData(onDailyTaskRewardData.TaskRewardList);
        
        // The reward data is passed as the first event argument, so listeners can use it without
        // looking it up in DataManager.
        RaiseEvent(TaskEvent.DailyTaskRewardResponse.ToString(), new object[] {onDailyTaskRewardData});
    }
}

public class MainTaskDataHandle : BaseDataHandler
{
    public MainTaskDataHandle()
    {

    }
    protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);

        MainTaskData onMainTaskData = MainTaskData.parseMainTaskData(pJsonNode);
        Singleton<DataManager>.Instance.setData<MainTaskData>(onMainTaskData);
        RaiseEvent(TaskEvent.MainTaskDataResponse.ToString());
    }
}

public class MainTaskRewardDataHandle : BaseDataHandler
{
    public MainTaskRewardDataHandle()
    {
    }

    protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
    {
        MainTaskRewardData onMainTaskRewardData = MainTaskRewardData.parseMainTaskData(pJsonNode);
        Singleton<DataManager>.Instance.setData<MainTaskRewardData>(onMainTaskRewardData);
        // Same order as the daily reward path: store, refresh tasks through UpateMainTaskData,
        // apply rewards, then raise the event with the reward object.
        MainTaskData.UpateMainTaskData(onMainTaskRewardData.TaskDataList);
        ResourceData.updateResourceData(onMainTaskRewardData.TaskRewardList);
        
        RaiseEvent(TaskEvent.MainTaskRewardResponse.ToString(), new object[] { onMainTaskRewardData });
    }
}
