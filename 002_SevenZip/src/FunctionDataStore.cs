/// <summary>
/// 功能开关
/// </summary>
public class FunctionDataStore : BaseDataStore<FunctionMetadata>
{
    #region base reset
    /// <summary>
    /// Rows are indexed by the string form of uiID, so every static lookup below converts its int
    /// ID with ToString to match this key.
    /// </summary>
    protected override string getKey(FunctionMetadata pMetadata)
    {
        return pMetadata.uiID.ToString();
    }
    #endregion

    #region static

    /// <summary>
    /// 得到功能开关的元数据
    /// </summary>
    /// <param name="pFunctionID">功能ＩＤ</param>
    /// <returns></returns>
    public static FunctionMetadata getFunctionMetadata(int pFunctionID)
    {
        // A missing store and a missing row both end in null, so callers must check the result.
        FunctionDataStore vStore = Singleton<DataManager>.Instance.getDataStore<FunctionDataStore>();
        if (vStore != null)
        {
            BaseMetadata vMetadata = vStore.getMetadataWithKey(pFunctionID.ToString());
            if (vMetadata != null)
            {
                return vMetadata as FunctionMetadata;
            }
        }
        return null;
    }

    /// <summary>
    /// 功能是否开启
    /// </summary>
    /// <param name="pFunctionID">功能ＩＤ</param>
    /// <param name="pCurrentLevel">当前玩家等级</param>
    /// <param name="pMsg">不开启显示提示</param>
    /// <returns></returns>
    public static bool isFunctionOpen(int pFunctionID, int pCurrentLevel, out string pMsg)
    {
        FunctionMetadata vMeta = FunctionDataStore.getFunctionMetadata(pFunctionID);
        // The generic not-open message is set before any check, so every false return, including a
        // missing row, leaves pMsg filled.
        pMsg = Localization.Get("FunctionNotOpen");
        
        // A negative openLevel marks the function as unavailable at any player level.
        if (vMeta != null && vMeta.openLevel >= 0)
        {
            if (pCurrentLevel < vMeta.openLevel)
            {
                // The message holds the localized function name, prefixed with the literal
                // "[FFFF00]" markup, and the required level. For example, openLevel 20 at player
                // level 15 returns false with this text.
                pMsg = string.Format(Localization.Get("FunctionNotOpen_Level"), "[FFFF00]" + Localization.Get(vMeta.uiNameID.ToString()), vMeta.openLevel);
                return false;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 判断功能是否开启
    /// </summary>
    /// <param name="pFunctionID"></param>
    /// <returns></returns>
    public static bool isFunctionOpen(int pFunctionID)
    {
        // Unlike the overload above, no level is compared: any row with openLevel zero or higher
        // counts as open.
        FunctionMetadata vMeta = FunctionDataStore.getFunctionMetadata(pFunctionID);
        if (vMeta != null && vMeta.openLevel >= 0)
        {
            return true;
        }
        return false;
    }
    #endregion
}
