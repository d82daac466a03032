/// <summary>
/// 邀请码奖励
/// </summary>
public class InviteCodeRewardDataStore : BaseDataStore<InviteCodeRewardMetadata>
{
    #region base reset
    protected override string getKey(InviteCodeRewardMetadata pMetadata)
    {
        // invitationCodeID is the key that getDataByID rebuilds from its int argument.
        return pMetadata.invitationCodeID.ToString();
    }
    #endregion

    #region static
    /// <summary>
    /// 根据ＩＤ，获取兑换码
    /// </summary>
    /// <param name="pCodeId"></param>
    /// <returns></returns>
    public static InviteCodeRewardMetadata getDataByID(int pCodeId)
    {
        InviteCodeRewardDataStore vStore = Singleton<DataManager>.Instance.getDataStore<InviteCodeRewardDataStore>();
        if (vStore != null)
        {
            // Null when the store is missing or no reward row has that ID.
            BaseMetadata vMetadata = vStore.getMetadataWithKey(pCodeId.ToString());
            if (vMetadata != null)
            {
                return vMetadata as InviteCodeRewardMetadata;
            }
        }
        return null;
    }
    #endregion
}
