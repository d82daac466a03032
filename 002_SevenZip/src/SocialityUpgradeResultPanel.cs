/*
 * Shows the guild's level change after an upgrade and plays a card effect until the panel is
 * closed. It reads the current level from SocialityInfoData, shows the previous level as that
 * value minus one, and takes the description from the upgrade metadata for the current level.
 */
using UnityEngine;

public class SocialityUpgradeResultPanel : UIWindow
{
    public UILabel mLev1;
    public UILabel mLev2;
    public UILabel mContent;

    protected override void OnOpen(params object[] args)
    {
        // The description stays hidden unless the info data and the metadata for the current level
        // are both found.
        mContent.gameObject.SetActive(false);
        SocialityInfoData info = Singleton<DataManager>.Instance.getData<SocialityInfoData>();
        if (info != null)
        {
            // A guild now at level 5 shows "Lv. 4" and "Lv. 5".
            mLev1.text = string.Format("Lv. {0}", info.level - 1);
            mLev2.text = string.Format("Lv. {0}", info.level);
            SocialityUpgradeMetadata metadata = SocialityUpgradeDataStore.getDataById(info.level);
            if (null != metadata)
            {
                mContent.gameObject.SetActive(true);
                mContent.text = Localization.Get(metadata.guildLvDescriptionID.ToString());
            }
        }
        Singleton<UIEffectMgr>.Instance.PlayEffect(EffType.CardEff);
    }

    public void OnClickClose()
    {
        CloseWindow();
        Singleton<UIEffectMgr>.Instance.StopEffect(EffType.CardEff);
    }
}
