/// <summary>
/// Hands out one lazily created shared MainTreeMark whose flag persists until something resets it.
/// </summary>
public class MainTreeMark
{
    public bool BMark;
    private static MainTreeMark mInstance;
    public MainTreeMark() { }
    public static MainTreeMark GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new MainTreeMark();
        }
        return mInstance;
    }
}
