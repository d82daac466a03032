/// <summary>
/// 引导步骤
/// </summary>
public class GuideStepDataStore : BaseDataStore<GuideStepMetadata>
{
    #region base reset
    protected override string getKey(GuideStepMetadata pMetadata)
    {
        // Keyed by guideStepID, which getGuideMetadata matches by converting its int the same way.
        return pMetadata.guideStepID.ToString();
    }
    #endregion

    #region static

    public static GuideStepMetadata getGuideMetadata(int id)
    {
        GuideStepDataStore vStore = Singleton<DataManager>.Instance.getDataStore<GuideStepDataStore>();
        if (vStore != null)
        {
            BaseMetadata vMetadata = vStore.getMetadataWithKey(id.ToString());
            if (vMetadata != null)
            {
                return vMetadata as GuideStepMetadata;
            }
        }
        return null;
    }

    public static int[] guideStepPosition(GuideStepMetadata pMeta)
    {
        
        // Multiplying by 1f forces float division. For example, a 1920x1080 screen gives about
        // 1.78.
        float vRate = UnityEngine.Screen.width * 1f / UnityEngine.Screen.height;
        // Screens wider than the split ratio use guideStepLocation. Screens with an equal or
        // narrower ratio use guideStepLocation2.
        if (vRate > UsefulMath.getSplitRatio())
        {
            return pMeta.guideStepLocation;
        }
        else
        {
            return pMeta.guideStepLocation2;
        }
    }
    #endregion
}
