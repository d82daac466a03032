/// <summary>
/// Keeps one lazily created shared CompeteMark whose two flags, BMark and BRevengeBattle, persist
/// between uses.
/// </summary>
public class CompeteMark
{
    public bool BMark;
    public bool BRevengeBattle;
    private static CompeteMark mInstance;

    public CompeteMark() { }
    public static CompeteMark GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new CompeteMark();
        }
        return mInstance;
    }
}
