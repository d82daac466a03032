/*
 * Shows one difficulty button of an instance chapter: its name, grey or normal art depending on
 * whether the level can be entered, and either a lock reason or the remaining challenge count.
 * SetData stores the level and its index, then refreshes. The refresh also runs again whenever the
 * stage-data chapter update is broadcast while the object is enabled. A click opens either a tip
 * or the level panel.
 */
using UnityEngine;

public class DifficultyItem : MonoBehaviour {
	
	public UITexture BGSprite;
	public UISprite icon;
	public UILabel textLabel;
	public UILabel EnergyLabel;

	private BattleLevelMetadata mlevelMetadata;
	private int mIndex;

	/// <summary>
	/// Localization keys are chosen by the index passed to SetData, so that index must lie in 0 to
	/// 3.
	/// </summary>
	private string[] strs = new string[]{"Difficulty1","Difficulty2","Difficulty3","Difficulty4"};
	
	public void SetData(BattleLevelMetadata data,int i){
		mlevelMetadata =data;
		mIndex =i;
		RefresItem ();
	}
	public void OnClickLevel(){
		StageData stageData = Singleton<DataManager>.Instance.getData<StageData>();
		// A level counts as reached when stage data holds a record for it. This is checked before
		// the player-level gate, so a missing record shows the not-reached tip even when the
		// player's level is also too low.
		bool bIsUnLock = stageData.getLevelDataWithoutSplit (mlevelMetadata.levelID) != null;		
		if (!bIsUnLock) {
			UIWindowManager.Instance.OpenWindow(WindowID.DlgTipNomal,new object[]{Localization.Get("InstanceNotLastLevel")});
		}
		else if (PlayerDetailData.getCurrent ().level < mlevelMetadata.levelOpenLevel) {
			UIWindowManager.Instance.OpenWindow(WindowID.DlgTipNomal,new object[]{string.Format(Localization.Get("LevelAccess"),mlevelMetadata.levelOpenLevel)});
		} else {
			UIWindowManager.Instance.OpenWindow(WindowID.InstanceLevelPanel,new object[]{mlevelMetadata});
		}
	}

	void OnEnable(){
		// Registration is paired with removal in OnDisable, so a disabled item does not refresh.
		NotifyManager.AddEventHandler (StageDataEvent.StageDataEventUpdateAllChapter.ToString(), RefresItem);
	}
	void OnDisable(){
		NotifyManager.RemoveEventHandler (StageDataEvent.StageDataEventUpdateAllChapter.ToString(), RefresItem);
	}
	/// <summary>
	/// The params signature lets the same method serve as the notification handler.
	/// </summary>
	private void RefresItem(params object[] args){
		StageData stageData = Singleton<DataManager>.Instance.getData<StageData>();
		textLabel.text = Localization.Get(strs[mIndex]);

		// Unlocked requires both a stage record and a high enough player level. This also
		// guarantees that levelData is non-null in the unlocked branch below.
		bool bIsUnLock = stageData.getLevelDataWithoutSplit (mlevelMetadata.levelID) != null && PlayerDetailData.getCurrent ().level >= mlevelMetadata.levelOpenLevel;		
		StageLevelData levelData =stageData.getLevelDataWithoutSplit (mlevelMetadata.levelID);
		BattleFightMetadata fightMetadata = BattleFightDataStore.getFightMetadataWithId (mlevelMetadata.chapterID[0]);
		if (!bIsUnLock) {
			//置灰
			icon.spriteName =  mlevelMetadata.levelPicture+"_an";
			textLabel.color =UsefulMath.color256(153, 153, 153, 255);
			BGSprite.mainTexture = Resources.Load("Texture/Others/chuansongzhen_frame_nanduxuanze_an") as Texture2D;
			// In the label, a too-low player level takes precedence, whereas OnClickLevel reports
			// a missing record first.
			if (PlayerDetailData.getCurrent ().level < mlevelMetadata.levelOpenLevel) {
				EnergyLabel.text = Tools.ChangeColor(string.Format(Localization.Get("LevelLock"),mlevelMetadata.levelOpenLevel),  TextColor.DifficultColor);
			}
			else{
				EnergyLabel.text = Localization.Get("InstanceNotLastLevel");
				EnergyLabel.color =UsefulMath.color256(153, 153, 153, 255);
			}
			
		} 
		else {
			icon.spriteName = mlevelMetadata.levelPicture;
			textLabel.color =Color.cyan;
			BGSprite.mainTexture = Resources.Load("Texture/Others/chuansongzhen_frame_nanduxuanze") as Texture2D;
			// Remaining tries: with challengeNumber 5 and fightCount 3 this is 2 and shows green.
			// At 0 or below, the text uses the difficult colour.
			int count = fightMetadata.challengeNumber - levelData.fightCount;
			EnergyLabel.color =Color.white;
			EnergyLabel.text = count >0?Tools.ChangeColor(string.Format(Localization.Get("LeftTime"),count,fightMetadata.challengeNumber), TextColor.Green): Tools.ChangeColor(string.Format(Localization.Get("LeftTime"),count,fightMetadata.challengeNumber),  TextColor.DifficultColor);
		}
	}
}
