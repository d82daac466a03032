/*
 * Resource-instance counterpart of the equipment panel, with two chapters and one button for each.
 * Init clears the chapter list before rebuilding it from the instance's mapIDs, so repeated calls
 * do not stack entries. Each button writes its chapter index into InstanceMapMark, loads that
 * chapter's levels into the difficulty items by position and triggers the map's forward animation.
 */
using UnityEngine;
using System.Collections.Generic;


public class ResourceMapPanel : MonoBehaviour {

	public  List<DifficultyItem> mDifficultyItemList;
	private UIInstanceMap  mInstanceMap;
	private List<BattleChapterMetadata> mChapterDataList = new List<BattleChapterMetadata>();
	public void Init(UIInstanceMap pInstanceMap){
		mChapterDataList.Clear();
		mInstanceMap =pInstanceMap;
		InstanceMetadata meta = InstanceDataStore.getDataByType(InstanceType.InstanceTypeRes);
		for (int i=0; i<meta.mapIDs.Length; i++) {
			mChapterDataList.Add(BattleChapterDataStore.getChapterMetadata(meta.mapIDs[i]));
		}
	}
	/// <summary>
	/// Uses chapter 0. A missing or null chapter leaves the map unchanged.
	/// </summary>
	public void OnExpCheckPoint(){
		if (mChapterDataList.Count > 0) {
			BattleChapterMetadata  data = mChapterDataList [0];
			if (data == null) {
				return ;
			}
			InstanceMapMark.GetInstance().ChapterIndex =0;
			for(int i = 0;i<this.mDifficultyItemList.Count;i++){
				BattleLevelMetadata fData =BattleLevelDataStore.getLevelMetadataWithId(data.levelId[i]);
				mDifficultyItemList[i].SetData(fData,i);
			}
			mInstanceMap.PlayForwardAnimatioin();
		}
	}
	/// <summary>
	/// Uses chapter 1 when the list has at least two entries.
	/// </summary>
	public void OnMoneyCheckPoint(){
		if (mChapterDataList.Count > 1) {
			BattleChapterMetadata  data = mChapterDataList [1];
			if (data == null) {
				return ;
			}
			InstanceMapMark.GetInstance().ChapterIndex =1;
			for(int i = 0;i<this.mDifficultyItemList.Count;i++){
				BattleLevelMetadata fData =BattleLevelDataStore.getLevelMetadataWithId(data.levelId[i]);
				mDifficultyItemList[i].SetData(fData,i);
			}
			mInstanceMap.PlayForwardAnimatioin();
		}
	}


}
