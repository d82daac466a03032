/*
 * Dialog that scales in on open and, given a chapter in args[0], builds a table with one
 * DifficultyItem per level of that chapter. Closing plays the scale tween backwards and closes the
 * window only when the tween finishes.
 */
using UnityEngine;


public class UIInstanceDetail : UIDialog {

	public TweenScale mTweenScale;
	public UITableView  chapterTable;
	private BattleChapterMetadata mChapterMetaData;
	public GameObject mDifficultyItemPref;

	protected override void OnOpen (params object[] args) {
		// Removes the close callback a previous OnCloseButton left on the tween, so the forward
		// play does not close the window.
		mTweenScale.onFinished.Clear();
		mTweenScale.PlayForward ();
		if (args.Length > 0) {
			mChapterMetaData = args[0] as BattleChapterMetadata;
			UpdateUI();
		}
	}
		
	//update ui
	private void UpdateUI(){
		chapterTable.CleanChilren ();
		for (int i = 0; i < mChapterMetaData.levelId.Length; i++){
			int levelId = mChapterMetaData.levelId[i];
			GameObject obj = NGUITools.AddChild(chapterTable.gameObject,mDifficultyItemPref);
			obj.name = "obj_"+i;
			Debug.Log("obj :: "+obj.name);
			chapterTable.AddChild(obj);
			DifficultyItem tmpItem = obj.GetComponentInChildren<DifficultyItem>();
			Debug.Log("item :: "+tmpItem);
			// The loop index becomes the item's difficulty index.
			tmpItem.SetData(BattleLevelDataStore.getLevelMetadataWithId(levelId),i);
		}
	}
		
	protected override void OnClose () {
		
	}

	//Close
	public void OnCloseButton(){
		// CloseWindow runs only once the reverse tween has finished.
		mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
		mTweenScale.PlayReverse();
	}
}
