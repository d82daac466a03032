/// <summary>
/// Lazily creates one shared BagMark holding a single flag; its public constructor still allows
/// separate instances.
/// </summary>
public class BagMark
{
    public bool BMark;
    private static BagMark mInstance;
    public BagMark() { }
    public static BagMark GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new BagMark();
        }
        return mInstance;
    }
}
