/// <summary>
/// Hands out one lazily created shared BurningMark whose flag persists until something resets it.
/// </summary>
public class BurningMark
{
    public bool BMark;
    private static BurningMark mInstance;
    public BurningMark() { }
    public static BurningMark GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new BurningMark();
        }
        return mInstance;
    }
}
