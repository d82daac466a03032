/// <summary>
/// 战队BOSS
/// </summary>
public class GuildBossConfigDataStore : BaseDataStore<GuildBossConfigMetadata>
{
    #region base reset
    
    protected override string getKey(GuildBossConfigMetadata pMetadata)
    {
        // Rows are keyed by iD, so the lookups by guild level and by slot below cannot use the key
        // and scan all rows instead.
        return pMetadata.iD.ToString();
    }
    #endregion

    #region static
    /// <summary>
    /// 根据公会等级，获取某一Boss
    /// </summary>
    /// <param name="pLevel"></param>
    /// <returns></returns>
    public static GuildBossConfigMetadata getDataByGuildLevel(int pLevel)
    {
        GuildBossConfigDataStore vStore = Singleton<DataManager>.Instance.getDataStore<GuildBossConfigDataStore>();
        if (vStore != null)
        {
            // Find returns the first row in getAll order whose guildLevel matches, or null when
            // none does.
            BaseMetadata vMetadata = vStore.getAll().Find(delegate(GuildBossConfigMetadata obj)
            {
                return obj.guildLevel == pLevel;
            }
            );
            if (vMetadata != null)
            {
                return vMetadata as GuildBossConfigMetadata;
            }
        }
        return null;
    }

    /// <summary>
    /// 获取某一格子的槽位
    /// </summary>
    /// <param name="pSlotIndex">格子ＩＤ</param>
    /// <returns>槽位等级</returns>
    public static int getSlotOpenLevel(int pSlotIndex)
    {
        // Stays -1 when no row holds the requested slot.
        int vLevel = -1;
        GuildBossConfigDataStore vStore = Singleton<DataManager>.Instance.getDataStore<GuildBossConfigDataStore>();
        for (int i = 0; i < vStore.getAll().Count; i++)
        {
            GuildBossConfigMetadata vMeta = vStore.getAll()[i];
            // pSlotIndex counts from zero while bossHoldNumber counts from one. Slot index 2
            // matches the row with bossHoldNumber 3, and the first such row's guildLevel is the
            // level that opens the slot.
            if (vMeta.bossHoldNumber == (pSlotIndex + 1))
            {
                vLevel = vMeta.guildLevel;
                break;
            }
        }
        return vLevel;
    }
    #endregion
}
