/// <summary>
/// Lazily creates one shared HeroMainPanelMark whose flag, hero list position and page index
/// persist between uses.
/// </summary>
public class HeroMainPanelMark
{
    public bool BMark;

    public int HeroListPos;

    public int Page;

    private static HeroMainPanelMark mInstance;
    public HeroMainPanelMark() 
    {
    }
    public static HeroMainPanelMark GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new HeroMainPanelMark();
        }
        return mInstance;
    }
}
