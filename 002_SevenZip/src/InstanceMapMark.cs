/// <summary>
/// Lazily creates one shared InstanceMapMark whose flag, instance type and chapter index persist
/// between uses.
/// </summary>
public class InstanceMapMark
{
    public bool BMark;
    public InstanceType mInstanceType;

    public int ChapterIndex;
    private static InstanceMapMark mInstance;
    public InstanceMapMark() { }
    public static InstanceMapMark GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new InstanceMapMark();
        }
        return mInstance;
    }
}
