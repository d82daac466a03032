/*
 * Drives the hero formation screen. It fills one of two list views with hero IDs, lets the player
 * pick up to five heroes (or a level-based count on the infinite road), mirrors the picks as
 * models in a FormationPreview, and saves them to PlayerPrefs. initFormationPanel has to run
 * first, because formationType chooses the list view, the cell type and the save keys. Cells raise
 * chooseEvent or resurgeEvent with their index into heroIDs, and chooseHero and resurgeHero turn
 * that index into a hero ID. choosedIDs is the shared selection, and the preview slots, save keys
 * and sureEvent payload all follow it by position.
 */
using System.Collections.Generic;
using UnityEngine;

public class FormationPanel : UIWindow, ListViewDelegate
{

	[SerializeField]
	private TabView tabView;
	[SerializeField]	//阵法界面的listview
	private ListView shortHeroList;
	[SerializeField]	//无尽之路的listview
	private ListView longHeroList;
	[SerializeField]
	private GameObject shortObject;
	[SerializeField]
	private GameObject longObject;
	[SerializeField]
	private GameObject bottomObject;
	[SerializeField]
	private UILabel labelPower;
	[SerializeField]
	private UILabel labelPrivity;
	[SerializeField]
	private GameObject ShieldObject;
	[SerializeField]
	private UILabel ShieldCountLabel;
	[SerializeField]
	private UILabel EnergyCountLabel;
    [SerializeField]
    private GameObject cellPrefab;
    [SerializeField]
    private GameObject advancedCellPrefab;
	[SerializeField]
	private GameObject previewPrefab;
    [SerializeField]	//阵法顶点
    private Transform previewTopLeft;
    [SerializeField]	//阵法底点
    private Transform previewBottomRight;	
    /// <summary>
    /// A new preview is made in each initFormationPanel call. OnClose destroys it for the two
    /// defence types and only hides it for other types, and OnOpen shows it again.
    /// </summary>
    private FormationPreview preview;	//阵法预览
	[SerializeField]
	private GameObject ButtonsRoot;
	//无尽之路对象：
	//------------------
	[SerializeField]
	private GameObject timeCrackList;
	public List<FormationCell> ReadyHeroList;
	public List<UILabel> LockLevelList;
	public List<GameObject> LockSprite;

	public event EventWithOneArg<List<int>> sureEvent;
	public event EventWithNoArgs exitEvent;

	//系统英雄总战斗力
	private float totalPower = 0;
	//当前页面的英雄ID
	private List<int> allHeroIDs = new List<int>{1, 2, 3, 4, 5, 6, 7};
	//当前显示的英雄
	private List<int> heroIDs = new List<int>();
	//选中的英雄ID
	private List<int> choosedIDs = new List<int>();
	//确认复活的位置
	private int currentResurgeIndex = 0;
	//阵法的类型
	private BattleFormationType formationType;

	#region 无尽之路变量
	/// <summary>
	/// Set from the player's level in initFormationPanel. It caps how many heroes can be picked on
	/// the infinite road and decides which ready slots show a lock.
	/// </summary>
	private int INFINITEROAD_CANCOUNT;	//无尽之路能用的英雄数量
	/// <summary>
	/// Number of ready slots. ReadyHeroList, LockSprite and LockLevelList are indexed from 0 to
	/// this count minus one, so each must hold at least this many entries.
	/// </summary>
	private int INFINITEROAD_MAXCOUNT = 12;
	#endregion

	protected override void OnOpenSound(UIWindow window)
	{
	}

	protected override void OnCloseSound(UIWindow window)
	{
	}

	protected override void OnOpen(params object[] args)
	{
		shortObject.gameObject.SetActive(true);
		longObject.gameObject.SetActive(true);
		shortHeroList.GetComponentInChildren<UIPanel>().depth = myPanel.depth + 1;//不这样的话剪裁会出问题
		longHeroList.GetComponentInChildren<UIPanel>().depth = myPanel.depth + 1;//不这样的话剪裁会出问题

		// The handler is added here and removed in OnClose, so resurge replies are handled only
		// while the window is open.
		AddEventHandler(CrusadeEvent.CrusadeResurge.ToString(), resurgeFinish);

		if(preview != null){
			preview.gameObject.SetActive(true);
		}
	}

