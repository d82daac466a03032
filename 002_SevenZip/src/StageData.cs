/*
 * Keeps the player's stage progress: chapters keyed by map ID, each holding per-level ratings and
 * counters, plus the current normal and elite fight IDs that mark how far each track has advanced.
 * ParseStageData builds this state from a server node. The Update methods and OpenNewFight then
 * merge later changes into the stored objects and raise NotifyManager events so listeners can
 * refresh. Fight and level metadata come from BattleFightDataStore and BattleLevelDataStore, and
 * whether a level's map number is odd or even decides its track. The static Request methods send
 * commands through NetworkManager.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class StageData : BaseData
{
	/// <summary>
	/// Derived in UpdateStageData as setMap / 2 + 1 from the current normal fight's level, so odd
	/// maps 1, 3 and 5 give 1, 2 and 3.
	/// </summary>
	public int openNormalChapterCount;
	/// <summary>
	/// Derived as setMap / 2 from the current elite fight's level, so even maps 2, 4 and 6 give 1,
	/// 2 and 3.
	/// </summary>
	public int openEliteChapterCount;
	/// <summary>
	/// Keyed by chapterId, which holds the map ID read from "mapId".
	/// </summary>
	public Dictionary<int, StageChapterData> allStageChapter;
	
	/// <summary>
	/// Starts at -1, so the first UpdateStageData call sees any real fight ID as a change and
	/// applies it.
	/// </summary>
	public int currentNormalFightId = -1;
	public int currentEliteFightId = -1;
	
	public StageData(){
	}
	
	public static StageData ParseStageData(JSONNode pJsonNode)
	{
		StageData tStageData = new StageData();
		tStageData.allStageChapter = new Dictionary<int, StageChapterData>();
		// Dictionary.Add throws if two chapters in mapDataList share a mapId.
		foreach (JSONNode chapter in pJsonNode["mapDataList"].AsArray) {
			StageChapterData chapterData = StageChapterData.parseStageData(chapter);
			tStageData.allStageChapter.Add(chapterData.chapterId, chapterData);
		}
		// normalLevel and eliteLevel are fight IDs, and each is accepted only if its level has the
		// matching level type.
		tStageData.UpdateStageData(pJsonNode["normalLevel"],pJsonNode["eliteLevel"]);
		
		return tStageData;
	}
	
	public StageChapterData getChapterDataWithMapId(int mapId){
		if (allStageChapter.ContainsKey(mapId)){
			return allStageChapter[mapId];
		}
		return null;
	}
	
	/// <summary>
	/// Returns a level only if it is not past the current fight on its track, by comparing the
	/// level ID with the current fight's belongLevel. For example, if the current normal fight
	/// belongs to level 1005, asking for level 1006 on a normal map returns null. It also returns
	/// null when that track's current fight has no metadata.
	/// </summary>
	public StageLevelData getLevelDataWithSplit(int levelId){
		BattleLevelMetadata tLevelData = BattleLevelDataStore.getLevelMetadataWithId(levelId);
		if (tLevelData == null) return null;
		int mapId = tLevelData.setMap;
		if (mapId % 2 == 1){ //mapId = 1,3,5 normalLevel
			BattleFightMetadata tFightData = BattleFightDataStore.getFightMetadataWithId(currentNormalFightId);
			if (tFightData == null) return null;
			if (levelId > tFightData.belongLevel) return null;
		} else { //mapId = 2,4,6 eliteLevel
			BattleFightMetadata tFightData = BattleFightDataStore.getFightMetadataWithId(currentEliteFightId);
			if (tFightData == null) return null;
			if (levelId > tFightData.belongLevel) return null;
		}
		
		StageChapterData tChapterData = getChapterDataWithMapId(mapId);
		if (tChapterData == null) return null;
		
		return tChapterData.getLevelWithID(levelId);
	}

	/// <summary>
	/// Uses the same lookup without the progress check, so any level stored in its map's chapter is
	/// returned.
	/// </summary>
	public StageLevelData getLevelDataWithoutSplit(int levelId){
		BattleLevelMetadata tLevelData = BattleLevelDataStore.getLevelMetadataWithId(levelId);
		if (tLevelData == null) return null;
		
		int mapId = tLevelData.setMap;
		StageChapterData tChapterData = getChapterDataWithMapId(mapId);
		if (tChapterData == null) return null;
		
		return tChapterData.getLevelWithID(levelId);
	}
	
	
	/// <summary>
	/// Returns the current fight of the track the given level belongs to, chosen by the parity of
	/// the level's map.
	/// </summary>
	public BattleFightMetadata GetCurrentFight(int pLevelID)
	{
		BattleLevelMetadata pLevelData =  BattleLevelDataStore.getLevelMetadataWithId(pLevelID);
		if (pLevelData.setMap % 2 == 1){
			return BattleFightDataStore.getFightMetadataWithId(currentNormalFightId);
		}else{
			return BattleFightDataStore.getFightMetadataWithId(currentEliteFightId);
		}
	}
	
	/// <summary>
	/// Takes the track from the map of the given fight's own level and returns that track's current
	/// fight, not the fight passed in. It returns null when the fight or its level metadata is
	/// missing.
	/// </summary>
	public BattleFightMetadata GetCurrentFight(BattleFightMetadata fight)
	{
		if (fight != null){
			BattleLevelMetadata tLevelData = BattleLevelDataStore.getLevelMetadataWithId(fight.belongLevel);
			if (tLevelData != null){			
				if (tLevelData.setMap % 2 == 1){
					return BattleFightDataStore.getFightMetadataWithId(currentNormalFightId);
				}else{
					return BattleFightDataStore.getFightMetadataWithId(currentEliteFightId);
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// Records an opened fight: it makes sure the fight's chapter and level entries exist, merges
	/// them into allStageChapter and advances the current fight of the level's track. It does
	/// nothing when the fight or its level metadata is unknown.
	/// </summary>
	public void OpenNewFight(int fightId)
	{
		// update fight
		BattleFightMetadata tFightData = BattleFightDataStore.getFightMetadataWithId(fightId);
		if (tFightData != null){
			BattleLevelMetadata tLevelData = BattleLevelDataStore.getLevelMetadataWithId(tFightData.belongLevel);
			if (tLevelData != null){
				// update level
				StageLevelData tStageLevelData = null;
				
				StageChapterData tStageChapterData = getChapterDataWithMapId(tLevelData.setMap);
				if (tStageChapterData != null){
					tStageLevelData = tStageChapterData.getLevelWithID(tLevelData.levelID);
				}else{
					// The new chapter is not stored yet; UpdateStageChapter below inserts it.
					tStageChapterData = new StageChapterData();
					tStageChapterData.rewardPhase = 0;
					tStageChapterData.chapterId = tLevelData.setMap;
					tStageChapterData.levels = new List<StageLevelData>();
				}
				
				if (tStageLevelData == null){
					// A newly opened level starts with zero rating and counters. When its chapter
					// already exists, the entry is appended directly to the stored list.
					tStageLevelData = new StageLevelData();
					tStageLevelData.levelId = tFightData.belongLevel;
					tStageLevelData.rating = 0;
					tStageLevelData.resetCount = 0;
					tStageLevelData.fightCount = 0;
					
					tStageChapterData.levels.Add(tStageLevelData);
				}
				
				// For an existing chapter this passes the stored object to itself, so each level
				// matches itself unchanged. For a new chapter it inserts the chapter.
				UpdateStageChapter(tStageChapterData);				
				
				// Only the track matching the level's type moves to fightId, and the other keeps
				// its value. A level of neither type changes nothing but still raises the update
				// event.
				if (BattleLevelDataStore.getLevelTypeWithId(tLevelData.levelID) == LevelType.LevelTypeNormal){						
					UpdateStageData(fightId , currentEliteFightId);
				}else if (BattleLevelDataStore.getLevelTypeWithId(tLevelData.levelID) == LevelType.LevelTypeElite){						
					UpdateStageData(currentNormalFightId, fightId);
				}else{						
					UpdateStageData(currentNormalFightId, currentEliteFightId);						
				}
			}
		}
	}
	
	/// <summary>
	/// Each side changes only when the ID differs from the current one, the fight and its level
	/// metadata exist, and the level type matches that side. The all-chapter event is raised on
	/// every call, even when nothing changed.
	/// </summary>
	public void UpdateStageData(int pCurNormalFightID, int pCurEliteFightId)
	{		
		if (currentNormalFightId != pCurNormalFightID){			
			BattleFightMetadata tFightData = BattleFightDataStore.getFightMetadataWithId(pCurNormalFightID);
			if (tFightData != null){
				BattleLevelMetadata tLevelData = BattleLevelDataStore.getLevelMetadataWithId(tFightData.belongLevel);		
				if (tLevelData != null && BattleLevelDataStore.getLevelTypeWithId(tFightData.belongLevel) == LevelType.LevelTypeNormal){	
				 	currentNormalFightId = pCurNormalFightID;		
					// Integer division: a fight on map 5 gives 5 / 2 + 1 = 3 open normal chapters.
					openNormalChapterCount = tLevelData.setMap / 2 + 1;                              	
				}
			}
		}		
        if (currentEliteFightId != pCurEliteFightId)
        {
            BattleFightMetadata tFightData = BattleFightDataStore.getFightMetadataWithId(pCurEliteFightId);
			if (tFightData != null){
            	BattleLevelMetadata tLevelData = BattleLevelDataStore.getLevelMetadataWithId(tFightData.belongLevel);			
            	if (tLevelData != null && BattleLevelDataStore.getLevelTypeWithId(tFightData.belongLevel) == LevelType.LevelTypeElite)
            	{
					currentEliteFightId = pCurEliteFightId;
            		// A fight on map 4 gives 4 / 2 = 2 open elite chapters.
            		openEliteChapterCount = tLevelData.setMap / 2;
            	}
			}
        }		
        NotifyManager.RaiseEvent(StageDataEvent.StageDataEventUpdateAllChapter.ToString());
	}
	
	/// <summary>
	/// Merges one level. A stored entry has its three counters copied, with an event only when one
	/// of them differs. An unknown level is appended as the passed object to its chapter, which is
	/// created if needed. Levels without metadata are ignored.
	/// </summary>
	public void UpdateStageLevel(StageLevelData levelData){		
		StageLevelData tLevelData = null;
		BattleLevelMetadata tbatteLevelData = BattleLevelDataStore.getLevelMetadataWithId(levelData.levelId);
		if (tbatteLevelData != null){
			StageChapterData tOldChapter = getChapterDataWithMapId(tbatteLevelData.setMap);		
			if (tOldChapter != null){
				tLevelData = tOldChapter.getLevelWithID(levelData.levelId);
			}
		}
		
		if (tLevelData != null){
			if (tLevelData.rating != levelData.rating 
					|| tLevelData.resetCount != levelData.resetCount
					|| tLevelData.fightCount != levelData.fightCount){
				tLevelData.rating = levelData.rating;
				tLevelData.resetCount = levelData.resetCount;
				tLevelData.fightCount = levelData.fightCount;
				NotifyManager.RaiseEvent(StageDataEvent.StageDataEventUpdateAllChapter.ToString(), tLevelData);
			}
		}else if (tbatteLevelData != null){
			StageChapterData tOldChapter = getChapterDataWithMapId(tbatteLevelData.setMap);				
			if (tOldChapter == null){
				tOldChapter = new StageChapterData();
				tOldChapter.rewardPhase = 0;
				tOldChapter.chapterId = tbatteLevelData.setMap;
				tOldChapter.levels = new List<StageLevelData>();
			}
			tOldChapter.levels.Add(levelData);
			UpdateStageChapter(tOldChapter);
			NotifyManager.RaiseEvent(StageDataEvent.StageDataEventUpdateAllChapter.ToString());
		}		
	}
	
	/// <summary>
	/// An existing chapter keeps its object, takes the new rewardPhase, merges each level through
	/// UpdateStageLevel and raises the chapter event. An unknown chapter is stored as the passed
	/// object, and no event is raised.
	/// </summary>
	public void UpdateStageChapter(StageChapterData newChapterData){
		if (allStageChapter.ContainsKey(newChapterData.chapterId)){
			StageChapterData tOldChapter = allStageChapter[newChapterData.chapterId];
			tOldChapter.rewardPhase = newChapterData.rewardPhase;
			foreach (StageLevelData level in newChapterData.levels){
				UpdateStageLevel(level);
			}
			NotifyManager.RaiseEvent(StageDataEvent.StageDataEventUpdateChapter.ToString(), tOldChapter);
		}else{
			allStageChapter.Add(newChapterData.chapterId, newChapterData);
		}
	}
	
	/// <summary>
	/// Works on the StageData held by DataManager, changes the chapter in place and also returns
	/// it.
	/// </summary>
	public static StageChapterData UpdateRewardPhase(int mapId, int newPhase){
		StageData tStageData = Singleton<DataManager>.Instance.getData<StageData>();
		StageChapterData tOldChapter = tStageData.getChapterDataWithMapId(mapId);
		tOldChapter.rewardPhase = newPhase;
		NotifyManager.RaiseEvent(StageDataEvent.StageDataEventUpdateAllChapter.ToString(), tOldChapter);
		return tOldChapter;
	}

	public static void RequestStageData()
	{	
		Singleton<NetworkManager>.Instance.sendData(CMDs.GET_STAGE_DATA, null);
	}
	/// <summary>
	/// Sends the fight ID under the key "levelId" and opens a waiting dialog while the request is
	/// out.
	/// </summary>
	public static void RequestRestLevel(int fightId){
		JSONClass jsonObject = new JSONClass();
		jsonObject["levelId"] = fightId;
		Singleton<NetworkManager>.Instance.sendData(CMDs.RESET_STAGE_LEVEL, jsonObject);
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
	}
	public static void RequestUpdateLevel(int levelId){
		JSONClass jsonObject = new JSONClass();
		// On the wire, levels are strongholds; the same key fills levelId when parsing.
		jsonObject["strongholdId"] = levelId;
		Singleton<NetworkManager>.Instance.sendData(CMDs.UPDATE_STAGE_LEVEL_DATA, jsonObject);
	}
	public static void RequestUpdateChapter(int chapterId){
		JSONClass jsonObject = new JSONClass();
		jsonObject["mapId"] = chapterId;
		Singleton<NetworkManager>.Instance.sendData(CMDs.UPDATE_CHAPTER_DATA, jsonObject);
	}

}
#region
/// <summary>
/// Holds one chapter per map, with chapterId as the map ID. The parameterless constructor leaves
/// levels null, so hand-built chapters set it, as StageData does.
/// </summary>
public class StageChapterData{	
	public int chapterId;
	public int rewardPhase;
	public List<StageLevelData> levels;
	public StageChapterData(){}
	public StageChapterData(int id){
		chapterId = id;
		rewardPhase = 0;
		levels = new List<StageLevelData>();
	}
	public static StageChapterData parseStageData(JSONNode pJsonNode){
		StageChapterData data = new StageChapterData();
		data.chapterId = pJsonNode["mapId"];
		data.rewardPhase = pJsonNode["rewardPhase"];
		data.levels = new List<StageLevelData>();
		foreach (JSONNode level in pJsonNode["strongholdDataList"].AsArray) {
			data.levels.Add(StageLevelData.parseStageLevelData(level));
		}
		return data;
	}	
	/// <summary>
	/// Returns the last level in list order, not the highest ID, or null for an empty list.
	/// </summary>
	public StageLevelData lastLevel{
		get{
			if (levels.Count > 0){
				return levels[levels.Count - 1];
			}
			return null;
		}
	}
	public StageLevelData getLevelWithID(int levelId)
	{
        // List.Find returns the first match, or null when no level has this ID.
        return this.levels.Find(p => p.levelId==levelId);
	}
}

public class StageLevelData
{
	public int levelId;
	public int rating;
	public int fightCount;
	public int resetCount;
	
	public StageLevelData(){
		levelId = 0;
		rating = 0;
		fightCount = 0;
		resetCount = 0;
	}

	public static StageLevelData parseStageLevelData(JSONNode pJsonNode)
	{
		StageLevelData tLevel = new StageLevelData();		
		// The server fields are renamed here: star becomes rating, attack becomes fightCount and
		// reset becomes resetCount.
		tLevel.levelId = pJsonNode["strongholdId"];
		tLevel.rating = pJsonNode["star"];
		tLevel.fightCount = pJsonNode["attack"];
		tLevel.resetCount = pJsonNode["reset"];
		return tLevel;
	}
}
#endregion
