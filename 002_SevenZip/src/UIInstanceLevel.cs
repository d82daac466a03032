/*
 * Level detail dialog. From a BattleLevelMetadata it reads the fight configuration keyed by the
 * level's first chapter ID and the player's progress on that level. It then fills labels for
 * energy cost, remaining tries, sweep tickets, free sweeps, resets, star rating, monster line-up
 * and drops. OnOpen subscribes to the stage update broadcast and OnClose removes the subscription;
 * each broadcast runs SetLevelData again with the stored level. The Fight, Swept and reset
 * handlers check the same counters before starting a battle, sending a request or opening a
 * confirmation whose callback acts only on result 1.
 */
using UnityEngine;

public class UIInstanceLevel : UIDialog {
	public UILabel title;
	public UILabel description;
	public UILabel expendPower;
	public UILabel fightCount;
	public UITableView heros;
	public UITableView drops;
	public UIButton FightButton;

	public UILabel ResetCount;
	public UILabel ResetCostDiamond;
	public UIButton ResetButton;

	public GameObject[] rating;
	public UILabel SweptLabel;
	public GameObject SweptObject;
	public GameObject CardObject;
	public UILabel FreeSweptLabel;

	private BattleFightMetadata fightMetadata;
	private StageLevelData stageLevelData;
	private BattleLevelMetadata battleLevelMetadata;

	/// <summary>
	/// Raised by Fight after all checks pass and before the game state changes.
	/// </summary>
	public event EventWithNoArgs fightEvent;