	protected override void OnClose()
	{

		RemoveEventHandler(CrusadeEvent.CrusadeResurge.ToString(), resurgeFinish);

		if(preview != null){
            // For these two types, sure and exit close the window themselves.
            if (formationType == BattleFormationType.ArenaDefence || formationType == BattleFormationType.ScoreDefence) {
                Destroy(preview.gameObject);
            }else{
                preview.gameObject.SetActive(false);
            }
		}
	}

	//外面调用，初始化页面
    public void initFormationPanel(BattleFormationType pType)
    {
		// Must be set first, because currentListView, getFormationName and every per-type branch
		// below read it.
		formationType = pType;

		ButtonsRoot.gameObject.SetActive(true);
		ShieldObject.gameObject.SetActive(false);
		EnergyCountLabel.gameObject.SetActive(false);

		shortObject.SetActive(formationType != BattleFormationType.BurningCrusade);
		longObject.SetActive(formationType == BattleFormationType.BurningCrusade);
		
		bottomObject.transform.localPosition = (formationType == BattleFormationType.BurningCrusade) ? new Vector3(0, -290, 0) : new Vector3(0, -320, 0);

		//创建阵法预览
		preview = ((GameObject)Instantiate(previewPrefab)).GetComponent<FormationPreview>();
		// The preview is drawn in the screen rectangle between these two anchors.
		preview.initFormationPreview(previewTopLeft, previewBottomRight);

		//初始化一些数据
		allHeroIDs = new List<int>();
		// Only the list view for this type uses the panel as its delegate.
		currentListView().setDelegate(this);
		tabView.chooseEvent += chooseType;

		if(formationType == BattleFormationType.AllHeroes) {
			List<HeroMetadata> tempHeroMetaData = HeroDataStore.getAllSortByRartiy();
			foreach(HeroMetadata data in tempHeroMetaData){
				allHeroIDs.Add(data.heroID);
			}
		}else{
			foreach(HeroCardUnitData unitdata in HeroCardData.GetAllHeroList()){
				allHeroIDs.Add(unitdata.heroBaseData.heroId);
			}
		}

		if (formationType == BattleFormationType.BurningCrusade) {
			ShieldObject.gameObject.SetActive(true);
			// Shows the bag count of the resurge item; resurgeFinish refreshes the same label
			// after a revive.
			ShieldCountLabel.text = BagData.GetItemCount(20000093).ToString();
		}	

		if(formationType == BattleFormationType.InfiniteRoad){

			ButtonsRoot.gameObject.SetActive(false);
			timeCrackList.SetActive(true);

			INFINITEROAD_CANCOUNT = InfiniteRoadHeroCountDataStore.getMaxHeroCountByLevel(PlayerDetailData.getCurrent().level);
			for(int i=0; i<INFINITEROAD_MAXCOUNT; i++) {
				// Each ready slot reports its index through chooseHero. loadTimeCrackList sets
				// that index to the hero's position in heroIDs, so tapping a slot toggles the same
				// hero as tapping it in the list.
				ReadyHeroList[i].chooseEvent += chooseHero;
			}
			for(int i = 0; i < 12; i++) {
				// Slot i reads the data for count i + 1. A slot with no entry keeps its existing
				// label text.
				if(InfiniteRoadHeroCountDataStore.getDataByCount(i + 1) != null) {
					LockLevelList[i].text = string.Format(Localization.Get("TimeCrackLevelLock"),
						InfiniteRoadHeroCountDataStore.getDataByCount(i + 1).playerLevel.ToString());
				}
			}
		}

		if(formationType == BattleFormationType.FriendFight) {
			int friendCost = PlayerExpDataStore.getDataByLevel(PlayerDetailData.getCurrent().level).fightFriendPoint;
			// The cost is shown green when current energy covers it and red otherwise. For
			// example, energy 8 against a cost of 10 shows red.
			EnergyCountLabel.text = PlayerDetailData.getCurrent().energy >= friendCost
				? Tools.ChangeColor(friendCost.ToString(), TextColor.Green)
				: Tools.ChangeColor(friendCost.ToString(), TextColor.Red);
			EnergyCountLabel.gameObject.SetActive(true);
		}
		
		// Starts on the "all" tab by sharing the allHeroIDs list object.
		heroIDs = allHeroIDs;
		
		if(GameCore.singleTon().gameMode == GameMode.Normal){
			// In normal play the saved formation is loaded only when no fight-screen guide step
			// takes over.
			if(!Singleton<GuideManager>.Instance.CheckGuide(GuideTirggerType.FightScreen, true))
			{
			   loadFormation();
			}
		}else{
			loadFormation();
		}
		
		// Cells are built after loadFormation, so configCellWithIndex can mark the loaded picks as
		// chosen.
		currentListView().reloadData();
		currentListView().backToTop();
    }
    
