/*
 * Lists the chapters of the equipment instance. When one of the three chapter buttons is pressed,
 * it fills the difficulty items with that chapter's levels and plays the map's forward animation.
 * Init must run first, because it stores the owning map and builds the chapter list in the order
 * of the instance's mapIDs.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipMapPanel : MonoBehaviour {

	public List<DifficultyItem> mDifficultyItemList;
	private UIInstanceMap  mInstanceMap;
	private List<BattleChapterMetadata> mChapterDataList = new List<BattleChapterMetadata>();

	public void Init(UIInstanceMap pInstanceMap){
		mInstanceMap = pInstanceMap;
		InstanceMetadata meta = InstanceDataStore.getDataByType (InstanceType.InstanceTypeEuip);
		for (int i=0; i<meta.mapIDs.Length; i++) {
			mChapterDataList.Add(BattleChapterDataStore.getChapterMetadata(meta.mapIDs[i]));
		}
	}

	public void OnLowerButton(){
		if (mChapterDataList.Count > 0) {
			BattleChapterMetadata  data = mChapterDataList [0];
			if (data == null) {
				return ;
			}
			// The chosen index is stored so that UIInstanceMap can reselect this chapter when the
			// map reopens.
			InstanceMapMark.GetInstance().ChapterIndex =0;
			
			// Item i receives the chapter's i-th level, so the chapter needs at least as many
			// level IDs as there are items.
			for(int i = 0;i<this.mDifficultyItemList.Count;i++){
				BattleLevelMetadata fData =BattleLevelDataStore.getLevelMetadataWithId(data.levelId[i]);
				mDifficultyItemList[i].SetData(fData,i);
			}
			mInstanceMap.PlayForwardAnimatioin();
		}
	}
	/// <summary>
	/// Same flow as OnLowerButton, for the second chapter. It does nothing when fewer than two
	/// chapters exist.
	/// </summary>
	public void OnMiddleButton(){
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
	/// <summary>
	/// Same flow for the third chapter, which needs at least three entries in the list.
	/// </summary>
	public void OnHighButton(){
		if (mChapterDataList.Count > 2) {
			BattleChapterMetadata  data = mChapterDataList [2];
			if (data == null) {
				return ;
			}
			InstanceMapMark.GetInstance().ChapterIndex =2;
			for(int i = 0;i<this.mDifficultyItemList.Count;i++){
				BattleLevelMetadata fData =BattleLevelDataStore.getLevelMetadataWithId(data.levelId[i]);
				mDifficultyItemList[i].SetData(fData,i);
			}
			mInstanceMap.PlayForwardAnimatioin();
		}
	}
}
