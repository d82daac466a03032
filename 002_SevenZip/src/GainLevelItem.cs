/*
 * Fills one row of a list of places to obtain something, driven by a single id, and reports a
 * click with that id. The id range picks the data source: 1–999 are feature entries, 1001–2999 are
 * stage levels looked up with split, and ids above 3000 are levels looked up without split. For
 * battle levels, Init runs a chain of unlock checks and stops at the first failure with red
 * "NotOpen" or "NotDownLoad" text. When every check passes, it shows the remaining attempts out of
 * the allowed count.
 */
using UnityEngine;
using System;

public class GainLevelItem : MonoBehaviour {

    public UILabel CheckPointName;
    public UILabel StrongPointName;
    public UILabel Progress;
    public UILabel HardLevel;
    public UISprite miniPic;

    private BattleFightMetadata mBattleFightMetadata;
    private BattleLevelMetadata mBattleLevelMetadata;
    private BattleChapterMetadata mBattleChapterMetadata;
    /// <summary>
    /// Listeners get the level id. If none is set, a click does nothing.
    /// </summary>
    public EventWithOneArg<int> OnClickEvent;
    private int mLevelId;

    public void Init(int LevelId)
    {
        mLevelId = LevelId;
        // Ids of 0 or below, exactly 1000 and exactly 3000 match no branch. They store the id and
        // leave all labels unchanged.
        if (LevelId>0 && LevelId<1000)
        {
            FunctionMetadata functionMeta = FunctionDataStore.getFunctionMetadata(mLevelId);
            miniPic.spriteName = functionMeta.linkPicture; 
            CheckPointName.text = Localization.Get(functionMeta.uiNameID.ToString());
            StrongPointName.text = string.Empty;
            HardLevel.text = string.Empty;
            Progress.text = string.Empty;
            // Ids 64–73 need a guild; a negative guildID shows "NotJoin". A closed feature below
            // then overwrites that text with "NotOpen".
            if (LevelId >= 64 & LevelId <= 73 && PlayerDetailData.getCurrent().guildID < 0)
            {
                Progress.color = Color.red;
                Progress.text = Localization.Get("NotJoin");
            }
            string tipContentKey = string.Empty;
            bool isfunctionOpen = FunctionDataStore.isFunctionOpen(mLevelId, PlayerDetailData.getCurrent().level, out  tipContentKey);
            if(!isfunctionOpen)
            {
                Progress.color = Color.red;
                Progress.text = Localization.Get("NotOpen");
            }
        }
        else if(LevelId>1000 && LevelId<3000)
        {
            
            mBattleLevelMetadata = BattleLevelDataStore.getLevelMetadataWithId(LevelId);
            mBattleChapterMetadata = BattleChapterDataStore.getChapterMetadata(mBattleLevelMetadata.setMap);
            // The fight data is taken from the last id in the level's chapterID array, and its
            // challengeNumber sets the attempt count.
            mBattleFightMetadata = BattleFightDataStore.getFightMetadataWithId(mBattleLevelMetadata.chapterID[mBattleLevelMetadata.chapterID.Length - 1]);

            miniPic.spriteName = mBattleChapterMetadata.mapPicture + "_mini";
            CheckPointName.text = Localization.Get(mBattleChapterMetadata.mapNameid.ToString());
            StrongPointName.text = mBattleLevelMetadata.levelName+"  "+Localization.Get(mBattleFightMetadata.chapterNameID.ToString());
            // The level's own id band chooses the label: 1001–1999 is Normal and 2001–2999 is
            // Elite.
            if (mBattleLevelMetadata.levelID > 1000 && mBattleLevelMetadata.levelID < 2000)
            {
                HardLevel.text = Localization.Get("Normal");
            }
            else if(mBattleLevelMetadata.levelID>2000 && mBattleLevelMetadata.levelID<3000)
            {
                HardLevel.text = Localization.Get("Elite");
                string tipContentKey = string.Empty;
                // Elite levels also require function 28 to be open for the player's level.
                bool isfunctionOpen = FunctionDataStore.isFunctionOpen(28, PlayerDetailData.getCurrent().level, out  tipContentKey);
                if (!isfunctionOpen)
                {
                    Progress.color = Color.red;
                    Progress.text = Localization.Get("NotOpen");
                    return;
                }
            }
            

            // The chapter's openLevel is checked against the player's level before any saved stage
            // data is read.
            if (PlayerDetailData.getCurrent().level < mBattleChapterMetadata.openLevel)
            {
                Progress.color = Color.red;
                Progress.text = Localization.Get("NotOpen");
                return;
            }

            // No saved record for the level is treated as not open.
            StageLevelData levelData = Singleton<DataManager>.Instance.getData<StageData>().getLevelDataWithSplit(LevelId);
            if (levelData == null)
            {
                Progress.color = Color.red;
                Progress.text = Localization.Get("NotOpen");
                return;
            }

            // Integer division maps two map ids to one chapter: mapId 5 and mapId 6 both give 3.
            // If that chapter is past the last downloaded one, the row shows "NotDownLoad".
            if ((mBattleChapterMetadata.mapId+1)/2 > Singleton<DownloadManager>.Instance.GetLastOwnedChapterID())
            {
                Progress.color = Color.red;
                Progress.text = Localization.Get("NotDownLoad");
                return;
            }

            // Remaining attempts are challengeNumber minus fightCount. With 3 allowed and 1
            // fought, the text is a green "(2/3)"; after 3 fights it is a red "(0/3)".
            if (levelData.fightCount < mBattleFightMetadata.challengeNumber)
            {
                Progress.color = Color.green;
                Progress.text = string.Format("({0}/{1})", mBattleFightMetadata.challengeNumber - levelData.fightCount, mBattleFightMetadata.challengeNumber);
            }
            else
            {
                Progress.color = Color.red;
                Progress.text = string.Format("({0}/{1})", mBattleFightMetadata.challengeNumber - levelData.fightCount, mBattleFightMetadata.challengeNumber);
            }
        }
        else if (LevelId > 3000)
        {
            mBattleLevelMetadata = BattleLevelDataStore.getLevelMetadataWithId(LevelId);
            mBattleChapterMetadata = BattleChapterDataStore.getChapterMetadata(mBattleLevelMetadata.setMap);
            mBattleFightMetadata = BattleFightDataStore.getFightMetadataWithId( mBattleLevelMetadata.chapterID[mBattleLevelMetadata.chapterID.Length - 1]);

            miniPic.spriteName = mBattleChapterMetadata.mapPicture + "_mini";
            CheckPointName.text = Localization.Get(mBattleChapterMetadata.mapNameid.ToString());
            // These levels show a localized name from levelNameID, not the raw levelName used for
            // split levels.
            StrongPointName.text = Localization.Get(mBattleLevelMetadata.levelNameID.ToString());
            HardLevel.text = string.Empty;
            // The map id picks the gating function: maps 33–35 use 13, maps 36–37 use 3. Any other
            // map passes 0 to isFunctionOpen.
            int moduleId = 0;
            if (mBattleChapterMetadata.mapId >= 33 && mBattleChapterMetadata.mapId <= 35)
            {
                moduleId = 13;
            }
            else if (mBattleChapterMetadata.mapId >= 36 && mBattleChapterMetadata.mapId <= 37)
            {
                moduleId = 3;
            }

            string  tipContentKey = string.Empty;
            bool isfunctionOpen = FunctionDataStore.isFunctionOpen(moduleId, PlayerDetailData.getCurrent().level, out  tipContentKey);
            if (!isfunctionOpen)
            {
                Progress.color = Color.red;
                Progress.text = Localization.Get("NotOpen");
                return;
            }

            // Level-specific unlock: the level's own levelOpenLevel is used here, not the
            // chapter's openLevel.
            if (PlayerDetailData.getCurrent().level < mBattleLevelMetadata.levelOpenLevel)
            {
                Progress.color = Color.red;
                Progress.text = Localization.Get("NotOpen");
                return;
            }

            // Looked up without split, unlike the 1001–2999 branch.
            StageLevelData levelData = Singleton<DataManager>.Instance.getData<StageData>().getLevelDataWithoutSplit(LevelId);
            if (levelData == null)
            {
                Progress.color = Color.red;
                Progress.text = Localization.Get("NotOpen");
                return;
            }

            if (levelData.fightCount < mBattleFightMetadata.challengeNumber)
            {
                Progress.color = Color.green;
                Progress.text = string.Format("({0}/{1})", mBattleFightMetadata.challengeNumber - levelData.fightCount, mBattleFightMetadata.challengeNumber);
            }
            else
            {
                Progress.color = Color.red;
                Progress.text = string.Format("({0}/{1})", mBattleFightMetadata.challengeNumber - levelData.fightCount, mBattleFightMetadata.challengeNumber);
            }
        }
    }


    /// <summary>
    /// Button callback that forwards the stored id to OnClickEvent.
    /// </summary>
    public void OnLevelButton()
    {
        if (OnClickEvent != null)
        {
            OnClickEvent.Invoke(mLevelId);
        }
    }
	
}