	//检测没死亡的是否都在前部，如果不是就重排
	private void leaveDeadIDs(List<int> pSourceList)
	{
		// Moves dead heroes to the end and keeps each group in its order. For example, [3 dead, 5,
		// 7 dead, 9] becomes [5, 9, 3, 7]. Dead IDs are collected first because removing from
		// pSourceList while looping over it would throw.
		List<int> deadList = new List<int>();
		foreach(int id in pSourceList) {
			if(CrusadeCheckData.getCrusadeHero(id).isDead)
			{
				deadList.Add(id);
			}
		}
		foreach(int id in deadList) {
			pSourceList.Remove(id);
		}
		pSourceList.AddRange(deadList);
	}

	//点击关闭
	public void sure()
	{
        // Does nothing when no hero is chosen.
        if (choosedIDs.Count <= 0) {
			return;
		}

		int minCount = 0;
		if(formationType == BattleFormationType.MainLine
			|| formationType == BattleFormationType.ArenaAttack
			|| formationType == BattleFormationType.BurningCrusade
            || formationType == BattleFormationType.FriendFight)
		{
			// Only these four types require a minimum, which is capped by the number of available
			// heroes: owning 3 heroes gives a minimum of 3, and owning 8 gives 5. Other types
			// accept any non-empty pick.
			minCount = Mathf.Min(allHeroIDs.Count, 5);
		}		
		if(choosedIDs.Count < minCount){
			// With too few picks, fighting waits for the player's answer to a yes/no prompt.
			JudgeChoosedCount(minCount);
		} else {
			reallyFight();
		}

		// Only the two defence types close the window here.
		if(formationType == BattleFormationType.ArenaDefence || formationType == BattleFormationType.ScoreDefence){
			Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.FormationPanel);
		}
	}

	//点击退出按钮
	public void exit()
	{
        Singleton<SoundManager>.Instance.playerUISound(UISoundType.BackHome);
		if(exitEvent != null){
			exitEvent();
		}
		if(formationType == BattleFormationType.ArenaDefence || formationType == BattleFormationType.ScoreDefence){
			Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.FormationPanel);
		}
	}
	
	#region HANDLE METHOD
	//检测选择的英雄个数是否满足要求
	private void JudgeChoosedCount(int pMaxCount)
	{
		if (choosedIDs.Count < pMaxCount) {
			DlgYesNoUIData pWindowData = new DlgYesNoUIData(SureFightDlgHandle,
				string.Empty, 
				string.Format(Localization.Get("Tip_NoMaxFightCount"), pMaxCount.ToString()), 
				DlgYesNoType.YesNo, 
				string.Empty, 
				string.Empty);
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, pWindowData);
		} else {
			reallyFight();
		}
	}

	//处理检测个数是否满足的回调
	private void SureFightDlgHandle(int pResult)
	{
		// A result of 1 means the player confirmed.
		if (pResult == 1) {
			reallyFight();
		}
	}

	//真的关闭
	private void reallyFight()
	{ 
        Singleton<SoundManager>.Instance.playerUISound(UISoundType.BeginBattle);
		if(sureEvent != null){
			// Subscribers get the panel's own choosedIDs list object, so any later pick changes
			// what they hold.
			sureEvent(choosedIDs);
		}
	}

	//复活英雄回调
	private void resurgeFinish(params object[] pArgs)
	{
		// Runs on the CrusadeResurge event. It closes the wait dialog opened in sureResurge, then
		// rebuilds the cells so the revived hero's bars and buttons update.
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
		currentListView().reloadData();

		//更新复活道具数量
		ShieldCountLabel.text = BagData.GetItemCount(20000093).ToString();
	}

	//复活英雄
	private void resurgeHero(int pIndex)
	{
		// pIndex is the cell's index into heroIDs, as sent by FormationAdvancedCell.resurge.
		currentResurgeIndex = pIndex;

		//检测道具数量
		BagItemData tempBagItem = BagData.getBagItemData(20000093);
		ItemMetadata tempItemMetadata = ItemDataStore.getItemData(20000093);
		
		HeroCardUnitData tempUnitData = HeroCardData.getHeroCardUnitData(heroIDs[pIndex]);
		HeroMetadata heroData = HeroDataStore.getDataByHeroID(heroIDs[pIndex]);
		// If the player holds at least one resurge item, a confirm dialog names the item and the
		// hero. With none, a plain notice about the missing item appears.
		if(tempBagItem != null && tempBagItem.itemCount > 0){
			DlgYesNoUIData pData = new DlgYesNoUIData(sureResurge,
			                                          Localization.Get("BurningCrusade_ResurgeHero"),
			                                          string.Format(Localization.Get("BurningCrusade_SureResurge"), 
			                                                        Localization.Get(tempItemMetadata.itemNameID.ToString()),
			                                                        HeroDataStore.getNameOfAvatarIndex(heroData,tempUnitData.heroBaseData.avatarIndex)),
			                                          DlgYesNoType.YesNo,
			                                          string.Empty,
			                                          string.Empty);
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, pData);
		}else{
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, string.Format(Localization.Get("BurningCrusade_NotEnough"), Localization.Get(tempItemMetadata.itemNameID.ToString())));
		}
	}

	//复活英雄二次确认
	private void sureResurge(int pSure)
	{
		if(pSure == 1){
			// The wait dialog stays open until resurgeFinish handles the CrusadeResurge event.
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
			CrusadeResurgeData.requestCrusadeResurgeData(heroIDs[currentResurgeIndex]);
		}
		
	}
	//筛选英雄
	private void chooseType(int pIndex)
	{
		currentListView().backToTop();
		
		if(pIndex == 0){
			heroIDs = allHeroIDs;	//全部
			currentListView().reloadData();
			return;
		}
		
		// Filtered tabs build a new list and leave allHeroIDs untouched. Filtering does not change
		// choosedIDs, and configCellWithIndex re-marks chosen heroes from it.
		heroIDs = new List<int>();
		foreach(int i in allHeroIDs){
			// Tab 0 is "all", so tab n matches heroPosition n-1 (HeroPosition: 0 front, 1 centre,
			// 2 back).
			if(HeroDataStore.getDataByHeroID(i).heroPosition == pIndex - 1)	//因为数据存着0是无定位的，所以要-1
			{
				heroIDs.Add(i);
			}
		}
		
		currentListView().reloadData();
	}

    public void removeHero(string pIndexStr)
    {
        // pIndexStr is a position in choosedIDs (a preview slot), not a list index. int.Parse
        // throws on text that is not a number.
        int pIndex = int.Parse(pIndexStr);
        if (pIndex >= choosedIDs.Count){
		    return;
        }
        //找到对应的cell，取消标注
        foreach (FormationCell cell in currentListView().getCells())
        {
            if (heroIDs[cell.index] == choosedIDs[pIndex])
            {
                cell.setChoosed(false);
            }
        }

        // The preview is updated before choosedIDs, so both still agree on slot pIndex.
        preview.removeOne(pIndex);
        choosedIDs.RemoveAt(pIndex);
		resetPower();
		saveFormation();

    }

    public void chooseHeroWithStr(string pIndexStr)
    {
        chooseHero(int.Parse(pIndexStr));
    }

	//选择英雄【其他界面都是对队伍选择，而这里是对英雄选择】
	private void chooseHero(int pIndex)
	{
		// pIndex is an index into heroIDs reported by a cell or a ready slot. Values outside the
		// built cells, including -1, are ignored.
		if(pIndex < 0 || pIndex >= currentListView().getCells().Count)
            return;

		// On the infinite road, picks keep tap order and no preview is used. A new pick is refused
		// once INFINITEROAD_CANCOUNT is reached, so with a cap of 4 the fifth tap does nothing.
		if (formationType == BattleFormationType.InfiniteRoad) {
			FormationCell tempCell = (FormationCell)(currentListView().getCellByIndex(pIndex));
			
			if (tempCell.isChoosed) {
				tempCell.setChoosed(false);
				choosedIDs.Remove(heroIDs[pIndex]);

			} else if(choosedIDs.Count < INFINITEROAD_CANCOUNT){
				choosedIDs.Add(heroIDs[pIndex]);
				tempCell.setChoosed(true);

			}
			saveFormation();
			// The ready slots are redrawn from choosedIDs after every tap.
			loadTimeCrackList();
		} else {
			FormationCell tempCell = (FormationCell)(currentListView().getCellByIndex(pIndex));
			
			//如果已经标注去掉标注，反之标注
			if (tempCell.isChoosed) {
				tempCell.setChoosed(false);
				// The preview slot is looked up before removal, because slot numbers match
				// positions in choosedIDs.
				preview.removeOne(choosedIDs.IndexOf(heroIDs[pIndex]));//在阵型预览上去掉
				choosedIDs.Remove(heroIDs[pIndex]);
				
			} else {
				// Other types cap the team at five and keep choosedIDs sorted by heroNumber in
				// ascending order.
				if (choosedIDs.Count < 5) {
					if(choosedIDs.Count == 0){
						choosedIDs.Add(heroIDs[pIndex]);
					}else{
						// insetLength counts the chosen heroes with a smaller heroNumber, and that
						// count is the insert position. For example, with [2, 5, 9] chosen and 6
						// picked, insetLength is 2 and the list becomes [2, 5, 6, 9]. A hero with
						// an equal number goes in front of the existing one.
						int insetLength = 0;
						float changeHeroNumber = HeroDataStore.getDataByHeroID(heroIDs[pIndex]).heroNumber;
						for(int i = 0; i < choosedIDs.Count; i ++) {
							float currentHeroNumber = HeroDataStore.getDataByHeroID(choosedIDs[i]).heroNumber;
							if(changeHeroNumber > currentHeroNumber) {
								insetLength++;
							}
						}
						if (insetLength >= choosedIDs.Count) {	//插到最后
							choosedIDs.Add(heroIDs[pIndex]);
						}else{	//插到中间
							choosedIDs.Insert(insetLength, heroIDs[pIndex]);
						}
					}
					
					tempCell.setChoosed(true);	
					//在阵型预览上加上
					HeroCardUnitData tempUnitData = HeroCardData.getHeroCardUnitData(heroIDs[pIndex]);
					// The hero's position in choosedIDs is its preview slot, and addOne moves
					// later models back one slot to match. A hero with no card data uses avatar
					// index 0.
					preview.addOne(choosedIDs.IndexOf(heroIDs[pIndex]), heroIDs[pIndex], tempUnitData == null ? 0 : tempUnitData.heroBaseData.avatarIndex);
					Singleton<SoundManager>.Instance.playHeroSayingSound(HeroDataStore.getModelIdOfAvatarIndex(HeroDataStore.getDataByHeroID(heroIDs[pIndex]), 0));
				}
			}
			
			resetPower();
			saveFormation();
		}
		
	}

	//重新计算英雄战力
	private void resetPower()
	{
		// AllHeroes skips the total and leaves both labels unchanged.
		if(formationType == BattleFormationType.AllHeroes) {
			return;
		}

		totalPower = 0;
		// Sums the combat value of every model in the preview, so the total follows the preview
		// rather than choosedIDs.
		foreach(Hero h in preview.heroes)		//计算战力
		{
			totalPower += h.property.getProperty(HeroAttributeType.CombatValue);
		}

		labelPower.text = string.Format(Localization.Get("CombatValue"), totalPower);
		labelPrivity.text = string.Empty;
	}

	private ListView currentListView()
	{
		// BurningCrusade uses the long list with FormationAdvancedCell rows; every other type uses
		// the short list.
		return (formationType == BattleFormationType.BurningCrusade) ? longHeroList : shortHeroList;
	}
	#endregion

	#region 无尽之路
	// 加载无尽之路已预选的英雄
	private void loadTimeCrackList()
	{
		// Fills slots from choosedIDs in order, hides the rest, and locks the slots at or past
		// INFINITEROAD_CANCOUNT. For example, 3 picks with a cap of 5 shows slots 0-2, hides 3-11
		// and locks 5-11.
		for(int i=0; i<INFINITEROAD_MAXCOUNT; i++){
			if (i < choosedIDs.Count) {
				int heroId = choosedIDs[i];
				// The slot takes the hero's position in heroIDs, so its chooseEvent toggles that
				// hero. The position is -1 if the current heroIDs does not contain the hero.
				ReadyHeroList[i].index = heroIDs.IndexOf(heroId);
				ReadyHeroList[i].gameObject.SetActive(true);
				HeroMetadata tempHeroMetadata = HeroDataStore.getDataByHeroID(heroId);
				HeroCardUnitData tempUnitData = HeroCardData.getHeroCardUnitData(heroId);
				ReadyHeroList[i].configFormationCell(
					HeroDataStore.getNameOfAvatarIndex(tempHeroMetadata, tempUnitData.heroBaseData.avatarIndex),
					HeroDataStore.getIconOfAvatarIndex(tempHeroMetadata, tempUnitData.heroBaseData.avatarIndex),
					tempUnitData.heroBaseData.star,
					tempUnitData.heroBaseData.quality,
					tempUnitData.heroBaseData.heroLevel);
			}
			else {
				ReadyHeroList[i].gameObject.SetActive(false);
			}
			LockSprite[i].gameObject.SetActive(i >= INFINITEROAD_CANCOUNT);
		}
	}
	#endregion

	#region 加载及保存阵型
	private void loadFormation()
	{
		if (formationType == BattleFormationType.InfiniteRoad) {
			for(int i = 0; i < INFINITEROAD_CANCOUNT; i++){
				// A missing key reads as -1. Only IDs that are still in heroIDs are kept.
				int heroId = PlayerPrefs.GetInt(getFormationName(i), -1);
				if(heroIDs.Contains(heroId)){
					choosedIDs.Add(heroId);
				}
			}
			loadTimeCrackList();
			// The power label's parent is hidden on the infinite road, where no preview is built.
			labelPower.transform.parent.gameObject.SetActive(false);
		} else {
			for(int i=0; i<5; i++){
				int heroId = PlayerPrefs.GetInt(getFormationName(i), -1);
				//燃烧的远征如果是死了的就不加载
				if(formationType == BattleFormationType.BurningCrusade && CrusadeCheckData.getCrusadeHero(heroId).isDead)
				{
					continue;
				}
				
				if(heroIDs.Contains(heroId)){
					HeroCardUnitData tempUnitData = HeroCardData.getHeroCardUnitData(heroId);
					choosedIDs.Add(heroId);
					// Each kept hero is appended, so its index is the next preview slot and
					// skipped saves leave no gaps.
					preview.addOne(choosedIDs.IndexOf(heroId), heroId, tempUnitData == null ? 0 : tempUnitData.heroBaseData.avatarIndex);
				}
			}
			
			resetPower();
		}
		
	}

	private void saveFormation()
	{
		// Writes choosedIDs to slots 0 to n-1 and -1 to the remaining slots, up to 12 on the
		// infinite road or 5 otherwise, so a shorter team overwrites old entries.
		if (formationType == BattleFormationType.InfiniteRoad) {
			for(int i = 0; i<choosedIDs.Count; i++){
				PlayerPrefs.SetInt(getFormationName(i), choosedIDs[i]);
			}
			for(int i=choosedIDs.Count; i<INFINITEROAD_MAXCOUNT; i++){
				PlayerPrefs.SetInt(getFormationName(i), -1);
			}
		} else {
			for(int i=0; i<choosedIDs.Count; i++){
				PlayerPrefs.SetInt(getFormationName(i), choosedIDs[i]);
			}
			//删除前多余的记录
			for(int i=choosedIDs.Count; i<5; i++){
				PlayerPrefs.SetInt(getFormationName(i), -1);
			}
		}
		
	}
	
	private string getFormationName(int pIndex)
	{
		// The key joins the identity key, the formation type, GameCore's maskFormationHero value
		// and the slot number, so each identity and formation type keeps separate saves.
		string prefsName = Singleton<DataManager>.Instance.getIdentityKey()
			+ "Formation_" + formationType.ToString()
				+ "_" + GameCore.singleTon().maskFormationHero.ToString()
					+ pIndex;
		return prefsName;
	}
	#endregion

	#region LISTVIEW DELEGATE
	public int numberOfCells(UIGrid pContainer)
	{
		return heroIDs.Count;
	}
	
	public ListCell configCellWithIndex(UIGrid pContainer, int pIndex)
    {
        HeroMetadata metaDataPart = HeroDataStore.getDataByHeroID(heroIDs[pIndex]);
        HeroCardUnitData tempHeroUnitData = HeroCardData.getHeroCardUnitData(heroIDs[pIndex]);
        // Heroes without card data show level, quality, star and avatar index as 0.
        int tempLevel = 0;
        int tempQuality = 0;
        int tempStar = 0;
        int tempAvatarIndex = 0;
        if(HeroCardData.getHeroCardUnitData(heroIDs[pIndex]) != null)
        {
            tempLevel = tempHeroUnitData.heroBaseData.heroLevel;
            tempQuality = tempHeroUnitData.heroBaseData.quality;
            tempStar = tempHeroUnitData.heroBaseData.star;
            tempAvatarIndex = tempHeroUnitData.heroBaseData.avatarIndex;
        }

        // Crusade rows also carry HP and MP ratios from the crusade state and can raise resurge.
        // In both branches, a hero already in choosedIDs is shown as chosen.
        if (formationType == BattleFormationType.BurningCrusade) {
			FormationAdvancedCell tempCell = NGUITools.AddChild(pContainer.gameObject, advancedCellPrefab).GetComponent<FormationAdvancedCell>();
			CrusadeHeroStateData t_HeroState = CrusadeCheckData.getCrusadeHero(heroIDs[pIndex]);
			tempCell.configFormationAdvancedCell(
				HeroDataStore.getNameOfAvatarIndex(metaDataPart, tempAvatarIndex),
				HeroDataStore.getIconOfAvatarIndex(metaDataPart, tempAvatarIndex),
				tempStar,
				tempQuality,
				tempLevel,
				t_HeroState.hpRatio,
				t_HeroState.mpRatio);
			// Each new cell is wired to chooseHero, which receives the cell's index into heroIDs.
			tempCell.chooseEvent += chooseHero;
			tempCell.resurgeEvent += resurgeHero;
			
			if (choosedIDs.Contains(heroIDs[pIndex])) {
				tempCell.setChoosed(true);
			}
			
			return tempCell;
		} else {
			FormationCell tempCell = NGUITools.AddChild(pContainer.gameObject, cellPrefab).GetComponent<FormationCell>();
			tempCell.configFormationCell(
				HeroDataStore.getNameOfAvatarIndex(metaDataPart, tempAvatarIndex),
				HeroDataStore.getIconOfAvatarIndex(metaDataPart, tempAvatarIndex),
                tempStar,
				tempQuality,
				tempLevel);
			tempCell.chooseEvent += chooseHero;
			
			if (choosedIDs.Contains(heroIDs[pIndex])) {
				tempCell.setChoosed(true);
			}
			
			return tempCell;
		}        
	}

	public void finishLoading(UIGrid pContainer)
	{}
	#endregion
}