	public void SetLevelData(BattleLevelMetadata levelData) {
		battleLevelMetadata= levelData;
		// setMap values 33 to 37 each write one main attribute into GameCore.maskFormationHero.
		// Other values leave the earlier value in place, and OnCloseButton resets it to None.
		if (levelData.setMap == 33) {
			GameCore.singleTon().maskFormationHero = HeroMainAttribute.Power;
		}
		else if(levelData.setMap == 34){
			GameCore.singleTon().maskFormationHero = HeroMainAttribute.Agility;
		}
		else  if (levelData.setMap ==35){
			GameCore.singleTon().maskFormationHero = HeroMainAttribute.Intelligence;
		}
		else  if (levelData.setMap ==36){
			GameCore.singleTon().maskFormationHero = HeroMainAttribute.Physical;
		}
		else  if (levelData.setMap ==37){
			GameCore.singleTon().maskFormationHero = HeroMainAttribute.Magical;
		}

		BattleFightDataStore battleFightData = Singleton<DataManager>.Instance.getDataStore<BattleFightDataStore>();
		StageData stageData = Singleton<DataManager>.Instance.getData<StageData>();

		int chapterId = levelData.chapterID[0];
		fightMetadata = battleFightData.getMetadataWithKey(chapterId.ToString());
		
		// A level with no stored progress gets a new empty record, so the code below can read its
		// counters without a null check.
		stageLevelData = stageData.getLevelDataWithoutSplit( levelData.levelID);
		if (stageLevelData == null) {
			stageLevelData = new  StageLevelData();
		}

		title.text = Localization.Get(levelData.levelNameID.ToString());
		description.text= Localization.Get(fightMetadata.describeID.ToString());
		// The cost turns red when current energy is below passEnergyCost.
		expendPower.text = PlayerDetailData.getCurrent().energy>=fightMetadata.passEnergyCost?Tools.ChangeColor(string.Format("{0}", fightMetadata.passEnergyCost), TextColor.Green):Tools.ChangeColor(string.Format("{0}", fightMetadata.passEnergyCost),  TextColor.Red);

		// Example: challengeNumber 3 and fightCount 1 give 2, shown green with the fight button
		// visible. At 0 or less the text is red and only the reset button shows.
		int leftTimes = fightMetadata.challengeNumber - stageLevelData.fightCount;
		fightCount.text = leftTimes > 0 ? Tools.ChangeColor(string.Format(Localization.Get("DayLeftCountFormat"), leftTimes, fightMetadata.challengeNumber), TextColor.Green) : Tools.ChangeColor(string.Format(Localization.Get("DayLeftCountFormat"), leftTimes, fightMetadata.challengeNumber),  TextColor.Red);
		FightButton.gameObject.SetActive(leftTimes>0);
		ResetButton.gameObject.SetActive(leftTimes<=0);



		VIPMetadata vipMetaData = VIPDataStore.getVIPMetadata (PlayerDetailData.getCurrent ().vipLevel);
		// The level type decides how many resets the VIP tier allows, which is read further down.
		LevelType type = BattleLevelDataStore.getLevelTypeWithId(stageLevelData.levelId);
		// Free sweeps left equals the VIP allowance minus sweeps already used. Above 0, the
		// free-sweep label replaces the ticket card.
		int freeSweepCount = vipMetaData.freeSweepCount  - VIPDetail.getCurrent().freeSweptCount;
		// The count of this item ID is shown as the ticket stock and is checked again in Swept.
		int swepCount = BagData.GetItemCount (20000276);
		SweptLabel.text = swepCount > 0 ? Tools.ChangeColor( "x"+swepCount.ToString(), TextColor.Green) : Tools.ChangeColor( "x"+swepCount.ToString(),  TextColor.Red);
		// Sweeping is offered only for a level rated 3.
		SweptObject.gameObject.SetActive(stageLevelData.rating == 3);
		// At most one star object is active: rating 2 turns on only rating[1], and rating 0 turns
		// on none.
		for (int i =0; i<3; i++) {
			rating[i].SetActive((i+1) == stageLevelData.rating);
		}
		if (freeSweepCount > 0) {
			FreeSweptLabel.text = Tools.ChangeColor(Localization.Get( "Swept_Free"), TextColor.Yellow)+" "+ Tools.ChangeColor( freeSweepCount.ToString()+ "/" + vipMetaData.freeSweepCount.ToString(), TextColor.Green);
			FreeSweptLabel.gameObject.SetActive(true);
			CardObject.gameObject.SetActive(false);
		}
		else{
			CardObject.gameObject.SetActive(true);
			FreeSweptLabel.gameObject.SetActive(false);
		}

		// Example: a VIP allowance of 2 with 2 resets used shows a red 0/2.
		int vipResetCount = VIPDataStore.getResetCountOfLevel (vipMetaData, type);
		int resetCounted = stageLevelData.resetCount;
		string countString = vipResetCount - resetCounted > 0 ? Tools.ChangeColor(string.Format("{0}/{1}" ,vipResetCount - resetCounted, vipResetCount), TextColor.Green) : Tools.ChangeColor(string.Format("{0}/{1}" ,vipResetCount - resetCounted, vipResetCount),  TextColor.Red);
		ResetCount.text = string.Format(Localization.Get("FreeResetCount"), countString);
		
		// Price of the next reset, keyed by the reset count plus one. When there is no entry, the
		// cost label keeps its old text.
		ResetLevelMetadata resetMetaData = ResetLevelDataStore.getResetLevelMetadata(stageLevelData.resetCount + 1);
		if (resetMetaData != null) {
			ResetCostDiamond.text = (resetMetaData.costDiamond <= PlayerDetailData.getCurrent().diamond ? Tools.ChangeColor(resetMetaData.costDiamond.ToString(), TextColor.Green) : Tools.ChangeColor(resetMetaData.costDiamond.ToString(),  TextColor.Red));
		}

		//用到怪物
		heros.CleanChilren();
		for (int i = 0; i < fightMetadata.monsterInfo.Length; i++) {
			MonsterHero herocell = null;
			// Every entry except the last gets the normal monster prefab. The last one gets the
			// boss prefab and is named Z_Boss.
			if (i < fightMetadata.monsterInfo.Length - 1) {
				herocell = ((GameObject)GameObject.Instantiate(Resources.Load("UIs/Stage/NormalMonster"))).GetComponent<MonsterHero>();
				herocell.name = string.Format("Monster_{0}", i);
			}
			else {
				herocell = ((GameObject)GameObject.Instantiate(Resources.Load("UIs/Stage/BossMonster"))).GetComponent<MonsterHero>();
				herocell.name = "Z_Boss";
			}
			
			heros.AddChild(herocell.gameObject);
			herocell.transform.localScale = Vector3.one;
			MonsterMetadata monsterMetadata = MonsterDataStore.getDataByID(fightMetadata.monsterInfo[i]);
			// Cells whose monster or hero data is missing stay in the table unconfigured.
			if (monsterMetadata != null) {
				HeroMetadata heroMetadata = HeroDataStore.getDataByHeroID(monsterMetadata.heroID);
				if (heroMetadata != null) {
					herocell.configHeroIconItem(heroMetadata.heroID,
					                            HeroDataStore.getIconOfAvatarIndex(heroMetadata, 0),
					                            monsterMetadata.quality,
					                            monsterMetadata.heroStar,
					                            monsterMetadata.heroLevel);
				}
			}
		}
		
		//掉落
		drops.CleanChilren();
		for (int i = 0; i < fightMetadata.rewardItem.Length; i++) {
			// Each reward item gets an icon at 0.8 scale under the drops table.
			ItemIconNormal itemcell = ResourceLoader.AddNormalItem(drops.transform, 0.8f);
			itemcell.gameObject.name = string.Format("DropItem_{0}", i);
			ItemMetadata itemMetadata = ItemDataStore.getItemData(fightMetadata.rewardItem[i]);
			itemcell.InitItemIcon(fightMetadata.rewardItem[i],true);
		}
		
		// Asks the drops table to lay out its children again after they have been added.
		drops.repositionNow = true;
	}

