/// <summary>
/// Hands out one lazily created shared DailyTaskMark whose flag persists until something resets it.
/// </summary>
public class DailyTaskMark
{
    public bool BMark;
    private static DailyTaskMark mInstance;
    public DailyTaskMark() { }
    public static DailyTaskMark GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new DailyTaskMark();
        }
        return mInstance;
    }
}
