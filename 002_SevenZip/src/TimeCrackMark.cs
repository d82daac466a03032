public class TimeCrackMark
{
    /// <summary>
    /// This flag lives on each TimeCrackMark object that callers create with new.
    /// </summary>
    public bool BMark;
    private static HeroInfoGainMark mInstance;
    public TimeCrackMark() 
    {
        
    }
    public static HeroInfoGainMark GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new HeroInfoGainMark();
        }
        return mInstance;
    }
}