	protected override void OnClose()
	{
		// Matches the subscription made in OnOpen, so a closed dialog stops refreshing.
		NotifyManager.RemoveEventHandler (StageDataEvent.StageDataEventUpdateAllChapter.ToString(), OnDataUpdata);

	}

	protected override void OnOpen (params object[] args) {
		// Stays subscribed until OnClose, so the labels follow stage data changes while the dialog
		// is open.
		NotifyManager.AddEventHandler (StageDataEvent.StageDataEventUpdateAllChapter.ToString (), OnDataUpdata);
		if (args.Length > 0) {
			SetLevelData((BattleLevelMetadata)args[0]);
		}
	}

	/// <summary>
	/// Re-enabling asks both tables to lay out their children again.
	/// </summary>
	void OnEnable() {
		heros.repositionNow = true;
		drops.repositionNow = true;
	}
	
	public void OnDataUpdata(params object[] objs)
	{
		SetLevelData (this.battleLevelMetadata);
	}

	public void Fight() {
		// Energy is checked before the try count, so a player short on both is sent to buy energy.
		if (!PlayerDetailData.hasEnoughEnergy(fightMetadata.passEnergyCost)) {
			UIWindowManager.Instance.OpenWindow(WindowID.BuyEnergyPanel);
			return;
		}
		if (stageLevelData.fightCount >= fightMetadata.challengeNumber) {
			UIWindowManager.Instance.OpenWindow(WindowID.DlgTipNomal,new object[]{Localization.Get("MAXFIGHT")});
			return;
		}
		if (fightEvent != null) {
			fightEvent();
		}
		// The fight configuration is handed to GameCore before switching to the battle state.
		GameCore.singleTon().fightMetadata = fightMetadata;
		Singleton<SoundManager>.Instance.playerUISound(UISoundType.Fight);
		Singleton<GameStateManager>.Instance.changeState(GameStateType.MainLineBattleMapState);
	}
	public void Swept() {
		string tmpStr = string.Empty;
		// Sweeping is gated by the function-open check for ID 38 at the player's level. On
		// failure, the text it returns is shown.
		bool bSmgRaids = FunctionDataStore.isFunctionOpen(38, PlayerDetailData.getCurrent().level,out tmpStr);
		if (!bSmgRaids) {
			UIWindowManager.Instance.OpenWindow(WindowID.DlgTipNomal,new object[]{tmpStr});
			return;
		}
		
		VIPMetadata vipMetaData = VIPDataStore.getVIPMetadata(PlayerDetailData.getCurrent().vipLevel);
		int freeSweepCount = vipMetaData.freeSweepCount  - VIPDetail.getCurrent().freeSweptCount;
		// Checks run in this order: tries left, energy, free sweeps, then tickets. A free sweep is
		// requested without any ticket or diamond check.
		if (stageLevelData.fightCount >= fightMetadata.challengeNumber) {
			UIWindowManager.Instance.OpenWindow(WindowID.DlgTipNomal,new object[]{Localization.Get("MAXFIGHT")});
		}else if (!PlayerDetailData.hasEnoughEnergy(fightMetadata.passEnergyCost)) {
			UIWindowManager.Instance.OpenWindow(WindowID.BuyEnergyPanel);
		}else if(freeSweepCount > 0){
			SweptStageData.RequestSweptLevel(fightMetadata.chapterID);
		}else if(BagData.GetItemCount(20000276) <= 0){
			// Without tickets, a player holding at least 5 diamonds is asked to confirm the paid
			// sweep. Otherwise the dialog leads to recharging through OnRechager.
			if(PlayerDetailData.getCurrent().diamond >= 5){
				
				DlgYesNoUIData yesNoData = new DlgYesNoUIData(OnTakeMoneySwept, Localization.Get ("Swept_NoEnoughTickets"), Localization.Get("SaodangNotHaveTips"), DlgYesNoType.YesNo, string.Empty, string.Empty, true);
				UIWindowManager.Instance.OpenWindow(WindowID.DlgTipYesNo,new object[]{yesNoData});
			}else{
				DlgYesNoUIData yesNoData = new DlgYesNoUIData(OnRechager, Localization.Get("Swept_Sure"), Localization.Get("NotEnoughDiamondTips"), DlgYesNoType.YesNo, string.Empty, string.Empty, true);
				UIWindowManager.Instance.OpenWindow(WindowID.DlgTipYesNo,new object[]{yesNoData});
			}
			
		}else{
			// With a ticket in the bag, the sweep is requested directly.
			SweptStageData.RequestSweptLevel(fightMetadata.chapterID);
		}
	}

