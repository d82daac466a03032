/*
 * Owns the battle scene: it picks and loads a map prefab with its lighting, attaches the
 * state-specific BattleLogic component, and exposes positions, cameras and helpers that battle
 * logic uses during a fight. Start reads the current GameStateType, adds a component named after
 * it, and for some states builds the hero ID list for battleUI.startGame. In the two showcase
 * states it also backs up and replaces the player's card data, while most other states open the
 * formation screen with the scene hidden. initMap loads the scene for the state, and loadScene
 * places everything under a new BattleScene root before initMapPath indexes the sub-maps and road
 * points that setMap switches between. OnDestroy drops the lightmap and probe references and
 * unloads assets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///使用光照烘培之后，在Unity中使用游戏板，会丢失探针数据
///寻找一下解决方法
///http://stackoverflow.com/questions/20787419/creating-lightmapdata-from-code-in-unity3d
/// </summary>
public class BattleMap : MonoNotifier
{
    //战斗总时长（秒）
    public int battleTotalSeconds = 90;

    //相机控制器
    public BattleCameraController cameraCtrl;
    //UI控制器
    public BattleUI battleUI;

    //角色的位置
    public List<Transform> friendsSingle;
    public List<Transform> friendsDouble;

    //怪兽的位置
    public List<Transform> enemiesSingle;
    public List<Transform> enemiesDouble;

    /// <summary>
    /// BattleLogic_Show moves the camera here when the showcase starts.
    /// </summary>
    public Transform friendsParent;
    /// <summary>
    /// Moved by resetEnemySpawnPosition to sit ahead of the friendly front.
    /// </summary>
    public Transform enemiesParent;

    /// <summary>
    /// Set by initMap from an object named fogbox, and left unchanged when none exists.
    /// </summary>
    [HideInInspector]
    public Transform fogTrans;
    /// <summary>
    /// Root object created by loadScene. setMap's sub-maps, rollMap, resetEnemySpawnPosition and
    /// initMapPath all work through it.
    /// </summary>
    [HideInInspector]
    public Transform sceneTrans;

    /// <summary>
    /// Filled by initMapPath with sub-maps sorted by the two-digit suffix of their names; an index
    /// into this list is also its key in mapPathDic.
    /// </summary>
    public List<GameObject> maps;

    /// <summary>
    /// 百鬼关卡
    /// 地图中道路点的位置
    /// Key 地图索引
    /// Value 该地图的路点列表
    /// </summary>
    public Dictionary<int, List<MapRoadPoint>> mapPathDic;

    /// <summary>
    /// 看三维时的屏蔽块和与之对应的相机
    /// </summary>
    public GameObject showTimeMask;
    /// <summary>
    /// Turned on with showTimeMask by focusIn; focusOut and clearField turn it off.
    /// </summary>
    public GameObject showTimeCamera;

    void Start()
    {
        // The test state only shows a random scene with test elements and destroys this map's
        // parent, so no logic component is added.
        if (Singleton<GameStateManager>.Instance.currentState == GameStateType.TestBattleMapState)
        {
            loadRandomScene();

            //加载测试用的造型门
            GameObject.Instantiate(Resources.Load("ScenePrefabs/BattleElements_Test"));
            GameObject.Destroy(transform.parent.gameObject);
            return;
        }
        else
        {
            // The world front is the +X axis; rollMap and resetEnemySpawnPosition move things
            // along it.
            Singleton<GameStateManager>.Instance.setWorldFront(Vector3.zero, new Vector3(1.0f, 0.0f, 0.0f));

            // The component name is built from the state: ShowBattleMapState becomes
            // BattleLogic_Show, so every battle state needs a class with exactly that name.
            BattleLogic logic = (BattleLogic)gameObject.AddComponent("BattleLogic_" + Singleton<GameStateManager>.Instance.currentState.ToString().Replace("BattleMapState", string.Empty));
            logic.initLogic(this, battleUI);

            if (Singleton<GameStateManager>.Instance.currentState == GameStateType.RelicDefendBattleMapState)
            {
                List<int> ids = new List<int>();
                int teamID = -1;

                // The attacking team comes from whichever building is under attack; any team other
                // than 1 or 2 leaves ids empty.
                if (Singleton<DataManager>.Instance.mRelicDefendData.AttackPoint == RelicBuildingType.MonsterPoint)
                    teamID = Singleton<DataManager>.Instance.mRelicDefendData.mRelicAttackMonsterData.TeamID;

                else if (Singleton<DataManager>.Instance.mRelicDefendData.AttackPoint == RelicBuildingType.RoushanPoint)
                    teamID = Singleton<DataManager>.Instance.mRelicDefendData.mRelicAttackRoushanData.TeamID;

                else // RelicResourcePoint
                    teamID = Singleton<DataManager>.Instance.mRelicDefendData.mRelicAttackTowerData.TeamID;

                if(teamID == 1)
                {
                    foreach (HeroCardUnitData d in Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicTeamData.Team1HeroList)
                    {
                        // Only heroes with HP left are sent to startGame.
                        if (ViewRelicTeamData.GetHeroHPRatio(d.heroBaseData.heroId) > 0)
                            ids.Add(d.heroBaseData.heroId);
                    }
                }
                else if(teamID == 2)
                {
                    foreach (HeroCardUnitData d in Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicTeamData.Team2HeroList)
                    {
                        if (ViewRelicTeamData.GetHeroHPRatio(d.heroBaseData.heroId) > 0)
                            ids.Add(d.heroBaseData.heroId);
                    }
                }
                battleUI.startGame(ids);
                Singleton<TimerManager>.Instance.StartMarqueeTimer();
            }
            else if (Singleton<GameStateManager>.Instance.currentState == GameStateType.ShowBattleMapState)
            {
                List<int> ids = new List<int>();

                int[] Heros = BattleShowDataStore.getDefault().selfHeros;

                //备份和构造自己的队伍
                Singleton<DataManager>.Instance.backUpHeroCardData = Singleton<DataManager>.Instance.getData<HeroCardData>();
                // The card list is rebuilt from the showcase monsters, so the rest of the game
                // sees only them until BattleLogic_Show.showEnd restores the backup.
                HeroCardData tHeroData = new HeroCardData();
                tHeroData.mHeroCardList = new List<HeroCardUnitData>();
                for (int i = 0; i < Heros.Length; i++)
                {
                    MonsterMetadata hero = MonsterDataStore.getDataByID(Heros[i]);
                    ids.Add(hero.heroID);
                    tHeroData.mHeroCardList.Add(MonsterDataStore.changeToCard(hero));
                }
                Singleton<DataManager>.Instance.setData<HeroCardData>(tHeroData);
                battleUI.startGame(ids);
            }
            else if (Singleton<GameStateManager>.Instance.currentState == GameStateType.InfiniteShowBattleMapState)
            {
                List<int> ids = new List<int>();

                // Same swap as the showcase state, but the team comes from
                // BattleInfiniteShowDataStore.
                int[] Heros = BattleInfiniteShowDataStore.getDefault().selfHeros;

                //备份和构造自己的队伍
                Singleton<DataManager>.Instance.backUpHeroCardData = Singleton<DataManager>.Instance.getData<HeroCardData>();
                HeroCardData tHeroData = new HeroCardData();
                tHeroData.mHeroCardList = new List<HeroCardUnitData>();
                for (int i = 0; i < Heros.Length; i++)
                {
                    MonsterMetadata hero = MonsterDataStore.getDataByID(Heros[i]);
                    ids.Add(hero.heroID);
                    tHeroData.mHeroCardList.Add(MonsterDataStore.changeToCard(hero));
                }
                Singleton<DataManager>.Instance.setData<HeroCardData>(tHeroData);
                battleUI.startGame(ids);
            }
            else if (Singleton<GameStateManager>.Instance.currentState == GameStateType.InfiniteRoadBattleMapState)
            {
                // With no friendly heroes left, the player goes to the formation screen with the
                // battle UI and scene hidden, as in the default branch.
                if (InfiniteRoadCheckData.getCurrent().allFriendHeroList.Count > 0)
                {
                    List<int> ids = new List<int>();

                    foreach (InfiniteHeroBPData tHeroBP in InfiniteRoadCheckData.getCurrent().allFriendHeroList)
                    {
                        ids.Add(tHeroBP.heroID);
                    }
                    battleUI.startGame(ids);
                }
                else
                {
                    //真的是玩家战胜了才会出现这个逻辑
                    battleUI.openNormalFormation();
                    battleUI.showBattleUI(false);
                    sceneTrans.gameObject.SetActive(false);
                    Singleton<TimerManager>.Instance.StartMarqueeTimer();
                }
            }
            else
            {
                battleUI.openNormalFormation();
                battleUI.showBattleUI(false);
                sceneTrans.gameObject.SetActive(false);
                Singleton<TimerManager>.Instance.StartMarqueeTimer();
            }
        }

        // Runs on every non-test path once setup is done, freeing assets that are no longer
        // referenced.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public void initMap()
    {
        cameraCtrl.enabled = false;

        // Chooses the scene by state: mainline uses the fight's scene, arena and friend fights use
        // scene 33, three modes use a random one, and the rest read their own data. A state not
        // listed here loads no scene.
        if (Singleton<GameStateManager>.Instance.currentState == GameStateType.MainLineBattleMapState)
        {
            loadScene(GameCore.singleTon().fightMetadata.sceneNumberID);
        }
        else if (Singleton<GameStateManager>.Instance.currentState == GameStateType.ArenaBattleMapState ||
                 Singleton<GameStateManager>.Instance.currentState == GameStateType.FriendFightBattleMapState)
        {
            loadScene(33);
        }
        else if (Singleton<GameStateManager>.Instance.currentState == GameStateType.BurningCrusadeBattleMapState ||
                 Singleton<GameStateManager>.Instance.currentState == GameStateType.ScoreBattleMapState ||
                 Singleton<GameStateManager>.Instance.currentState == GameStateType.BossBattleMapState)
        {
            loadRandomScene();
        }
        else if (Singleton<GameStateManager>.Instance.currentState == GameStateType.InfiniteRoadBattleMapState)
        {
            loadScene(130);
        }
        else if (Singleton<GameStateManager>.Instance.currentState == GameStateType.RelicDefendBattleMapState)
        {
            loadScene(RelicBattleFieldDataStore.getSceneId((int)Singleton<DataManager>.Instance.mRelicDefendData.AttackPoint));

        }
        else if (Singleton<GameStateManager>.Instance.currentState == GameStateType.ShowBattleMapState)
        {
            loadScene(BattleShowDataStore.getDefault().sceneID);
        }
        else if (Singleton<GameStateManager>.Instance.currentState == GameStateType.InfiniteShowBattleMapState)
        {
            loadScene(BattleInfiniteShowDataStore.getDefault().sceneID);
        }

        GameObject fogObj = GameObject.Find("fogbox");
        if (fogObj != null)
        {
            fogTrans = fogObj.transform;
        }
    }

    void OnDestroy()
    {
        //那个场景是需要常驻的(ResourceManager.cs中)，测试了一下 地图应该卸载
        if ((Singleton<GameStateManager>.Instance != null) && (Singleton<GameStateManager>.Instance.currentState == GameStateType.TestBattleMapState))
        {
            return;
        }

        //这个lightmaps没有释放，有内存泄露
        //http://answers.unity3d.com/questions/323505/will-lightmap-textures-leak-if-not-released.html
        lightMapTexture = null;
        // Clearing these references together with LightmapSettings leaves the lightmap and probe
        // data unreferenced before UnloadUnusedAssets runs.
        lightProbes = null;
        LightmapSettings.lightmaps[0] = null;
        LightmapSettings.lightmaps = null;
        LightmapSettings.lightProbes = null;

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Held so OnDestroy can clear the lightmap and probes that loadScene installed.
    /// </summary>
    Texture2D lightMapTexture;
    LightProbes lightProbes;
    //这里我们只有场景、特效和探针，但是当探针数据变化时会崩
    //如果要是相变为在渲染时加载球谐光照，那么需要去掉探针
    private void loadScene(int pMapPathID)
    {
        // BeginLoadMapInfo and EndLoadMapInfo bracket the loads for one map ID.
        ResourceLoader.BeginLoadMapInfo(pMapPathID);
        GameObject SceneObj = ResourceLoader.loadMapScenePrefab();
        if (SceneObj == null)
        {
            // A missing scene prefab falls back to scene 33, the same scene that arena fights
            // load.
            loadScene(33);
            ResourceLoader.EndLoadMapInfo();
            return;
        }
        GameObject RenderObj = ResourceLoader.loadMapRenderSetting();
        GameObject SpecialEffectsObj = ResourceLoader.loadMapSpecialEffects();
        lightMapTexture = ResourceLoader.loadMapLightMapTexture();
        lightProbes = ResourceLoader.loadMapLightProbes();
        ResourceLoader.EndLoadMapInfo();

        //将战斗场景放置在另外的根节点上(ResourceManager.instance.effectRoot),而不是在上面这些资源上一个一个添加;
        //加了这个节点后，使用一层节点移动控制器远景。
        GameObject tBattleSceneParent = new GameObject();
        tBattleSceneParent.name = "BattleScene";
        sceneTrans = tBattleSceneParent.transform;

        GameObject Scene = null;
        Scene = (GameObject)GameObject.Instantiate(SceneObj);
        Scene.transform.parent = sceneTrans;
        // The scene sits 20 units along X inside the root. Moving the root, as rollMap does, moves
        // the scene, render settings and effects together.
        Scene.transform.localPosition = new Vector3(20, 0, 0);

        GameObject tObject = null;
        tObject = (GameObject)GameObject.Instantiate(RenderObj);
        tObject.transform.parent = sceneTrans;
        tObject = (GameObject)GameObject.Instantiate(SpecialEffectsObj);
        tObject.transform.parent = sceneTrans;

        // A single lightmap slot holds this map's texture as lightmapFar and replaces any previous
        // lightmaps; the probes are swapped in at the same time.
        LightmapData[] tLightmapDatas = new LightmapData[1];

        tLightmapDatas[0] = new LightmapData();
        tLightmapDatas[0].lightmapFar = lightMapTexture;

        LightmapSettings.lightmaps = tLightmapDatas;
        LightmapSettings.lightProbes = lightProbes;

        // Sub-maps and road points can only be indexed once the scene sits under sceneTrans.
        initMapPath();
    }

    private void loadRandomScene()
    {
        int Num = 0;

        //加入疑问章节的随机地图不显示
        List<MapPathMetadata> tAllPathList = MapPathDataStore.getFilteredForBattle(Singleton<DownloadManager>.Instance.GetLastOwnedChapterID());
        // Range(0, 10000) gives 0 to 9999, reduced modulo the list size: with 3 maps, a roll of
        // 9998 picks index 2.
        Num = UnityEngine.Random.Range(0, 10000) % tAllPathList.Count;

        loadScene(tAllPathList[Num].scenePathID);
    }

    private void initMapPath()
    {
        maps = new List<GameObject>();
        mapPathDic = new Dictionary<int, List<MapRoadPoint>>();

        // Searches every active descendant of the scene root, not just direct children.
        foreach (Transform tMap in sceneTrans.GetComponentsInChildren<Transform>())
        {
            if (tMap.name.Contains("Map_"))
            {
                maps.Add(tMap.gameObject);
            }
        }

        // Sorts by the last two characters of the name read as a number, so Map_03 sorts as 3. A
        // name that does not end in two digits makes int.Parse throw.
        maps.Sort((GameObject pXG, GameObject pYG) =>
        {
            int XG = int.Parse(pXG.name.Substring(pXG.name.Length - 2, 2));
            int YG = int.Parse(pYG.name.Substring(pYG.name.Length - 2, 2));
            if (XG > YG)
            {
                return 1;
            }
            else if (XG < YG)
            {
                return -1;
            }
            return 0;
        });

        for (int i = 0; i < maps.Count; i++)
        {
            // Keys are positions 0 to n-1 in the sorted list, not the numbers in the names: Map_02
            // and Map_05 become keys 0 and 1.
            mapPathDic.Add(i, new List<MapRoadPoint>());

            foreach (Transform tRoad in maps[i].GetComponentsInChildren<Transform>())
            {
                if (tRoad.name.Contains("RoadPoint_"))
                {
                    // Road points are found by name inside each sub-map and then sorted by the
                    // same two-digit rule, which gives the path order.
                    mapPathDic[i].Add(tRoad.GetComponent<MapRoadPoint>());
                }
            }

            mapPathDic[i].Sort((MapRoadPoint pXG, MapRoadPoint pYG) =>
            {
                int XG = int.Parse(pXG.name.Substring(pXG.name.Length - 2, 2));
                int YG = int.Parse(pYG.name.Substring(pYG.name.Length - 2, 2));
                if (XG > YG)
                {
                    return 1;
                }
                else if (XG < YG)
                {
                    return -1;
                }
                return 0;
            });
        }
    }

    /// <summary>
    /// 设置百鬼战斗的地图
    /// </summary>
    /// <param name="pIndex"> 地图索引 </param>
    /// <returns> 该地图的路点列表 </returns>
    public List<MapRoadPoint> setMap(int pIndex)
    {
        // Only the chosen sub-map stays active. An index that is not in mapPathDic makes the final
        // lookup throw KeyNotFoundException after every map has been hidden.
        for (int i = 0; i < maps.Count; i++)
        {
            if (i == pIndex)
            {
                maps[i].SetActive(true);
            }
            else
            {
                maps[i].SetActive(false);
            }
        }

        return mapPathDic[pIndex];
    }

    /// <summary>
    /// 滚动地图
    /// </summary>
    /// <param name="pDelta"></param>
    public void rollMap(int pDelta)
    {
        Vector3 tPosition = Singleton<HeroManager>.Instance.getFrontOfGroup(HeroGroup.Friend);
        // The cast truncates the magnitude before the integer division, so the scene moves in
        // whole steps. A magnitude of 57.8 with pDelta 20 gives 57 / 20 = 2, which places the
        // scene 40 units along the world front. A pDelta of 0 throws.
        int tDeta = (int)tPosition.magnitude / pDelta;
        sceneTrans.position = Singleton<GameStateManager>.Instance.getWorldFront() * (float)pDelta * (float)(tDeta);
    }

    /// <summary>
    /// 把场景显示出来，把怪兽移动到世界区域。
    /// </summary>
    public void resetEnemySpawnPosition()
    {
        battleUI.showBattleUI(true);
        sceneTrans.gameObject.SetActive(true);
        // Enemies are placed 24 units beyond the frontmost friend along the world front.
        enemiesParent.transform.position = Singleton<HeroManager>.Instance.getFrontOfGroup(HeroGroup.Friend) + (Singleton<GameStateManager>.Instance.getWorldFront() * 24);
    }

    public void clearField()
    {
        // Hides both show-time objects, including the mask that focusOut leaves active.
        showTimeMask.SetActive(false);
        showTimeCamera.SetActive(false);
    }

    public void focusIn(Vector3 pDrawPos)
    {
        //this可能已经被销毁
        if ((this == null) || (base.gameObject == null) || (showTimeCamera == null) || (showTimeMask == null))
        {
            return;
        }

        showTimeCamera.SetActive(true);
        showTimeMask.SetActive(true);

        if (showTimeMask.GetComponent<SkillMaskController>() != null)
        {
            showTimeMask.GetComponent<SkillMaskController>().focusIn();
        }
        // The mask is moved to the screen position that recountOnScreen derives from the world
        // point.
        showTimeMask.transform.localPosition = UsefulMath.recountOnScreen(pDrawPos);
    }

    public void focusOut()
    {
        //this可能已经被销毁
        if ((this == null) || (base.gameObject == null) || (showTimeCamera == null) || (showTimeMask == null))
        {
            return;
        }

        // Only the camera is turned off; the mask stays active until clearField hides it.
        showTimeCamera.SetActive(false);

        if (showTimeMask.GetComponent<SkillMaskController>() != null)
        {
            showTimeMask.GetComponent<SkillMaskController>().focusOut();
        }
    }
}
