/// <summary>
/// Task event kinds and the two task types, numbered from zero.
/// </summary>
public enum TaskEvent
{
    TaskChange,
    DailyTaskRewardResponse,
    DailyTaskDataRespose,
    MainTaskRewardResponse,
    MainTaskDataResponse
}

public enum TaskType
{
    DailyTask,
    MainTask
}
