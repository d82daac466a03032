/// <summary>
/// Holds the SweptStageData passed to the constructor in a public field.
/// </summary>
public class SweptResultUIData
{
    public SweptStageData mSweptStageData;
    public SweptResultUIData(SweptStageData pData)
    {
        mSweptStageData = pData;
    }
}
