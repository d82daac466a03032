/*
 * Draws one level marker on the chapter map and opens its detail panel. SetLevelData must run
 * first: it stores the metadata, sets or hides the hero icon, and picks the fight metadata that
 * SetFightCount reads. The map cell then calls SetIsOpen and, for open levels, one of
 * SetFightCount, SetFightIndex or SetBossFight to choose which widgets show.
 */
using System.Collections.Generic;

public class UIStageMapPoint : UnityEngine.MonoBehaviour {
    public UITexture icon;
    public UISprite FrameSprite;
    public UnityEngine.GameObject progressObject;
    public UISprite[] progress;
    public UnityEngine.GameObject StarObject;
    public List<UISprite> Stars;
    public UILabel fightCount;
    public UnityEngine.GameObject BossFlag;
    public UIButton LevelButton;

    BattleLevelMetadata levelData;
    BattleFightMetadata fightMetadata;

    public void SetLevelData(BattleLevelMetadata data) {
        levelData = data;

        // Without hero data for heroID, the icon object is hidden rather than given a texture.
        if (HeroDataStore.getDataByHeroID(data.heroID) != null) {
            icon.mainTexture = ResourceLoader.loadHeroIcon(HeroDataStore.getIconOfAvatarIndex(HeroDataStore.getDataByHeroID(data.heroID), 0));
        }
        else {
            icon.gameObject.SetActive(false);
        }

        StageData stageData = Singleton<DataManager>.Instance.getData<StageData>();

        int splitId = -1;
        int index = 0;
        // Stops at the first chapterID equal to a current elite or normal fight id, or else at the
        // last one; splitId stays -1 only when chapterID is empty.
        for (int i = 0; i < levelData.chapterID.Length; ++i) {
            if (levelData.chapterID[i] == stageData.currentEliteFightId ||
                levelData.chapterID[i] == stageData.currentNormalFightId ||
                i == levelData.chapterID.Length - 1) {
                index = i + 1;
                splitId = levelData.chapterID[i];
                break;
            }
        }

        fightMetadata = BattleFightDataStore.getFightMetadataWithId(splitId);
    }

    public void SetIsOpen(bool isOpen) {
        FrameSprite.spriteName = isOpen ? "guanqiadituyangshi_background_touxiang" : "guanqiadituyangshi_background_touxiang_off";
        // Only the red channel changes, to 0 when locked and 1 when open; green, blue and alpha
        // are kept.
        icon.color = new UnityEngine.Color(isOpen ? 1 : 0, icon.color.g, icon.color.b, icon.color.a);
        progressObject.SetActive(false);
        fightCount.gameObject.SetActive(false);
        LevelButton.isEnabled = isOpen;
        StarObject.SetActive(false);
    }

    public void SetFightCount(int chaglleCount, int ratingCount) {
        progressObject.SetActive(false);
        fightCount.gameObject.SetActive(true);
        StarObject.SetActive(true);

        // Example: challengeNumber 5 with 2 attempts gives "3 / 5" in green, while zero or fewer
        // remaining shows red.
        int restCount = fightMetadata.challengeNumber - chaglleCount;
        fightCount.text = (restCount > 0) ? Tools.ChangeColor(string.Format("{0} / {1}", restCount, fightMetadata.challengeNumber), TextColor.Green) : Tools.ChangeColor(string.Format("{0} / {1}", restCount, fightMetadata.challengeNumber), TextColor.Red);

        for (int i = 0; i < 3; i++) {
            // There are three star slots; a rating of 2 shows the first two.
            Stars[i].gameObject.SetActive(i < ratingCount);
        }
    }

    public void OnDetail() {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.StageLevelPanel, new object[] {
            levelData
        });
    }


    /// <summary>
    /// 可以进军的关卡, 关卡进度
    /// </summary>
    public void SetFightIndex(int fightIndex) {
        progressObject.SetActive(true);
        fightCount.gameObject.SetActive(false);
        StarObject.SetActive(false);

        // Pips 0 to fightIndex are shown, so index 2 lights three of five; index 5 hides the whole
        // bar and shows BossFlag instead.
        for (int i = 0; i < 5; i++) {
            if (i <= fightIndex) {
                progress[i].gameObject.SetActive(true);
            }
            else {
                progress[i].gameObject.SetActive(false);
            }
        }

        progressObject.SetActive(fightIndex < 5);
        BossFlag.gameObject.SetActive(fightIndex == 5);
    }

    /// <summary>
    /// boss 关卡
    /// </summary>
    public void SetBossFight() {
        progressObject.SetActive(false);
        fightCount.gameObject.SetActive(false);

        for (int i = 0; i < 3; i++) {
            Stars[i].gameObject.SetActive(false);
        }

    }

}
