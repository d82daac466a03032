/// <summary>
/// Hands out one lazily created shared MainTaskMark whose flag persists until something resets it.
/// </summary>
public class MainTaskMark
{
    public bool BMark;
    private static MainTaskMark mInstance;
    public MainTaskMark() { }
    public static MainTaskMark GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new MainTaskMark();
        }
        return mInstance;
    }
}
