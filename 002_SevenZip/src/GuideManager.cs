/*
 * Tracks which tutorial guides the player has finished and decides which guide to show next. Call
 * initManager first: it subscribes to window pop events and loads the finished guide IDs saved
 * under a per-identity PlayerPrefs key into closeList. CheckGuide walks the guide table in order.
 * It skips finished guides and guides whose launch condition in VerificationGuide fails, and it
 * opens the guide window when the step at currentStepIndex matches the trigger. From then on
 * currentGuideId pins later checks to that guide until FinishGuide resets it. clearlGuide undoes
 * the subscription and resets the shared state.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using System;

public class GuideManager : Singleton<GuideManager> {
	//数据集
	private GuideDataStore guideDataStore;
	//世界地图的管理类
	public WorldMap worldMap;
	//指引的步骤
	public int currentStepIndex;
	//已经完成的指引
	public List<int> closeList = new List<int>();
	//第一次打开
	public bool isFrist=true ;

	/// <summary>
	/// -1 means no guide is active; while this holds an ID, CheckGuide considers only that guide.
	/// </summary>
	public int currentGuideId = -1;//当然指引ID（服务端存储）

	public bool needResume = true;//需要回复（做指引暂停用的）

	public void initManager() {
		// clearlGuide removes this subscription; calling initManager twice without it would run
		// onWindowChange twice per event.
		Singleton<UIWindowManager>.Instance.popEvent += onWindowChange;

		guideDataStore = Singleton<DataManager>.Instance.getDataStore<GuideDataStore>();
		//直接读取所有的已完成步骤
		string guidedData = PlayerPrefs.GetString(Singleton<DataManager>.Instance.getIdentityKey() + ":guide_data", string.Empty);

		// The saved string is comma-separated and usually starts with a comma (FinishKeyGuide
		// prepends one), e.g. ",3,7" splits into "", "3", "7"; the empty piece is skipped, so
		// closeList gets 3 and 7. A non-numeric piece makes int.Parse throw.
		string[] guides = guidedData.Split(new char[] { ',' });
		for (int i = 0; i < guides.Length; i++) {
			if (!string.IsNullOrEmpty(guides[i])) {
				closeList.Add(int.Parse(guides[i]));
			}
		}
	}

	/// <summary>
	/// Shows a wait dialog that finishBack closes when GuideFinish arrives, sends the finish
	/// request, and appends the ID to the saved list at once without waiting for the reply. It does
	/// not touch closeList, and calling it twice saves the ID twice.
	/// </summary>
	public void FinishKeyGuide(int guideId) {
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
		NotifyManager.AddEventHandler (GuideDataEvent.GuideFinish.ToString (), finishBack);
		GuideData.RequestFinishGuide(new int[]{guideId});
		string guidedData = PlayerPrefs.GetString(Singleton<DataManager>.Instance.getIdentityKey() + ":guide_data", string.Empty);
		guidedData += ("," + guideId);
		PlayerPrefs.SetString(Singleton<DataManager>.Instance.getIdentityKey() + ":guide_data", guidedData);
		PlayerPrefs.Save();
	}
	
	public void FinishGuide(int guideId) {
		// The guide is marked finished in memory only; nothing is written to PlayerPrefs here.
		currentGuideId = -1;
		closeList.Add(guideId);
		// On the world map, a follow-on home screen guide can start right away.
		if (Singleton<GameStateManager>.Instance.currentState == GameStateType.WorldMapState) {
			Singleton<GuideManager>.Instance.CheckGuide(GuideTirggerType.HomeScreen);
		}
	}

	public void finishBack(params object[] arg1){
		// Unregistering inside the handler makes it run once per finish request.
		NotifyManager.RemoveEventHandler (GuideDataEvent.GuideFinish.ToString ()  ,finishBack);
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
	}

	//======================检测============================
	private void onWindowChange(int pCount) {
		// Once the window count drops to zero or below while on the world map, home screen guides
		// get a chance to start.
		if (pCount <= 0 && Singleton<GameStateManager>.Instance.currentState == GameStateType.WorldMapState) {
			Singleton<GuideManager>.Instance.CheckGuide(GuideTirggerType.HomeScreen);
		}
	}

	//检测
	public bool CheckGuide(GuideTirggerType type = GuideTirggerType.AutoNext,bool pShowNow =true,GuideTirggerType pOneMoreChoice= GuideTirggerType.None) {
		if (!GameCore.singleTon().guideEnabled) {
			return false;
		}
		int count = guideDataStore.count;
		for (int i = 0; i < count; i++) {
			GuideMetadata metadata = guideDataStore.getMetadataWithIndex(i);
			// While a guide is pinned, every other table entry is skipped.
			if (currentGuideId != -1 && currentGuideId != metadata.guideID) {
				continue;
			}
			if (!closeList.Contains(metadata.guideID) && VerificationGuide(metadata)) {
				// A guide with fewer steps than currentStepIndex is skipped rather than indexed
				// out of range.
				if (currentStepIndex >= metadata.guideSteps.Length) {
					continue;
				}
				GuideStepMetadata step = GuideStepDataStore.getGuideMetadata(metadata.guideSteps[currentStepIndex]);
				if (step.guideType == (int)type) {
					if(pShowNow){
						Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.Guide, metadata);
						// With keyStep 0, the guide is reported and saved as finished as soon as
						// its window opens.
						if(metadata.keyStep == 0){
							FinishKeyGuide(metadata.guideID);
						}
					}

					// The guide becomes current even when pShowNow is false, so later checks
					// consider only it.
					currentGuideId = metadata.guideID;
					return true;
				}else if(pOneMoreChoice != GuideTirggerType.None && step.guideType == (int)pOneMoreChoice){
					if(pShowNow){
						Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.Guide, metadata);
						if(metadata.keyStep == 0){
							FinishKeyGuide(metadata.guideID);
						}
					}
					
					currentGuideId = metadata.guideID;
					return true;
				}
			}
		}
		return false;
	}

	public bool CheckGuideSimple(int guideId) {
		if (Singleton<GuideManager>.Instance.closeList.Contains(guideId)) {
			return false;
		}else{
			return true;
		}
	}

	/// <summary>
	/// Records the guide in memory and on the server, but not in PlayerPrefs.
	/// </summary>
	public void FinishGuideSimple(int guideId) {
		closeList.Add(guideId);
		GuideData.RequestFinishGuide(new int[]{guideId});
	}

	/// <summary>
	/// 检测是否符合天赋升级条件
	/// </summary>
	/// <param name="heroId">Hero identifier.</param>
	/// <returns><c>true</c>, if hero skill upgrade was verificationed, <c>false</c> otherwise.</returns>
	public bool VerificationHeroSkillUpgrade(int heroId) {
		HeroCardUnitData cardUnit = HeroCardData.getHeroCardUnitData(heroId);
		HeroMetadata metadata = HeroDataStore.getDataByHeroID(heroId);
		PlayerDetailData playerDetail = Singleton<DataManager>.Instance.getData<PlayerDetailData>();
		// The cost row is looked up by the current skill1 level; with no row, the check fails.
		SkillUpCostMetadata costMetadata = SkillUpCostDataStore.getSkillUpCostMetadata(cardUnit.skillLevelData.skill1Level);
		if (costMetadata == null) {
			return false;
		}
		bool enoughItem = true;
		// Item IDs and required counts are paired by index; a missing bag entry counts as too few.
		for (int i = 0; i < costMetadata.costItemID.Length; i++) {
			BagItemData bagItem = BagData.getBagItemData(costMetadata.costItemID[i]);
			if (bagItem == null) {
				enoughItem = false;
				break;
			} else if (bagItem.itemCount < costMetadata.costItemNumber[i]) {
				enoughItem = false;
				break;
			}
		}
		// The skill level must be from 1 to 9 inclusive, and the hero level must reach
		// skill1Up[1].
		if (cardUnit.skillLevelData.skill1Level > 0
		    && cardUnit.skillLevelData.skill1Level < 10
		    && cardUnit.heroBaseData.heroLevel >= metadata.skill1Up[1]
		    && playerDetail.gold >= costMetadata.goldCost
		    && enoughItem) {
			return true;
		}
		return false;
	}

	public bool VerificationHeroDegreeUpgrade(int heroId) {
		HeroCardUnitData cardUnit = HeroCardData.getHeroCardUnitData(heroId);
		/// 检测是否装备,没有装备，不提示
		for (int i = 1; i < 7; i++) {
			if (!cardUnit.bEquipedByPos(i)) {
				return false;
			}
		}
		/// 检测金币
		HeroQualityUpCostMetadata qualityMeta = HeroQualityUpCostDataStore.getMetadata(cardUnit.heroBaseData.quality);
		PlayerDetailData playerdata = Singleton<DataManager>.Instance.getData<PlayerDetailData>();
		// When there is no cost row for this quality, the gold check passes.
		if (qualityMeta != null && qualityMeta.goldCost > playerdata.gold) {
			return false;
		}
		return true;
	}

	public bool VerificationHeroStarUpgrade(int heroId) {
		HeroCardUnitData cardUnit = HeroCardData.getHeroCardUnitData(heroId);
		int color;
		int diff;
		Tools.getColorAndBorder(cardUnit.heroBaseData.quality, out color, out diff);
		// Only a quality whose color comes out as 1 can pass.
		if (color != 1) {
			return false;
		}
		HeroStarUpCostMetadata mdata = HeroStarUpCostDataStore.getMetadata(color, 0);
		/// 检测物品数量
		for (int i = 0; i < mdata.itemIDs.Length; i++) {
			BagItemData data = BagData.getBagItemData(mdata.itemIDs[i]);
			if (data == null) {
				return false;
			}
			if (data.itemCount < mdata.itemNumber[i]) {
				return false;
			}
		}
		/// 金币
		PlayerDetailData playdata = Singleton<DataManager>.Instance.getData<PlayerDetailData>();
		if (playdata == null || mdata == null) {
			return false;
		}
		if (mdata.goldCost > playdata.gold) {
			return false;
		}
		/// 星石
		int debrisCount = BagData.GetItemCount(HeroDataStore.getDataByHeroID (heroId).heroDebrisID) + Mathf.Min (BagData.GetItemCount (20000207), mdata.debrisCost/2);
		if (mdata.debrisCost > debrisCount) {
			return false;
		}
		return true;
	}

	public bool VerificationGuide(GuideMetadata metadata) {
		//不需要判断条件，
		if (metadata.guidelaunchConditionType == 0) {
			return true;
		} else if (metadata.guidelaunchConditionType == 1) {//玩家等级
			PlayerDetailData playerData = Singleton<DataManager>.Instance.getData<PlayerDetailData>();
			if (playerData.level >= metadata.guidelaunchConditionValue) {
				return true;
			}
		} else if (metadata.guidelaunchConditionType == 2) {//战役
			BattleFightMetadata battleFightMetadata = BattleFightDataStore.getFightMetadataWithId(metadata.guidelaunchConditionValue);
			StageData stageData = Singleton<DataManager>.Instance.getData<StageData>();
			StageLevelData levelData = stageData.getLevelDataWithoutSplit(battleFightMetadata.belongLevel);
			if (levelData != null) {
				// Any rating above zero on the fight's level passes.
				if (levelData.rating > 0) {
					return true;
				} else {
					//战役改了后，匹配不上了，暂时使用下面判断，如果杀了，只显示当前战役的指引。
					BattleLevelMetadata battleLevelMetadata = BattleLevelDataStore.getLevelMetadataWithId(battleFightMetadata.belongLevel);
					// Otherwise fight-ID progress decides. An even setMap (e.g. 2) compares
					// currentEliteFightId, and an odd one compares currentNormalFightId, against
					// the condition value.
					if (battleLevelMetadata.setMap % 2 == 0) {
						if (stageData.currentEliteFightId >= metadata.guidelaunchConditionValue) {
							return true;
						}
					} else {
						if (stageData.currentNormalFightId >= metadata.guidelaunchConditionValue) {
							return true;
						}
					}
				}
			}
		} else if (metadata.guidelaunchConditionType == 3) {//指引
			if(closeList.Contains(metadata.guidelaunchConditionValue)){
				return true;
			}
			return false;
		}
		return false;
	}

	public void clearlGuide() {
		// Pairs with the subscription in initManager; initManager must run again before the next
		// CheckGuide, since guideDataStore becomes null.
		Singleton<UIWindowManager>.Instance.popEvent -= onWindowChange;
		closeList=new List<int>();
		guideDataStore = null;//数据集
		worldMap = null;//世界地图的管理类
		isFrist = true;//第一次打开
		currentStepIndex =0;//指引的步骤
		currentGuideId = -1;
		needResume = true;
	}
}
