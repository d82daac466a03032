/*
 * Fills the player's portrait, name, level and VIP level from PlayerDetailData and VIPData, and
 * sets the level bar to the progress made within the current level.
 */
using UnityEngine;

public class MyHeadIconGroup : MonoBehaviour {

    public UITexture HeadIcon;

    public UILabel NameLabel;

    public UILabel LevelLabel;

    public UILabel VIPLabel;

    public UIProgressBar LevelBar;

    public void Init()
    {
        PlayerDetailData pd = Singleton<DataManager>.Instance.getData<PlayerDetailData>();
        HeadIcon.mainTexture = ResourceLoader.loadHeroIcon(pd.playerIcon);
        NameLabel.text = pd.playerName;
        LevelLabel.text = Tools.ToLevelString(pd.level);
        VIPLabel.text = "VIP" + Singleton<DataManager>.Instance.getData<VIPData>().vipInfo.vipLevel.ToString();
        long nextExp = 0;
        PlayerExpDataStore.getLevelAndLeftExpByExp(pd.exp, out nextExp);
        long total = PlayerExpDataStore.getRequiredExpOfLevel(pd.level);
        // The out value of the exp lookup divided by the exp required for the level: 300 of 1200
        // gives 0.25.
        LevelBar.value = (float)nextExp / (float)total;
        VIPDataStore.getVIPMetadata(pd.level);
    }
}
