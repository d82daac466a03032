/// <summary>
/// Keeps a boolean flag, BMark, on a shared instance that GetInstance creates on first use.
/// </summary>
public class TimeCrackMark
{
    public bool BMark;
    private static TimeCrackMark mInstance;
    public TimeCrackMark() 
    {
        
    }
    public static TimeCrackMark GetInstance()
    {
        // Later calls reuse the stored instance, so they all see the same BMark, which starts
        // false.
        if (mInstance == null)
        {
            mInstance = new TimeCrackMark();
        }
        return mInstance;
    }
}