	public void OnResetButton() {
		VIPMetadata vipMetaData = VIPDataStore.getVIPMetadata (PlayerDetailData.getCurrent ().vipLevel);
		LevelType type = BattleLevelDataStore.getLevelTypeWithId(stageLevelData.levelId);
		// When the VIP reset allowance is used up, the dialog offers the VIP panel instead of a
		// reset.
		if (VIPDataStore.getResetCountOfLevel(vipMetaData, type) <= stageLevelData.resetCount) {
			DlgYesNoUIData nameInputData = new DlgYesNoUIData(OnNotEnoughTimeDlg, Localization.Get("ResetLevelTitle"), Localization.Get("ResetLevelTips"), DlgYesNoType.YesNo, Localization.Get("LookVIP"), string.Empty, true);
			
			UIWindowManager.Instance.OpenWindow(WindowID.DlgTipYesNo,new object[]{nameInputData});
			return;
		}
		// The next reset's price. If the table has no entry for it, nothing happens.
		ResetLevelMetadata resetMetaData = ResetLevelDataStore.getResetLevelMetadata(stageLevelData.resetCount + 1);
		if (resetMetaData == null) {return;}
		if (resetMetaData.costDiamond > PlayerDetailData.getCurrent().diamond) {
			DlgYesNoUIData yesNoData = new DlgYesNoUIData(OnNotEnoughDiamondDlg, Localization.Get ("NotEnoughDiamond"), Localization.Get ("NotEnoughDiamondTips"), DlgYesNoType.YesNo, string.Empty, string.Empty, true);
			UIWindowManager.Instance.OpenWindow(WindowID.DlgTipYesNo,new object[]{yesNoData});
		}else {
			DlgYesNoUIData yesNoData = new DlgYesNoUIData(OnResetDlg, Localization.Get ("Sys_TipTitle"), string.Format(Localization.Get ("ResetStrongHoldTips"),resetMetaData.costDiamond), DlgYesNoType.YesNo, string.Empty, string.Empty, true);
			UIWindowManager.Instance.OpenWindow(WindowID.DlgTipYesNo,new object[]{yesNoData});
		}
	}

	/// <summary>
	/// Result 1 sends the reset request for the fight's chapter ID; any other result does nothing.
	/// </summary>
	public void OnResetDlg(int result) {
		if (result == 1) {
			StageData.RequestRestLevel (fightMetadata.chapterID);
		}
	}

	/// <summary>
	/// Result 1 opens the VIP system with argument 1, the same call OnRechager makes.
	/// OnNotEnoughTimeDlg passes 0 instead.
	/// </summary>
	public void OnNotEnoughDiamondDlg(int result) {
		if (result == 1) {
			UIWindowManager.Instance.OpenWindow(WindowID.VipSystem,new object[]{1});
		}
	}

	private void OnNotEnoughTimeDlg(int result) {
		if (result == 1) {
			UIWindowManager.Instance.OpenWindow(WindowID.VipSystem,new object[]{0});
		}
	}

	private void OnTakeMoneySwept(int result)
	{
		if (result == 1) {
			// The wait dialog opens before the request is sent.
			UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
			SweptStageData.RequestSweptLevel(fightMetadata.chapterID);
		}
	}

	private void OnRechager(int result)
	{
		if (result == 1) {
			UIWindowManager.Instance.OpenWindow(WindowID.VipSystem,new object[]{1});
		}
	}
	
	public void OnCloseButton() {
		// Clears the attribute filter set in SetLevelData before closing.
		GameCore.singleTon ().maskFormationHero = HeroMainAttribute.None;
		CloseWindow();
	}
}
