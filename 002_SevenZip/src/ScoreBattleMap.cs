/*
 * Lays out and redraws the garrison markers of one score battle map. ScoreBattleMapConfig carries
 * the side, garrisons, lock list and parent depth. ScoreBattleMap builds the markers on its first
 * init and then refreshes them on every init. It also shows enough background pieces for the
 * player count, tints them by side, and passes marker taps on through checkGarrisonEvent.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreBattleMapConfig {

	public bool isInFriendMap;
	public List<GuildGarrison> garrisons;
	public List<LockCouple> lockList;
	public int parrentDepth;

	public static ScoreBattleMapConfig configScoreBattleMap(bool pIsFriend, List<GuildGarrison> pGarrisons, List<LockCouple> pLockList, int pParrentDepth){
		ScoreBattleMapConfig tConfig = new ScoreBattleMapConfig();
		tConfig.isInFriendMap = pIsFriend;
		tConfig.garrisons = pGarrisons;
		tConfig.lockList = pLockList;
		tConfig.parrentDepth = pParrentDepth;
		return tConfig;
	}

	/// <summary>
	/// A target is locked when any LockCouple in the list has its ID.
	/// </summary>
	public bool isTargetUnderAttack(long pTargetID){
		return lockList.Find(delegate(LockCouple obj) {
				return obj.targetID == pTargetID;
		}) != null;
	}
}

public class ScoreBattleMap : MonoNotifier {

	private ScoreBattleMapConfig config;

	public UIPanel mapPanel;
	public UITexture[] texBackGrounds;
	public GameObject garrisonContainer;
	[SerializeField]private GameObject garrisonPrefab;

	public event EventWithOneArg<long> checkGarrisonEvent;

	private List<PlayerGarrison> playerGarrisons;

	public void initScoreBattleMap(ScoreBattleMapConfig pConfig){

		config = pConfig;

		// Markers are made only on the first init, so positions and marker count are fixed then.
		// Later inits read config.garrisons by the old marker index and need at least that many
		// entries.
		if(playerGarrisons == null){
			playerGarrisons = new List<PlayerGarrison>();

			int[] coordX = null;
			int[] coordY = null;
			// Up to 5 garrisons use the first coordinate set and more use the second. Each set
			// needs one X and one Y value per garrison.
			if(config.garrisons.Count <= 5){
				coordX = ScoreBattleConstDataStore.getDefault().coordXmap1;
				coordY = ScoreBattleConstDataStore.getDefault().coordYmap1;
			}else{
				coordX = ScoreBattleConstDataStore.getDefault().coordXmap2;
				coordY = ScoreBattleConstDataStore.getDefault().coordYmap2;
			}

			for(int i = 0; i < config.garrisons.Count; ++i){
				PlayerGarrison garrison = NGUITools.AddChild(garrisonContainer, garrisonPrefab).GetComponent<PlayerGarrison>();
				garrison.transform.localPosition = new Vector3(coordX[i], coordY[i], 0);
				garrison.tapEvent += checkGarrison;
				playerGarrisons.Add(garrison);
			}
		}

		for(int i = 0; i < playerGarrisons.Count; ++i){
			PlayerGarrison garrison = playerGarrisons[i];
			garrison.initPlayerGarrison(PlayerGarrisonConfig.configPlayerGarrison(config.garrisons[i], config.isInFriendMap, config.isTargetUnderAttack(config.garrisons[i].player.playerID)));
		}

		int mapCount = getMapCount(playerGarrisons.Count);
		for(int i = 0; i < texBackGrounds.Length; ++i){
			if(i < mapCount){
				texBackGrounds[i].gameObject.SetActive(true);
				// The friend map keeps the texture's own colours; the enemy map is tinted red.
				texBackGrounds[i].color = (config.isInFriendMap ? Color.white : new Color(1, 0.5f, 0.5f));
			}else{
				texBackGrounds[i].gameObject.SetActive(false);
			}
		}

		// The map panel is placed one depth under its parent, so it renders behind the parent
		// panel's widgets.
		mapPanel.depth = config.parrentDepth - 1;
	}

	/// <summary>
	/// Picks how many background pieces to show from the player count. For example, 8 players gives
	/// 3 pieces and 17 players gives 6.
	/// </summary>
	private int getMapCount(int pPlayerCount){
		if(pPlayerCount <= 5){
			return 2;
		}
		if(pPlayerCount <= 10){
			return 3;
		}
		if(pPlayerCount <= 15){
			return 5;
		}
		if(pPlayerCount <= 20){
			return 6;
		}
		return 7;
	}

	private void checkGarrison(long pPlayerID){
		if(checkGarrisonEvent != null){
			checkGarrisonEvent(pPlayerID);
		}
	}
}
