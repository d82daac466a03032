/// <summary>
/// Hands out one lazily created shared StageMapMark whose flag persists until something resets it.
/// </summary>
public class StageMapMark
{
    public bool BMark;
    private static StageMapMark mInstance;
    public StageMapMark() { }
    public static StageMapMark GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new StageMapMark();
        }
        return mInstance;
    }
}
