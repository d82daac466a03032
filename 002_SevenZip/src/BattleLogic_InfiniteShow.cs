/*
 * Runs a fixed-length battle that moves a hero party along the road points of maps taken in turn,
 * with one generated enemy wave per round. startLogic splits the formation into up to five
 * fighters and a backup queue, then initBattle and enterMap place the party and start round 1.
 * After each won round, keepGoing sends the survivors running to the next fight point, and
 * locatedFinish either starts the next round or, if the run crossed a transfer point, moves the
 * party to the next map through enterMap. Dead fighters are queued in order and replaced by
 * backups the player taps. The battle ends through delayOver, after a finishing conversation if
 * one exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleLogic_InfiniteShow : BattleLogic
{	
	/// <summary>
	/// Path of the current map, returned by battleMap.setMap in enterMap; a fight stands at the
	/// point at roadIndex and faces the point after it.
	/// </summary>
	public List<MapRoadPoint> roadPoints;
	/// <summary>
	/// Index into roadPoints of the current fight point; reset to 0 on each new map and moved
	/// forward by keepGoing when its scan reaches a Fight point.
	/// </summary>
	private int roadIndex;
	/// <summary>
	/// Counts maps entered; enterMap takes it modulo the map count, so with 3 maps the sequence is
	/// 0, 1, 2, 0 and so on.
	/// </summary>
	private int mapIndex;
	
	/// <summary>
	/// Set by keepGoing when a run passes a Transfer point, so locatedFinish teleports the party
	/// instead of starting the next round; cleared when enterMap places the party on a new map
	/// after round 1.
	/// </summary>
	private bool startTransfer = false;
	/// <summary>
	/// Friends that have finished their run during a transfer; reset to 0 once it reaches the
	/// number of in-battle friends.
	/// </summary>
	private int transferReadyCount = 0;
	
	/// <summary>
	/// Heroes after the first five of the formation; the UI picks from it by index and a picked
	/// hero is removed.
	/// </summary>
	private List<int> backUpIDs;//缓存上场后备ID
	/// <summary>
	/// Read first-in first-out, so the earliest death is replaced first.
	/// </summary>
	private List<int> deadIDs;//死亡队列
	
	//阵容固定，不存在死亡上场的情况
	private List<int> friendIDList;//玩家阵容和新上场的拷贝
	/// <summary>
	/// Monsters and bosses of the current wave, rebuilt by generateOneWave every round.
	/// </summary>
	private List<BattleMonster> enemyIDList;
	
	/// <summary>
	/// Prefab instantiated at a hero's position whenever heroes appear, leave for a transfer or
	/// enter as a backup.
	/// </summary>
	private GameObject transferLight;
	
	/// <summary>
	/// Set once the finishing conversation has been looked up, so checkConversation never returns a
	/// conversation after that.
	/// </summary>
	private bool conversationOver = false;
	/// <summary>
	/// Guards delayOver so the exit sequence runs only once even if several paths start it.
	/// </summary>
	private bool hasOver = false;
	/// <summary>
	/// Set by both showTip and hideTip, so the backup tip is no longer scheduled after it has been
	/// shown or after the first tap.
	/// </summary>
	private bool hasShowTips = false;
	
	/// <summary>
	/// Preloads each formation hero's skills, reads the round count from
	/// BattleInfiniteShowDataStore, turns off auto play and hides the pause, auto and speed
	/// controls, then splits the formation before starting.
	/// </summary>
	public override void startLogic(List<int> pFormationIDs)
	{
		transferLight = Resources.Load("GameUnits/Heroes/Others/TransferLight") as GameObject;
		
		battleMap.cameraCtrl.limitRotateY = false;
		//动画预加载
		foreach(int lHeroID in pFormationIDs)
		{
			HeroCardUnitData lData = HeroCardData.getHeroCardUnitData(lHeroID);
			preloadSkillOfHero(lData);
		}
		//动画预加载
		
		//战斗配置
		battleRoundCount = BattleInfiniteShowDataStore.getDefault().strikeNumber;
		
		//战斗配置
		isAuto = false;
		battleUI.showPause(false);
		battleUI.showAuto(false);
		battleUI.showSpeed(false);
		
		normalMusic = BackgroundMusicType.BattleNormal;
		bossMusic = BackgroundMusicType.BattleBoss;
		
		//保存后备状态
		backUpIDs = new List<int>();
		deadIDs = new List<int>();
		friendIDList = new List<int>();
		// Example: a formation of 7 IDs puts indices 0 to 4 in friendIDList and 5 to 6 in
		// backUpIDs; a formation of 3 leaves the backup list empty.
		for(int i=0; i<pFormationIDs.Count; i++){
			if(i < 5) friendIDList.Add(pFormationIDs[i]);
			else backUpIDs.Add(pFormationIDs[i]);
		}
		// This sort fixes the order that UI slots and formation positions follow.
		friendIDList.Sort(HeroDataStore.compareHero);
		//保存参战状态
		battleUI.getUIReady(friendIDList);
		battleUI.showBackUpList(true);
		battleUI.refreshBackUpList(backUpIDs);
		// A tap on a backup entry passes its index in backUpIDs to replaceADeadID.
		battleUI.tapBackUpHeroEvent += replaceADeadID;
		//保存后备状态
		
		//开始战斗
		initBattle();
	}
	
	/// <summary>
	/// isInit makes repeated calls do nothing. The round counter is set to 1 before enterMap
	/// because enterMap and delayEnterMap branch on round 1 to create the party instead of moving
	/// it.
	/// </summary>
	protected override void initBattle()
	{
		if(isInit)
			return;
		isInit = true;
		
		//准备战斗
		//界面
		battleUI.showBattleUI(true);
		//地图
		battleMap.sceneTrans.gameObject.SetActive(true);
		//音乐
		Singleton<SoundManager>.Instance.playBackgroundMusic(normalMusic);
		//摄像机
		battleMap.cameraCtrl.enabled = true;
		battleMap.cameraCtrl.enableFollow(true);
		//状态
		status = BattleLogicState.Ready;//(ready文本显示  自动状态)
		
		//准备战斗
		
		currentRound = 1;
		
		//进入地图
		enterMap();
	}
	
	protected override void startBattle()
	{
		base.startBattle();
		// The opening conversation is checked 2 seconds after the base battle start;
		// checkConversation finds one only in round 1.
		TimedDelayCall.startCalling(gameObject, 2f, startConversation);
	}
	
	private void startConversation()
	{
		checkConversation(true);
	}
	
	/// <summary>
	/// Returns true only if a conversation was shown, in which case ending the battle is left to
	/// conversationEnd. The start list plays only with pIsStart in round 1, the finish list only
	/// without it when currentRound equals battleRoundCount. Reaching the finish case sets
	/// conversationOver even when its list is null or empty, so later calls return false at once.
	/// </summary>
	private bool checkConversation(bool pIsStart)
	{
		if(conversationOver)
			return false;
		
		int[] idList = new int[0];
		if(currentRound == 1 && pIsStart){
			idList = BattleInfiniteShowDataStore.getDefault().startConversationList;
		}
		else if(currentRound == battleRoundCount && !pIsStart){
			idList = BattleInfiniteShowDataStore.getDefault().finishConversationList;
			conversationOver = true;
		}
		
		bool lResult = idList!=null && idList.Length>0;
		
		if(lResult){
			battleUI.showConversation(idList);
			conversationStart();
		}
		return lResult;
	}
	
	/// <summary>
	/// Subscribes before pausing so conversationEnd can resume play; conversationEnd unsubscribes
	/// itself so the handler does not pile up across conversations.
	/// </summary>
	private void conversationStart()
	{
		battleUI.conversationEndEvent += conversationEnd;
		pauseAll();
	}
	
	private void conversationEnd()
	{
		battleUI.conversationEndEvent -= conversationEnd;
		resumeAll();
		
		// When the status is RoundFinish or BattleFinish the exit starts here rather than in
		// battleWin or battleLose; in any other status play only resumes.
		if(status == BattleLogicState.RoundFinish){
			StartCoroutine("delayOver");
		}
		else if(status == BattleLogicState.BattleFinish){
			StartCoroutine("delayOver");
		}
	}
	
	/// <summary>
	/// Points the world front from road point pIndex to pIndex+1 and places the friend parent at
	/// pIndex with that heading, sharing the rotation with the enemy parent. pIndex needs a
	/// following point, so it cannot be the last index.
	/// </summary>
	private void resetWorld(int pIndex)
	{
		Singleton<GameStateManager>.Instance.setWorldFront(roadPoints[pIndex].transform.position, roadPoints[pIndex+1].transform.position);
		battleMap.friendsParent.position = roadPoints[pIndex].transform.position;
		battleMap.friendsParent.rotation = Singleton<GameStateManager>.Instance.getWorldPositiveQuaternion();
		battleMap.enemiesParent.rotation = Singleton<GameStateManager>.Instance.getWorldPositiveQuaternion();
	}
	
	//因为无尽模式的关队伍走的是数据模式，而传送的关是动作模式，所以此处要进行动作模式的对象创建
	private void enterMap()
	{
		// Loads the next map in the cycle and restarts at its first road point; mapIndex is
		// incremented after use, so the first call loads map 0.
		roadPoints = battleMap.setMap(mapIndex % battleMap.maps.Count);
		roadIndex = 0;
		mapIndex++;
		
		resetWorld(0);
		battleMap.cameraCtrl.transform.position = battleMap.friendsParent.position;
		
		//创建队友对象
		if(currentRound == 1){
			// Round 1 creates the party hidden so the transfer light marks its arrival; later
			// rounds instead move the surviving heroes that keepGoing ran to the transfer point.
			initFriends();
			
			foreach(Hero lHero in Singleton<HeroManager>.Instance.getFriends()){
				lHero.hideSelf(0f);
				Instantiate(transferLight, lHero.transform.position, Quaternion.identity);
				Singleton<SoundManager>.Instance.playBattleSound(BattleSoundType.Transfer);
			}
		}
		else{
			// Cleared so the next run ends in a round start unless keepGoing finds another
			// Transfer point.
			startTransfer = false;
			List<int> tAliveIDs = new List<int>();
			foreach(Hero lHero in Singleton<HeroManager>.Instance.getInBattleHeroesByGroup(HeroGroup.Friend)){
				tAliveIDs.Add(lHero.property.heroID);
			}
			tAliveIDs.Sort(HeroDataStore.compareHero);
			
			// Survivors are re-sorted and placed by index on the new map's first segment; i % 5
			// wraps the slot index at five.
			friendsPos = chooseForHero(tAliveIDs, true, true, roadPoints[roadIndex].transform.position, roadPoints[roadIndex+1].transform.position-roadPoints[roadIndex].transform.position);
			for(int i=0; i<tAliveIDs.Count; i++){
				Hero lHero = Singleton<HeroManager>.Instance.checkShape(Singleton<HeroManager>.Instance.getFriends().Find((Hero pHero)=>{
					return pHero.property.heroID == tAliveIDs[i];
				}));
				lHero.transform.position = friendsPos[i % 5];
				lHero.judgeLine = Singleton<GameStateManager>.Instance.getJudgeLineOnWorld(friendsPos[i % 5]);
				
				Instantiate(transferLight, lHero.transform.position, Quaternion.identity);
				Singleton<SoundManager>.Instance.playBattleSound(BattleSoundType.Transfer);
			}
		}
		
		// The half-second delay lets the transfer light play before delayEnterMap shows the
		// heroes.
		TimedDelayCall.startCalling(gameObject, 0.5f, delayEnterMap);
	}
	
	private void delayEnterMap()
	{
		// Round 1 shows the party and starts the battle; later rounds show the survivors and go
		// straight to nextRound.
		if(currentRound == 1){
			//才进战场不是动作模式
			foreach(Hero lHero in Singleton<HeroManager>.Instance.getFriends()){
				lHero.showSelf(0f);
			}
			startBattle();
		}
		else{
			List<int> tAliveIDs = new List<int>();
			foreach(Hero lHero in Singleton<HeroManager>.Instance.getInBattleHeroesByGroup(HeroGroup.Friend)){
				tAliveIDs.Add(lHero.property.heroID);
			}
			tAliveIDs.Sort(HeroDataStore.compareHero);
			
			friendsPos = chooseForHero(tAliveIDs, true, true, roadPoints[roadIndex].transform.position, roadPoints[roadIndex+1].transform.position-roadPoints[roadIndex].transform.position);
			for(int i=0; i<tAliveIDs.Count; i++){
				Hero lHero = Singleton<HeroManager>.Instance.checkShape(Singleton<HeroManager>.Instance.getFriends().Find((Hero pHero)=>{
					return pHero.property.heroID == tAliveIDs[i];
				}));
				lHero.showSelf(0f);
			}
			//才进战场不是动作模式
			nextRound();
		}
	}
	
	/// <summary>
	/// Ends a won round: collects treasure, drops summoned or shaped friends, and gives each
	/// survivor a list of waypoints up to the next Fight point. Their arrivals are handled by
	/// locatedFinish.
	/// </summary>
	private void keepGoing()
	{
		//初始化财宝
		Singleton<TreasureManager>.Instance.collectAll();
		
		foreach(Hero lHero in Singleton<HeroManager>.Instance.getFriends()){
			if(lHero.isSummoned || lHero.isShaped){
				Singleton<HeroManager>.Instance.removeHero(lHero.myGroup, lHero);
			}
		}
		
		List<int> tAliveIDs = new List<int>();
		foreach(Hero lHero in Singleton<HeroManager>.Instance.getInBattleHeroesByGroup(HeroGroup.Friend)){
			tAliveIDs.Add(lHero.property.heroID);
		}
		tAliveIDs.Sort(HeroDataStore.compareHero);
		// One waypoint list per survivor, keyed by its sorted index, so every hero receives the
		// same number of points.
		Dictionary<int,List<Vector3>> runningPosDic = new Dictionary<int, List<Vector3>>();
		for(int j=0; j<tAliveIDs.Count; j++){
			runningPosDic[j] = new List<Vector3>();
		}
		
		// Starts two points ahead, skipping roadIndex+1, the facing point of the fight just won.
		// Every point adds a waypoint; a Fight point also becomes the new roadIndex and ends the
		// scan, while a Transfer point marks the run for teleport and the scan goes on. Without a
		// Fight point the run ends at the last road point.
		for(int m=roadIndex+2; m<roadPoints.Count; m++){
			// friendsParent is set to half scale while the waypoint formations are chosen and set
			// back to full scale after the loop.
			battleMap.friendsParent.localScale = Vector3.one * 0.5f;
			battleMap.friendsParent.position = roadPoints[m].transform.position;
			if(m+1 < roadPoints.Count){
				battleMap.friendsParent.rotation = Quaternion.Euler(
					0, UsefulMath.angleAroundAxis(Vector3.right, roadPoints[m+1].transform.position-roadPoints[m].transform.position, Vector3.up), 0);
				friendsPos = chooseForHero(tAliveIDs, true, true, roadPoints[m].transform.position, roadPoints[m+1].transform.position-roadPoints[m].transform.position);
			}
			else{
				battleMap.friendsParent.rotation = Quaternion.Euler(
					0, UsefulMath.angleAroundAxis(Vector3.right, roadPoints[m].transform.position-roadPoints[m-1].transform.position, Vector3.up), 0);
				friendsPos = chooseForHero(tAliveIDs, true, true, roadPoints[m-1].transform.position, roadPoints[m].transform.position-roadPoints[m-1].transform.position);
			}
			
			if(roadPoints[m].pointType == RoadPointType.Normal){
				for(int i=0; i<tAliveIDs.Count; i++){
					runningPosDic[i].Add(friendsPos[i % 5]);
				}
			}
			else if(roadPoints[m].pointType == RoadPointType.Fight){
				for(int i=0; i<tAliveIDs.Count; i++){
					runningPosDic[i].Add(friendsPos[i % 5]);
				}
				roadIndex = m;
				break;
			}
			else if(roadPoints[m].pointType == RoadPointType.Transfer){
				startTransfer = true;
				for(int i=0; i<tAliveIDs.Count; i++){
					runningPosDic[i].Add(friendsPos[i % 5]);
				}
			}
		}
		
		for(int i=0; i<tAliveIDs.Count; i++){
			Hero lHero = Singleton<HeroManager>.Instance.checkShape(Singleton<HeroManager>.Instance.getFriends().Find((Hero pHero)=>{
				return pHero.property.heroID == tAliveIDs[i];
			}));
			
			// If roadIndex+2 is already past the end, every list is empty and no hero is sent.
			if(runningPosDic[i].Count > 0){
				lHero.actionManager.locate(runningPosDic[i]);
			}
		}
		
		battleMap.friendsParent.localScale = Vector3.one;
	}
	
	/// <summary>
	/// Creates one player-controlled hero per friendIDList entry at formation slot i % 5 on the
	/// current segment, links its events to the UI and to this class, and fills UI slot i.
	/// </summary>
	protected override void initFriends()
	{
		friendsPos = chooseForHero(friendIDList, true, true, roadPoints[roadIndex].transform.position, roadPoints[roadIndex+1].transform.position-roadPoints[roadIndex].transform.position);
		for(int i=0; i<friendIDList.Count; i++){
			HeroCardUnitData lData = HeroCardData.getHeroCardUnitData(friendIDList[i]);
			HeroMetadata lHeroInfo = HeroDataStore.getDataByHeroID(friendIDList[i]);
			Hero lHero = Singleton<HeroManager>.Instance.createHero(HeroGroup.Friend, HeroDataStore.getModelIdOfAvatarIndex(lHeroInfo, lData.heroBaseData.avatarIndex));
			lHero.transform.rotation = Singleton<HeroManager>.Instance.getHeroRotationOfGroup(lHero.myGroup);
			lHero.transform.position = friendsPos[i % 5];
			lHero.configHero(HeroPropertyConfig.configFromHeroCard(lData), false);
			lHero.judgeLine = Singleton<GameStateManager>.Instance.getJudgeLineOnWorld(friendsPos[i % 5]);
			lHero.isAuto = false;
			lHero.isFocusable = true;
			//listener
			lHero.getEffectEvent += checkStates;
			lHero.hpChangeEvent += battleUI.heroHpChanged;
			lHero.mpChangeEvent += battleUI.heroMpChanged;
			lHero.dieEvent += battleUI.heroDeadSign;
			lHero.vigorousEvent += battleUI.heroVigorousSign;
			
			// addADeadID queues the hero for replacement when it dies; locatedFinish reacts when
			// its run ends.
			lHero.dieEvent += addADeadID;
			lHero.locatedEvent += locatedFinish;
			
			//更新界面
			battleUI.setHeroIcon(i, HeroDataStore.getIconOfAvatarIndex(lHeroInfo, lData.heroBaseData.avatarIndex), lHero.property.heroStar, lHero.property.heroQuality, lHero.property.heroLevel);
			battleUI.setHeroNull(i, false);
			battleUI.heroHpChanged(i);
			battleUI.heroMpChanged(i);
			battleUI.heroDeadSign(i);
			battleUI.heroVigorousSign(i);
		}
	}
	
	/// <summary>
	/// Builds the wave for currentRound and creates each monster as an automatic, unfocusable enemy
	/// placed along the same segment as the friends; markBoss receives the boss flag and 1.2.
	/// </summary>
	protected override void initEnemies()
	{
		generateOneWave(currentRound);
		enemiesPos = chooseForMonster(enemyIDList, false, true, roadPoints[roadIndex].transform.position, roadPoints[roadIndex+1].transform.position-roadPoints[roadIndex].transform.position);
		for(int i=0; i<enemyIDList.Count; i++){
			BattleMonster lBattleMonster = enemyIDList[i];
			MonsterMetadata lMonsterInfo =  MonsterDataStore.getDataByID(lBattleMonster.monsterID);
			Hero lHero = Singleton<HeroManager>.Instance.createHero(HeroGroup.Enemy, HeroDataStore.getModelIdOfAvatarIndex(HeroDataStore.getDataByHeroID(lMonsterInfo.heroID), 0));
			lHero.transform.rotation = Singleton<HeroManager>.Instance.getHeroRotationOfGroup(lHero.myGroup);
			lHero.transform.position = enemiesPos[i % 5];
			lHero.configHero(HeroPropertyConfig.configFromMonster(lMonsterInfo), false);
			lHero.isAuto = true;
			lHero.isFocusable = false;
			lHero.markBoss(lBattleMonster.isBoss, 1.2f);
			//listener
			lHero.getEffectEvent += checkStates;
			
			// buffList comes from generateOneWave, which always leaves it empty here.
			foreach(int lBuffID in lBattleMonster.buffList){
				lHero.buffManager.addABuff(lBuffID, null, null);
			}
		}
	}
	
	/// <summary>
	/// Removes summoned and shaped friends and recomputes each survivor's judgeLine from its
	/// formation slot at roadIndex, without moving the hero.
	/// </summary>
	protected override void resetFriends()
	{
		foreach(Hero lHero in Singleton<HeroManager>.Instance.getFriends()){
			if(lHero.isSummoned || lHero.isShaped){
				Singleton<HeroManager>.Instance.removeHero(lHero.myGroup, lHero);
			}
		}
		
		List<int> tAliveIDs = new List<int>();
		foreach(Hero lHero in Singleton<HeroManager>.Instance.getInBattleHeroesByGroup(HeroGroup.Friend)){
			tAliveIDs.Add(lHero.property.heroID);
		}
		tAliveIDs.Sort(HeroDataStore.compareHero);
		
		friendsPos = chooseForHero(tAliveIDs, true, true, roadPoints[roadIndex].transform.position, roadPoints[roadIndex+1].transform.position-roadPoints[roadIndex].transform.position);
		for(int i=0; i<tAliveIDs.Count; i++){
			Hero lHero = Singleton<HeroManager>.Instance.checkShape(Singleton<HeroManager>.Instance.getFriends().Find((Hero pHero)=>{
				return pHero.property.heroID == tAliveIDs[i];
			}));
			lHero.judgeLine = Singleton<GameStateManager>.Instance.getJudgeLineOnWorld(friendsPos[i % 5]);
		}
	}
	
	protected override void resetEnemies()
	{
		Singleton<HeroManager>.Instance.clearEnemies();
		//creat enemies
		initEnemies();
	}
	
	/// <summary>
	/// Only waves 1 to 10 are mapped to strikeMonster and strikeBoss arrays. Regular monsters are
	/// added first and bosses after with isBoss set, none with buffs; the list is then sorted with
	/// compareMonster, so positions follow that order rather than the data order.
	/// </summary>
	private void generateOneWave(int pWave)
	{
		int[] lMonsters = null;
		int[] lBoss = null;
		
		if(pWave == 1){
			lMonsters = BattleInfiniteShowDataStore.getDefault().strikeMonster01;
			lBoss = BattleInfiniteShowDataStore.getDefault().strikeBoss01;
		}
		else if(pWave == 2){
			lMonsters = BattleInfiniteShowDataStore.getDefault().strikeMonster02;
			lBoss = BattleInfiniteShowDataStore.getDefault().strikeBoss02;
		}
		else if(pWave == 3){
			lMonsters = BattleInfiniteShowDataStore.getDefault().strikeMonster03;
			lBoss = BattleInfiniteShowDataStore.getDefault().strikeBoss03;
		}
		else if(pWave == 4){
			lMonsters = BattleInfiniteShowDataStore.getDefault().strikeMonster04;
			lBoss = BattleInfiniteShowDataStore.getDefault().strikeBoss04;
		}
		else if(pWave == 5){
			lMonsters = BattleInfiniteShowDataStore.getDefault().strikeMonster05;
			lBoss = BattleInfiniteShowDataStore.getDefault().strikeBoss05;
		}
		else if(pWave == 6){
			lMonsters = BattleInfiniteShowDataStore.getDefault().strikeMonster06;
			lBoss = BattleInfiniteShowDataStore.getDefault().strikeBoss06;
		}
		else if(pWave == 7){
			lMonsters = BattleInfiniteShowDataStore.getDefault().strikeMonster07;
			lBoss = BattleInfiniteShowDataStore.getDefault().strikeBoss07;
		}
		else if(pWave == 8){
			lMonsters = BattleInfiniteShowDataStore.getDefault().strikeMonster08;
			lBoss = BattleInfiniteShowDataStore.getDefault().strikeBoss08;
		}
		else if(pWave == 9){
			lMonsters = BattleInfiniteShowDataStore.getDefault().strikeMonster09;
			lBoss = BattleInfiniteShowDataStore.getDefault().strikeBoss09;
		}
		else if(pWave == 10){
			lMonsters = BattleInfiniteShowDataStore.getDefault().strikeMonster10;
			lBoss = BattleInfiniteShowDataStore.getDefault().strikeBoss10;
		}
		
		enemyIDList = new List<BattleMonster>();
		for(int i=0; i<lMonsters.Length; i++){
			BattleMonster lMonster = new BattleMonster();
			lMonster.monsterID = lMonsters[i];
			lMonster.isBoss = false;
			lMonster.buffList = new int[0];
			enemyIDList.Add(lMonster);
		}
		for(int i=0; i<lBoss.Length; i++){
			BattleMonster lMonster = new BattleMonster();
			lMonster.monsterID = lBoss[i];
			lMonster.isBoss = true;
			lMonster.buffList = new int[0];
			enemyIDList.Add(lMonster);
		}
		enemyIDList.Sort(MonsterDataStore.compareMonster);
		// The fog is moved to the front of the friend group only if the map has one.
		if(battleMap.fogTrans != null){
			battleMap.fogTrans.position = Singleton<HeroManager>.Instance.getFrontOfGroup(HeroGroup.Friend);
		}
	}
	
	/// <summary>
	/// Called with a hero's position ID when that hero finishes its run. In a transfer each
	/// arriving hero flashes and fades out over 0.3 seconds, with the sound only for the first;
	/// when arrivals reach the number of in-battle friends, all runs are cancelled and enterMap
	/// runs one second later. Otherwise the first arrival cancels every run, turns the world to the
	/// new roadIndex and starts the next round.
	/// </summary>
	private void locatedFinish(int pPositionID)
	{
		if(startTransfer){
			transferReadyCount++;
			
			Hero lHero = Singleton<HeroManager>.Instance.checkShape(Singleton<HeroManager>.Instance.getFriends().Find((Hero pHero)=>{
				return pHero.property.heroPositionID == pPositionID;
			}));
			Instantiate(transferLight, lHero.transform.position, Quaternion.identity);
			if(transferReadyCount == 1){
				Singleton<SoundManager>.Instance.playBattleSound(BattleSoundType.Transfer);
			}
			lHero.hideSelf(0.3f);
			
			// Example: with 4 friends in battle, the fourth arrival resets the counter and
			// triggers the map change.
			if(transferReadyCount >= Singleton<HeroManager>.Instance.getInBattleHeroesByGroup(HeroGroup.Friend).Count){
				transferReadyCount = 0;
				foreach(Hero lRideHero in Singleton<HeroManager>.Instance.getInBattleHeroesByGroup(HeroGroup.Friend)){
					lRideHero.actionManager.cancelLocate();
				}
				TimedDelayCall.startCalling(gameObject, 1, enterMap);
			}		
		}
		else{
			foreach(Hero lHero in Singleton<HeroManager>.Instance.getInBattleHeroesByGroup(HeroGroup.Friend)){
				lHero.actionManager.cancelLocate();
			}
			resetWorld(roadIndex);
			nextRound();
		}
	}
	
	/// <summary>
	/// The next round is started later, by locatedFinish when the run ends.
	/// </summary>
	protected override void roundWin()
	{
		//无尽闯关胜，保存后备状态
		keepGoing();//装载跑位状态
	}
	
	/// <summary>
	/// If the finishing conversation is shown, conversationEnd starts delayOver; otherwise it
	/// starts now.
	/// </summary>
	protected override void battleWin()
	{
		//最后一轮胜，进入村子
		//未完成对话，等对话
		bool isConversation = checkConversation(false);
		if(!isConversation)
			StartCoroutine("delayOver");
	}
	
	/// <summary>
	/// With backups left and time not up, the loss becomes a Stop: every enemy is frozen in place
	/// and the battle waits for replaceADeadID to bring a backup on. Otherwise the battle ends the
	/// same way as a win.
	/// </summary>
	protected override void battleLose()
	{
		//开始替补，继续战斗
		if(backUpIDs.Count > 0 && !isTimeUp)
		{
			status = BattleLogicState.Stop;
			
			foreach(Hero lHero in Singleton<HeroManager>.Instance.getInBattleHeroesByGroup(HeroGroup.Enemy)){
				Tools.SetGameObjectLayer(lHero.gameObject, GameLayer.HeroLayer);
				lHero.unlockTarget();
				lHero.clearOffset();
				lHero.stopPersistentCure();
				lHero.timeManager.stopTimer();
				lHero.skillManager.repealCurrentSkill();
				lHero.actionManager.stand();
				lHero.stateManager.changeState(HeroStateType.Stay);
			}
		}//替补结束，进入村子
		else{
			//未完成对话等对话
			bool isConversation = checkConversation(false);
			if(!isConversation)
				StartCoroutine("delayOver");
		}
	}
	
	/// <summary>
	/// Runs at most once through hasOver: waits one second, restores the hero card data saved in
	/// DataManager.backUpHeroCardData, then returns to the world in Normal mode or removes events
	/// and logs out in any other mode.
	/// </summary>
	protected IEnumerator delayOver()
	{
		if(!hasOver){
			hasOver = true;
			
			yield return new WaitForSeconds(1f);
			//恢复PVE战斗队伍
			Singleton<DataManager>.Instance.setData<HeroCardData>(Singleton<DataManager>.Instance.backUpHeroCardData);
			
			//进入村子
			if(GameCore.singleTon().gameMode == GameMode.Normal)
			{
				returnToWorld();
			}
			else{
				removeEvents();
				Singleton<GameStateManager>.Instance.logOut();
			}
		}
		yield return null;
	}
	
	//上场英雄添加到死亡队列
	private void addADeadID(int pIndex)
	{
		// pIndex is the dead hero's position ID. Every death is queued whether or not backups
		// remain; with backups the list opens and the tip is scheduled 0.2 seconds later unless
		// already shown. The judge line at the death spot is kept in deadOffset so a backup can
		// enter there, and the hero's UI and death handlers are removed so its slot stops tracking
		// it.
		if(backUpIDs.Count > 0){
			battleUI.openBackUpList();
		
			if(!hasShowTips){
				TimedDelayCall.startCalling(gameObject, 0.2f, showTip);
			}
		}
		
		//死亡对象加入死亡队列
		int tDeadID = Singleton<HeroManager>.Instance.getHeroByPositionID(pIndex).property.heroID;
		deadIDs.Add(tDeadID);
		Hero lHero = Singleton<HeroManager>.Instance.checkShape(Singleton<HeroManager>.Instance.getFriends().Find((Hero pHero)=>{
					return pHero.property.heroID == tDeadID;
		}));
		lHero.deadOffset = Singleton<GameStateManager>.Instance.getJudgeLineOnWorld(lHero.transform.position);
		lHero.getEffectEvent -= checkStates;
		lHero.hpChangeEvent -= battleUI.heroHpChanged;
		lHero.mpChangeEvent -= battleUI.heroMpChanged;
		lHero.dieEvent -= battleUI.heroDeadSign;
		lHero.vigorousEvent -= battleUI.heroVigorousSign;
		lHero.dieEvent -= addADeadID;
	}
	
	//根据死亡队列，死亡对象替换上场后备
	private void replaceADeadID(int pIndex)
	{
		// pIndex is the tapped entry's index in backUpIDs. Taps are ignored between rounds, at
		// battle end and before fighting starts.
		if(status == BattleLogicState.RoundFinish || status == BattleLogicState.BattleFinish || status == BattleLogicState.Ready)
			return;
		
		hideTip();
		
		//如果是停止状态，需要通过替补环节开始战斗，点击替补，变成战斗状态
		if(status == BattleLogicState.Stop){
			// Within this class this is the only place that leaves the Stop state set by
			// battleLose: the timer resumes and every hero switches to Aid.
			status = BattleLogicState.Fighting;
			gameTimer.continueCounting();
			changeAllHeroState(HeroStateType.Aid);
		}
		
		//死亡队列中有死亡对象才能替补
		if(deadIDs.Count <= 0){
			return;
		}
		
		
		// Example: if A then B died, the first tap replaces A and the second B, whichever backup
		// each tap picks.
		int tGetOnID = deadIDs[0];
		deadIDs.RemoveAt(0);//因为当前上场的是队列的第一个，所以可以直接踢出第一个
		if(deadIDs.Count <= 0){
			battleUI.closeBackUpList();//队列已空，关闭后备列表
		}
		
		//根据后备出场序号和死亡对象ID进行替补
		getOnBackUp(pIndex, tGetOnID);
	}
	
	//替补上场
	private void getOnBackUp(int pBackUpIndex, int pDeadID)
	{
		// The dead hero's UI slot is blanked and its position ID set to -1.
		Hero lDeadHero = Singleton<HeroManager>.Instance.checkShape(Singleton<HeroManager>.Instance.getFriends().Find((Hero pHero)=>{
			return pHero.property.heroID == pDeadID;//死亡对象 属性  位置……
		}));
		battleUI.setHeroNull(lDeadHero.property.heroPositionID, true);//头像框置空
		lDeadHero.property.heroPositionID = -1;
		// The newcomer enters two units behind the back of the friend group, shifted sideways by
		// the dead hero's deadOffset; with no friend alive the base point is the enemy front
		// instead.
		Vector3 tGetOnPos = Singleton<HeroManager>.Instance.getBackOfGroup(HeroGroup.Friend) + (Singleton<GameStateManager>.Instance.getWorldRight()*lDeadHero.deadOffset-Singleton<HeroManager>.Instance.getHeroForwardOfGroup(HeroGroup.Friend)*2 );//死亡前的位置
		if(Singleton<HeroManager>.Instance.getInBattleHeroesByGroup(HeroGroup.Friend).Count <= 0){
			tGetOnPos = Singleton<HeroManager>.Instance.getFrontOfGroup(HeroGroup.Enemy) + (Singleton<GameStateManager>.Instance.getWorldRight()*lDeadHero.deadOffset-Singleton<HeroManager>.Instance.getHeroForwardOfGroup(HeroGroup.Friend)*2 );//死亡前的位置
		}
		int tGetOnID = backUpIDs[pBackUpIndex];//上场英雄ID
		backUpIDs.RemoveAt(pBackUpIndex);//移除出场后备
		if(backUpIDs.Count <= 0){
			battleUI.closeBackUpList();//后备出场后，若队列为空，关闭后备列表
		}
		battleUI.refreshBackUpList(backUpIDs);//刷新后备队列
		HeroCardUnitData lData = HeroCardData.getHeroCardUnitData(tGetOnID);
		HeroMetadata lHeroInfo = HeroDataStore.getDataByHeroID(tGetOnID);
		Hero lHero = Singleton<HeroManager>.Instance.createHero(HeroGroup.Friend, HeroDataStore.getModelIdOfAvatarIndex(lHeroInfo, lData.heroBaseData.avatarIndex));
		lHero.transform.rotation = Singleton<HeroManager>.Instance.getHeroRotationOfGroup(lHero.myGroup);
		lHero.transform.position = tGetOnPos;
		lHero.configHero(HeroPropertyConfig.configFromHeroCard(lData), false);
		// Follows the battle's isAuto, which startLogic sets to false.
		lHero.isAuto = isAuto;
		lHero.isFocusable = true;
		
		
		//更新英雄位置
		friendIDList.Remove(pDeadID);
		friendIDList.Add(tGetOnID);
		friendIDList.Sort(HeroDataStore.compareHero);
		for(int i=0; i<friendIDList.Count; i++){
			Hero l1Hero = Singleton<HeroManager>.Instance.checkShape(Singleton<HeroManager>.Instance.getFriends().Find((Hero pHero)=>{
				return pHero.property.heroID == friendIDList[i];
			}));
			l1Hero.property.heroPositionID = i;
		}//走完此段，删除了死亡ID，加入了新ID，重新按顺序排列了参战队伍ID
		
		//刷新界面
		for(int i=0; i<friendIDList.Count; i++){
			Hero l1Hero = Singleton<HeroManager>.Instance.checkShape(Singleton<HeroManager>.Instance.getFriends().Find((Hero pHero)=>{
				return pHero.property.heroID == friendIDList[i];
			}));
			HeroCardUnitData lCardData = HeroCardData.getHeroCardUnitData(l1Hero.property.heroID);
			HeroMetadata lHeroInfo1 = HeroDataStore.getDataByHeroID(l1Hero.property.heroID);
			// A missing card record falls back to avatar index 0.
			int tAvatarIndex = lCardData == null ? 0 : lCardData.heroBaseData.avatarIndex;
			
			//更新界面
			battleUI.setHeroIcon(i, HeroDataStore.getIconOfAvatarIndex(lHeroInfo1, tAvatarIndex), l1Hero.property.heroStar, l1Hero.property.heroQuality, l1Hero.property.heroLevel);
			battleUI.setHeroNull(i, false);
			battleUI.heroHpChanged(i);
			battleUI.heroMpChanged(i);
			battleUI.heroVigorousSign(i);
			battleUI.heroDeadSign(i);
		}//更新界面完毕
		
		//监听事件
		lHero.getEffectEvent += checkStates;
		lHero.hpChangeEvent += battleUI.heroHpChanged;
		lHero.mpChangeEvent += battleUI.heroMpChanged;
		lHero.dieEvent += battleUI.heroDeadSign;
		lHero.vigorousEvent += battleUI.heroVigorousSign;
		//监听替补的死亡情况
		lHero.dieEvent += addADeadID;
		lHero.locatedEvent += locatedFinish;
		
		//播放闪亮
		lHero.gameObject.SetActive(false);
		StartCoroutine(delayGetOn(lHero));
	}
	
	/// <summary>
	/// Entrance takes one second: light and sound at 0.5 seconds, then the hero appears in the Aid
	/// state at 1 second, with its timer paused if HeroManager.hasShower() is true at that moment.
	/// </summary>
	protected IEnumerator delayGetOn(Hero pHero)
	{
		yield return new WaitForSeconds(0.5f);
		Instantiate(transferLight,pHero.transform.position,Quaternion.identity);
		Singleton<SoundManager>.Instance.playBattleSound(BattleSoundType.Transfer);
		yield return new WaitForSeconds(0.5f);
		pHero.gameObject.SetActive(true);
		pHero.stateManager.changeState(HeroStateType.Aid);
		if(Singleton<HeroManager>.Instance.hasShower()){
			pHero.timeManager.pauseHero();
		}
	}
	
	private void showTip()
	{
		hasShowTips = true;
		battleUI.showGetOnTip(true);
	}
	
	/// <summary>
	/// Also marks the tip as shown, so after the first tap addADeadID no longer schedules it.
	/// </summary>
	private void hideTip()
	{
		hasShowTips = true;
		battleUI.showGetOnTip(false);
	}
}
