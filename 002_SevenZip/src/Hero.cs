/*
 * Runs one battle unit: it tracks HP and MP, turns zero HP into the LastWords state, raises the
 * Vigorous flag when MP is full and triggers ShowTime, reserves attack slots around targets, and
 * swaps control with a shape-shifted counterpart. initHero must run first to find the animation,
 * bone points and renderers; configHero then loads HeroProperty and attaches the manager
 * components that the other methods rely on. FixedUpdate polls this state on every physics tick.
 * Changes are broadcast through events keyed by property.heroPositionID, which the battle UI
 * follows.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// configHero reads HeroProperty with GetComponent and uses it without a null check, so this
/// attribute guarantees the component is present.
/// </summary>
[RequireComponent(typeof(HeroProperty))]
public class Hero : Unit {

    /// <summary>
    /// Most of these events pass property.heroPositionID so listeners can tell which slot changed;
    /// killEvent passes the killer's slot, the victim's slot and the kill count.
    /// </summary>
    public event EventWithOneArg<string> iconChangeEvent;
    public event EventWithOneArg<int> hpChangeEvent;
    public event EventWithOneArg<int> mpChangeEvent;
    public event EventWithNoArgs getEffectEvent;
    public event EventWithOneArg<int> dieEvent;
    public event EventWithThreeArgs<int, int, int> killEvent;
    public event EventWithOneArg<int> vigorousEvent;
    public event EventWithOneArg<int> locatedEvent;

    public GameObject diePrefab;        //死亡时的预设物件
    public GameObject rebirthPrefab;    //复活时生成的预设物件
    public GameObject reductionPrefab;  //变身结束时生成的预设物件
    /// <summary>
    /// When set, FixedUpdate refills hp to maxHp on reaching zero, so the hero never enters
    /// LastWords.
    /// </summary>
    public bool isUndead;               //是否不死
    public bool needHideShadow;         //死亡后是否删除影子
    /// <summary>
    /// FixedUpdate calls showTime by itself for auto heroes as soon as they are Vigorous; setAuto
    /// forces this on for enemies.
    /// </summary>
    public bool isAuto;                 //是否为自动下达指令
    public bool isFocusable;            //是否可以成为英雄集火的目标
    public bool isInFocus;              //是否被集火中
    public bool isRebirthing;           //是否正在复活作用的过程中，用于判断buff移除时的行为
    public bool isGuest;                //是否为客串英雄，不同站队
    public bool isSummoned;             //是否为召唤生物
    public bool isShaped;               //是否处于变身状态
    public bool isBoss;                 //是否为BOSS
    public bool hasKiller;              //是否拥有击杀者，用于判断“复仇”相关技能
    /// <summary>
    /// A negative value means no extra cap. Otherwise changeHP clamps hp to this value instead of
    /// maxHp; for example, with limitHp 500 and maxHp 1000, healing stops at 500.
    /// </summary>
    public float limitHp = -1f;         //限制Hp的最大值
    public Hero summoner;               //召唤自己的英雄，可能为空
    public Hero originalShape;          //原始分身对象
    /// <summary>
    /// changeShape and returnShape both require this to be set to a configured Hero; returnShape
    /// clears it back to null.
    /// </summary>
    public Hero shiftedShape;           //偏移的实体对象，用于变身

    public float judgeLine;             //存活中心线
    public float deadOffset;            //尸体的前后偏移

    [HideInInspector]
    public GameObject bodyRoot;
    [HideInInspector]
    public Animation animationCom;
    [HideInInspector]
    public Transform buffContainer;     //buffcontainer的相对位置点
    [HideInInspector]
    public Transform stateContainer;    //statecontainer相对位置点
    /// <summary>
    /// initHero fills this from children named "Attack_Point_NN", where NN is the array index
    /// (0–4); hitTrans is filled the same way from "Hit_Point_NN" (0–1).
    /// </summary>
    private Transform[] attackTrans;
    private Transform[] hitTrans;
    private List<Renderer> bodyRenders;
    private List<Renderer> weaponRenders;
    private Renderer shadowRender;
    /// <summary>
    /// These are the original textures taken from the first body and weapon renderers, so changeMat
    /// can apply them onto whichever material type is swapped in.
    /// </summary>
    private Texture bodyTex, weaponTex;
    /// <summary>
    /// configHero copies this into property.heroPositionID, which is the ID every event reports.
    /// </summary>
    private int positionID;
    private int modelID;
    public HeroGroup myGroup;
    private bool isVigorous;

    /// <summary>
    /// A value of -1 means no lock. getNearestLockedTarget writes both IDs; the offset ID indexes
    /// one of the 8 points from getSurroundPoints around the target.
    /// </summary>
    public int lockedPositoinID = -1;
    public int lockedOffsetID = -1;
    /// <summary>
    /// Marks which of this hero's surround slots attackers have reserved. A key that is absent
    /// counts as free.
    /// </summary>
    private Dictionary<int, bool> myOffsetDic = new Dictionary<int, bool>();
    private Hero lockedTarget;
    private Vector3 lockDirection;

    private List<Hero> summonedHeros = new List<Hero>();

    [HideInInspector]
    public HeroAnimationTrigger animationTrigger;
    [HideInInspector]
    public HeroActionManager actionManager;
    [HideInInspector]
    public HeroProperty property;
    [HideInInspector]
    public HeroTimeManager timeManager;
    [HideInInspector]
    public HeroStateManager stateManager;
    [HideInInspector]
    public HeroSkillManager skillManager;
    [HideInInspector]
    public HeroBuffManager buffManager;
    [HideInInspector]
    public HeroSignManager signManager;
    [HideInInspector]
    public HeroTreasureManager treasureManager;
    private CharacterStateShower stateShower;
    private JumpTextCom jumpTextCom;
    /// <summary>
    /// This is the casting distance of the unique skill, set in configHero. It stays 0 when no
    /// skill data exists, and ableToShow requires a target within this distance.
    /// </summary>
    private float showTimeDistance;
    /// <summary>
    /// changeShape and returnShape set this only when a battle UI exists, so FixedUpdate later
    /// pushes one full refresh through refreshUI.
    /// </summary>
    private bool needRefreshUI;

    /// <summary>
    /// The Puzzled sign flips sides: Enemy reads as Friend, and any other group reads as Enemy.
    /// </summary>
    public HeroGroup trueGroup {
        get {
            if (signManager != null && signManager.hasControlledSign(HeroControlledSignType.Puzzled)) {
                return myGroup == HeroGroup.Enemy ? HeroGroup.Friend : HeroGroup.Enemy;
            }
            return myGroup;
        }
    }

    /// <summary>
    /// The setter fires vigorousEvent on every assignment, even when the value does not change,
    /// which is why FixedUpdate assigns it only on transitions.
    /// </summary>
    public bool Vigorous {
        get {
            return isVigorous;
        }
        set {
            isVigorous = value;
            if (vigorousEvent != null) {
                vigorousEvent(property.heroPositionID);
            }
        }
    }

    void FixedUpdate() {
        // Skips the whole tick before configHero has run, while the body is hidden (for example
        // during a shape change), and once death has already started.
        if (stateManager == null || property == null || !bodyRoot.activeSelf || stateManager.curStateType == HeroStateType.Dead || stateManager.curStateType == HeroStateType.LastWords) {
            return;
        }
        // Zero HP during Rebirth is left alone. Otherwise the hero dies only while the time
        // manager is running and outside its protect period, and death drains MP first so that
        // Vigorous drops.
        if (property.hp <= 0f && stateManager.curStateType != HeroStateType.Rebirth) {
            if (isUndead) {
                property.hp = property.maxHp;
            } else if (stateManager.curStateType != HeroStateType.Dead && !timeManager.inProtectPeriod && timeManager.isRunning) {
                changeMP(-property.mp, false);
                stateManager.changeState(HeroStateType.LastWords);
                notifyEffect();
            }
        }
        // A dead hero only flushes any pending UI refresh and skips the energy checks.
        if (stateManager.curStateType == HeroStateType.Dead){
            if (needRefreshUI) {
                refreshUI();
            }
            return;
        }
        // With full MP, Vigorous follows ableToShow in both directions, and the EnergyFull sound
        // plays only on the false-to-true edge.
        if (property.mp >= property.maxMp) {
            if (Vigorous) {
                if (!ableToShow()) {
                    Vigorous = false;
                }
            } else if (ableToShow()) {
                Singleton<SoundManager>.Instance.playBattleSound(BattleSoundType.EnergyFull);
                Vigorous = true;
            }
            if (Vigorous && isAuto) {
                showTime();
            }
        } else {
            if (Vigorous) {
                Vigorous = false;
            }
        }
        if (needRefreshUI) {
            refreshUI();
        }
    }

    /// <summary>
    /// Must run before configHero, which relies on positionID, animationCom and bodyRoot. The group
    /// prefix on the object name is added every time this is called.
    /// </summary>
    public void initHero(HeroGroup pGroup, int pModelID, int pPositionID) {
        if (pGroup == HeroGroup.Friend) {
            gameObject.name = "Friend_" + pPositionID + "_" + gameObject.name;
        } else if (pGroup == HeroGroup.Enemy) {
            gameObject.name = "Enemy_" + pPositionID + "_" + gameObject.name;
        }
        myGroup = pGroup;
        positionID = pPositionID;
        modelID = pModelID;
        animationCom = GetComponentInChildren<Animation>();
        // Without an Animation child, bodyRoot is the hero itself and no points, renderers or
        // action manager are set up; configHero also stops early in this case, so no managers are
        // added.
        if (animationCom == null) {
            bodyRoot = gameObject;
            return;
        }
        animationCom.cullingType = AnimationCullingType.AlwaysAnimate;
        // The parent of the animated object is treated as the visible body, and it is what
        // hideSelf, showSelf and changeShape toggle.
        bodyRoot = animationCom.transform.parent.gameObject;
        attackTrans = new Transform[5];
        hitTrans = new Transform[2];
        Transform[] allTrans = GetComponentsInChildren<Transform>();
        foreach (Transform trans in allTrans) {
            if (trans.name.Equals("BuffContainer")) {
                buffContainer = trans;
            }
            if (trans.name.Equals("StateContainer")) {
                stateContainer = trans;
            }
            // The last two characters of each child's name are read as its index; for example,
            // "Attack_Point_03" splits into "Attack_Point_" and "03", which goes into slot 3.
            string name = trans.name.Substring(0, trans.name.Length - 2);
            string num = trans.name.Substring(trans.name.Length - 2, 2);
            if (name.Equals("Attack_Point_")) {
                attackTrans[int.Parse(num)] = trans;
            }
            if (name.Equals("Hit_Point_")) {
                hitTrans[int.Parse(num)] = trans;
            }
        }
        bodyRenders = new List<Renderer>();
        weaponRenders = new List<Renderer>();
        if (animationCom != null) {
            Renderer[] renders = animationCom.transform.parent.GetComponentsInChildren<Renderer>();
            foreach (Renderer render in renders) {
                // Renderers are sorted by substring in this order, so a name containing both
                // "body" and "weapon" counts as body.
                if (render.name.Contains("body") || render.name.Contains("pet")) {
                    bodyRenders.Add(render);
                } else if (render.name.Contains("weapon")) {
                    weaponRenders.Add(render);
                } else if (render.name.Contains("shadow")) {
                    shadowRender = render;
                }
            }
        }
        if (bodyRenders.Count > 0) {
            bodyTex = bodyRenders[0].material.mainTexture;
        }
        if (weaponRenders.Count > 0) {
            weaponTex = weaponRenders[0].material.mainTexture;
        }
        // These animation events drive the death and rebirth prefabs at the right frame of the
        // clip.
        animationTrigger = GetComponentInChildren<HeroAnimationTrigger>();
        if (animationTrigger != null) {
            animationTrigger.heroDieEvent += showDieEffect;
            animationTrigger.heroRebirthEvent += showRebirthEffect;
        }
        if (actionManager == null) {
            actionManager = bodyRoot.AddComponent<HeroActionManager>();
        }
        actionManager.initActionManager(this);
        changeMat(HeroMaterialType.Normal);
    }

    /// <summary>
    /// With pOnlyProperty set, only the stats are refreshed and the managers and UI are left
    /// untouched. Each manager is added once and then re-initialised on later calls.
    /// </summary>
    public void configHero(HeroPropertyConfig pConfig, bool pOnlyProperty = false) {
        property = gameObject.GetComponent<HeroProperty>();
        property.initProperty(pConfig);
        property.heroPositionID = positionID;
        if (pOnlyProperty) {
            return;
        }
        if (animationCom == null) {
            return;
        }
        if (timeManager == null) {
            timeManager = bodyRoot.AddComponent<HeroTimeManager>();
        }
        timeManager.initHeroTimeManager(this);
        if (stateManager == null) {
            stateManager = bodyRoot.AddComponent<HeroStateManager>();
        }
        stateManager.initHeroStateManager(this);
        if (skillManager == null) {
            skillManager = bodyRoot.AddComponent<HeroSkillManager>();
        }
        skillManager.initLiberator(this);
        if (buffManager == null) {
            buffManager = bodyRoot.AddComponent<HeroBuffManager>();
        }
        buffManager.initBuffManager(this);
        if (signManager == null) {
            // Unlike the other managers, the sign manager is added to the hero's own object rather
            // than to bodyRoot.
            signManager = gameObject.AddComponent<HeroSignManager>();
        }
        signManager.initHeroSignManager(this);
        if (treasureManager == null) {
            treasureManager = bodyRoot.AddComponent<HeroTreasureManager>();
        }
        treasureManager.initTreasureKeeper(this, 8, 2f);
        if (jumpTextCom == null) {
            jumpTextCom = bodyRoot.AddComponent<JumpTextCom>();
        }
        jumpTextCom.initJumpTextCom(this, Camera.main, 1.5f);
        // The state shower is spawned far off at (1000,1000,1000), then parented and told to
        // follow the state container, or bodyRoot when there is none.
        GameObject stateGo = Instantiate(Resources.Load("UIs/Others/CharacterStateShower"), Vector3.one * 1000, Quaternion.identity) as GameObject;
        stateGo.transform.parent = stateContainer == null ? bodyRoot.transform : stateContainer;
        stateShower = stateGo.GetComponent<CharacterStateShower>();
        stateShower.setHealthBar(property.hp, property.maxHp);
        stateShower.setTarget(stateContainer == null ? bodyRoot.transform : stateContainer, 0f);
        // The bar starts hidden for both sides; delayShow later enables it for enemies only.
        if (myGroup == HeroGroup.Enemy || myGroup == HeroGroup.Friend) {
            stateGo.gameObject.SetActive(false);
        }
        if (SkillDataStore.getDataByLevelAndPrototypeID(property.uniqueSkillLevel, property.uniqueSkillId) != null) {
            showTimeDistance = SkillDataStore.getDataByLevelAndPrototypeID(property.uniqueSkillLevel, property.uniqueSkillId).castingDistance;
        }
    }

    public void addSummonedHero(Hero pHero) {
        summonedHeros.Add(pHero);
    }

    /// <summary>
    /// Each summoned hero is removed under this hero's myGroup, not its trueGroup, and then the
    /// list is emptied.
    /// </summary>
    public void clearSummonedHero() {
        foreach (Hero hero in summonedHeros) {
            Singleton<HeroManager>.Instance.removeHero(myGroup, hero);
        }
        summonedHeros.Clear();
    }

    /// <summary>
    /// Passing false only clears the flag; it neither resets the scale nor removes a ring added
    /// earlier.
    /// </summary>
    public void markBoss(bool pIsBoss, float pScale = 1.2f) {
        isBoss = pIsBoss;
        if (isBoss) {
            bodyRoot.transform.localScale = Vector3.one * pScale;
            GameObject markEffect = Instantiate(Resources.Load("GameUnits/Heroes/Others/Boss_ring"), Vector3.one * 1000, Quaternion.identity) as GameObject;
            markEffect.transform.parent = transform;
            markEffect.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Falls back to the root transform when the point was not found or initHero returned early.
    /// When the array exists, pNumber must be 0–4, and 0–1 for hit points.
    /// </summary>
    public Transform getAttackTransByNumber(int pNumber) {
        if (attackTrans != null && attackTrans[pNumber] != null) {
            return attackTrans[pNumber];
        }
        return transform;
    }

    public Transform getHitTransByNumber(int pNumber) {
        if (hitTrans != null && hitTrans[pNumber] != null) {
            return hitTrans[pNumber];
        }
        return transform;
    }

    /// <summary>
    /// Returns pNumber points evenly spaced on a circle of pRadius around this hero. The points
    /// start from the group's forward direction, step -360/pNumber degrees around the Y axis, and
    /// are flattened to y = 0. For example, 8 points step by -45°, with point 2 at -90°. A count of
    /// 0 returns null.
    /// </summary>
    public List<Vector3> getSurroundPoints(int pNumber, float pRadius) {
        if (pNumber == 0) {
            return null;
        }
        List<Vector3> result = new List<Vector3>();
        float deltaAngine = -360f / pNumber;
        for (int i = 0; i < pNumber; ++i) {
            Vector3 point = Quaternion.AngleAxis(deltaAngine * i, Vector3.up) * Singleton<HeroManager>.Instance.getHeroForwardOfGroup(myGroup);
            point = point * pRadius + transform.position;
            point.y = 0f;
            result.Add(point);
        }
        return result;
    }

    /// <summary>
    /// Uses HeroManager's shared direction set for the group; unlike getSurroundPoints, the results
    /// keep this hero's height.
    /// </summary>
    public List<Vector3> getSurroundPointsForLock(float pRadius) {
        List<Vector3> result = new List<Vector3>();
        List<Vector3> surrounds = Singleton<HeroManager>.Instance.getCommonSurrounds(myGroup);
        foreach (Vector3 item in surrounds) {
            result.Add(item * pRadius + transform.position);
        }
        return result;
    }

    /// <summary>
    /// Returns the world front or its opposite, whichever lies within 90° of this hero's facing;
    /// exactly perpendicular yields the opposite.
    /// </summary>
    public Vector3 getMyStraightFront() {
        if (Vector3.Dot(Singleton<GameStateManager>.Instance.getWorldFront(), transform.forward) > 0) {
            return Singleton<GameStateManager>.Instance.getWorldFront();
        }
        return -Singleton<GameStateManager>.Instance.getWorldFront();
    }

    /// <summary>
    /// Only Near-range heroes lock slots, and only when HeroManager's check passes for trueGroup,
    /// so a Puzzled hero is judged by its flipped side.
    /// </summary>
    public bool needLockTarget() {
        return property.attackDistanceType == HeroAttackDistanceType.Near && Singleton<HeroManager>.Instance.isMoreNearGroup(trueGroup);
    }

    /// <summary>
    /// On success, the chosen slot is reserved on the target so other attackers skip it, and
    /// lockDirection is taken from this hero toward that slot.
    /// </summary>
    public void lockTarget() {
        lockedTarget = Singleton<HeroManager>.Instance.getNearestLockedTarget(this, property.attackDistance, out lockedPositoinID, out lockedOffsetID);
        if (lockedTarget == null) {
            return;
        }
        lockedTarget.lockOffset(lockedOffsetID);
        lockDirection = transform.position - getTargetOffset();
    }

    /// <summary>
    /// Releases the slot only when the target and both IDs are set; setMyLockedTarget alone leaves
    /// the IDs at -1, so this returns without clearing the target.
    /// </summary>
    public void unlockTarget() {
        if (lockedTarget == null || lockedPositoinID == -1 || lockedOffsetID == -1) {
            return;
        }
        lockedTarget.unlockOffset(lockedOffsetID);
        lockedPositoinID = -1;
        lockedOffsetID = -1;
        lockedTarget = null;
        lockDirection = Vector3.zero;
    }

    public void clearOffset() {
        myOffsetDic.Clear();
    }

    /// <summary>
    /// C# private access is per type, so lockTarget and unlockTarget can call this on another Hero,
    /// the locked target.
    /// </summary>
    private void lockOffset(int pOffsetID) {
        myOffsetDic[pOffsetID] = true;
    }

    private void unlockOffset(int pOffsetID) {
        myOffsetDic[pOffsetID] = false;
    }

    public bool isOffsetTaken(int pOffsetID) {
        if (myOffsetDic.ContainsKey(pOffsetID) && myOffsetDic[pOffsetID]) {
            return true;
        }
        return false;
    }

    public Hero getMyNearest() {
        float distance;
        Hero near = Singleton<HeroManager>.Instance.getNearestHero(this, out distance);
        return near;
    }

    /// <summary>
    /// Sets the target without reserving a slot or touching the locked IDs.
    /// </summary>
    public void setMyLockedTarget(Hero pTarget) {
        lockedTarget = pTarget;
    }

    /// <summary>
    /// Treats the target as lost when it is out of battle, or when it is beyond 1.3× attackDistance
    /// while this hero is not moving or while the target is liberating a skill. For example, with
    /// an attackDistance of 2 the limit is 2.6. The field itself is not cleared.
    /// </summary>
    public Hero getMyLockedTarget() {
        if (lockedTarget == null || !lockedTarget.isInBattle()) {
            return null;
        }
        if (stateManager.curStateType != HeroStateType.Move && Vector3.Distance(transform.position, lockedTarget.transform.position) > property.attackDistance * 1.3f) {
            return null;
        }
        if (lockedTarget.skillManager.isLiberating && Vector3.Distance(transform.position, lockedTarget.transform.position) > property.attackDistance * 1.3f) {
            return null;
        }
        return lockedTarget;
    }

    /// <summary>
    /// With no valid lock, the result is the point attackDistance from the nearest hero on the line
    /// toward this hero: nearest at the origin, self at (5,0,0) and distance 2 give (2,0,0). This
    /// case needs a nearest hero to exist. An offset ID outside 0–7 returns the current position,
    /// so the hero counts as arrived.
    /// </summary>
    public Vector3 getTargetOffset() {
        if (getMyLockedTarget() == null) {
            Hero nearest = getMyNearest();
            return nearest.transform.position + (transform.position - nearest.transform.position).normalized * property.attackDistance;
        } else if (lockedOffsetID < 0 || lockedOffsetID >= 8) {
            return transform.position;
        } else {
            return lockedTarget.getSurroundPoints(8, property.attackDistance)[lockedOffsetID];
        }
    }

    public bool reachTarget() {
        if (getMyNearest() == null) {
            return false;
        }
        if (needLockTarget()) {
            // The arrival tolerance is one tenth of speed scaled by timeScale; for example, speed
            // 5 at timeScale 1 gives 0.5 units.
            return Vector3.Distance(transform.position, getTargetOffset()) <= (property.speed * 0.1f * Time.timeScale);
        } else {
            return hasTargetInAttackArea();
        }
    }

    public bool hasTargetInAttackArea() {
        return Singleton<HeroManager>.Instance.hasTargetInArea(this, property.attackDistance);
    }

    public bool isInBattle() {
        // SkillImmutity also counts as out of battle; changeShape adds it, so an original hidden
        // behind its shape is ignored by the locking and ShowTime checks.
        if (!gameObject.activeSelf || stateManager.curStateType == HeroStateType.LastWords || stateManager.curStateType == HeroStateType.Dead || stateManager.curStateType == HeroStateType.Rebirth || signManager.hasImmunitySign(HeroImmunitySignType.SkillImmutity)) {
            return false;
        } else {
            return true;
        }
    }

    public void setAuto(bool pIsAuto) {
        isAuto = pIsAuto;
        if (myGroup == HeroGroup.Enemy) {
            isAuto = true;
        }
    }

    public void showTime() {
        // Rechecked here because this is also called directly, not only from FixedUpdate.
        if (!Vigorous || !ableToShow()) {
            return;
        }
        Singleton<SoundManager>.Instance.playBattleSound(BattleSoundType.ShowTime);
        stateManager.changeState(HeroStateType.ShowTime);
    }

    private bool ableToShow() {
        // Opponents are counted by myGroup, not trueGroup; every group other than Friend counts
        // Friend heroes.
        int enemyCount = (myGroup == HeroGroup.Friend) ? Singleton<HeroManager>.Instance.getInBattleHeroesByGroup(HeroGroup.Enemy).Count : Singleton<HeroManager>.Instance.getInBattleHeroesByGroup(HeroGroup.Friend).Count;
        if (enemyCount <= 0 || !Singleton<HeroManager>.Instance.hasTargetInArea(this, showTimeDistance) || signManager.hasControlledSign(HeroControlledSignType.Silent) || signManager.hasControlledSign(HeroControlledSignType.Polymorph)) {
            return false;
        }
        // ShowTime can start only from Attack, Move or Stay; it is blocked by Silent, Polymorph,
        // no opponents, or no target within showTimeDistance.
        if (stateManager.curStateType != HeroStateType.Attack && stateManager.curStateType != HeroStateType.Move && stateManager.curStateType != HeroStateType.Stay) {
            return false;
        }
        // A manually controlled friend that is Puzzled cannot trigger ShowTime, but an auto one
        // still can.
        if (myGroup == HeroGroup.Friend && !isAuto && signManager.hasControlledSign(HeroControlledSignType.Puzzled)) {
            return false;
        }
        return true;
    }

    public void liberateRune(int pRuneID) {
        RuneMetadata data = RuneDataStore.getDataByRuneID(pRuneID);
        if (data == null) {
            Debug.Log("Rune id : " + pRuneID + " doesn't exist!!!!!!!!!");
            return;
        }
        // Only the first skill in the rune's list runs, at the rune's level, with no target and no
        // position type.
        Skill rune = Singleton<SkillManager>.Instance.createRune(data.runeSkillList[0]);
        rune.execute(this, null, data.runeSkillList[0], data.runelevel, SkillPositionType.None);
    }

    public void startPersistentCure() {
        // Starts a repeating heal immediately, at the configured recovery interval;
        // stopPersistentCure removes it, and the shape-change methods pair the two.
        TimedDelayCall.startCallingRepeat(gameObject, 0f, persistentCure, ConstDataStore.getDefault().conLifeRecoverInterval, 1000);
    }

    public void stopPersistentCure() {
        TimedDelayCall.stopCalling(gameObject, persistentCure);
    }

    private void persistentCure() {
        // Regeneration goes through changeHP silently, so it respects HpRecoverImmutity, PVP
        // scaling and the HP cap.
        changeHP(Formulas.calculatePersistentRecoverHp(property.getProperty(HeroAttributeType.RecoverHp)), false);
    }

    public void changeHP(float pDelta, bool pShowWords = true) {
        //免疫生命恢复或受到伤害免疫恢复
        if (signManager.hasImmunitySign(HeroImmunitySignType.HpRecoverImmutity) && pDelta > 0f) {
            return;
        }
        // MP from taking damage is computed before DamageToCure flips the sign, so damage turned
        // into healing still grants MP.
        if (pDelta < 0f) {
            float mpDelta = Formulas.calculateHitRecoverMp(property.getProperty(HeroAttributeType.RecoverMp), Mathf.Abs(pDelta), property.getProperty(HeroAttributeType.PhysicalAttack), property.getProperty(HeroAttributeType.MagicalAttack), property.getProperty(HeroAttributeType.MaxHp), property.getProperty(HeroAttributeType.MaxMp));
            changeMP(mpDelta, false);
        }
        if (signManager.hasImmunitySign(HeroImmunitySignType.DamageToCure)) {
            pDelta = Mathf.Abs(pDelta);
        }
        if (Singleton<GameStateManager>.Instance.needPVPInfo()) {
            // PVP scaling applies to any delta, healing included.
            pDelta = Formulas.calculatePVPDamageReduce(pDelta);
        }
        if (pShowWords) {
            // The text shows the truncated delta: 12.7 shows "+12", a zero delta shows "0" in red,
            // and damage shows its own minus sign.
            string signStr = pDelta > 0 ? "+" : string.Empty;
            ColorType colorType = pDelta > 0 ? ColorType.Green : ColorType.Red;
            jumpWords(signStr + (int)pDelta, colorType, 25);
        }
        property.hp += pDelta;
        // For example, hp 100 taking -150 clamps to 0; hp 900 healing 300 with maxHp 1000 stops at
        // 1000.
        property.hp = Mathf.Clamp(property.hp, 0f, limitHp < 0 ? property.maxHp : limitHp);
        stateShower.setHealthBar(property.hp, property.maxHp);
        if (hpChangeEvent != null) {
            hpChangeEvent(property.heroPositionID);
        }
        // Listeners have already seen the clamped value; a dead hero is then forced back to 0 HP.
        if (stateManager.curStateType == HeroStateType.Dead) {
            property.hp = 0f;
        }
    }

    public void changeMP(float pDelta, bool pShowWords = true) {
        if (signManager.hasImmunitySign(HeroImmunitySignType.MpRecoverImmutity) && pDelta > 0f) {
            return;
        }
        if (pShowWords) {
            // Unlike changeHP, a zero delta shows "+0" here, and all MP text is blue.
            string signStr = pDelta >= 0 ? "+" : string.Empty;
            jumpWords(signStr + (int)pDelta, ColorType.Blue, 25);
        }
        property.mp += pDelta;
        property.mp = Mathf.Clamp(property.mp, 0f, property.maxMp);
        if (mpChangeEvent != null) {
            mpChangeEvent(property.heroPositionID);
        }
        if (stateManager.curStateType == HeroStateType.Dead) {
            property.mp = 0f;
        }
    }

    /// <summary>
    /// pSize is the font size: word texts default to 30, the size BuffEffectEntity and
    /// HeroSignManager pass for theirs; the HP and MP numbers use 25.
    /// </summary>
    public void jumpWords(string pText, ColorType pColorType, int pSize = 30) {
        jumpTextCom.addText(pText, pColorType, pSize);
    }

    public void changeIcon(string pIconName) {
        if (iconChangeEvent != null) {
            iconChangeEvent(pIconName);
        }
    }

    public void notifyEffect() {
        if (getEffectEvent != null) {
            getEffectEvent();
        }
    }

    public void notifyDie() {
        if (dieEvent != null) {
            dieEvent(property.heroPositionID);
        }
    }

    public void notifyKill(int pSuffererPositionID, int pKillCount) {
        if (killEvent != null) {
            killEvent(property.heroPositionID, pSuffererPositionID, pKillCount);
        }
    }

    public void notifyLocated() {
        if (locatedEvent != null) {
            locatedEvent(property.heroPositionID);
        }
    }

    /// <summary>
    /// The material is loaded separately for body and weapon, each given its own stored texture. A
    /// missing material stops the swap at that point, and a null texture leaves that group's
    /// renderers unchanged.
    /// </summary>
    public void changeMat(HeroMaterialType pMatType) {
        Material mat = ResourceLoader.loadHeroMaterial(pMatType);
        if (mat == null) {
            return;
        }
        if (bodyTex != null) {
            mat.mainTexture = bodyTex;
            foreach (Renderer render in bodyRenders) {
                render.material = mat;
            }
        }
        mat = ResourceLoader.loadHeroMaterial(pMatType);
        if (mat == null) {
            return;
        }
        if (weaponTex != null) {
            mat.mainTexture = weaponTex;
            foreach (Renderer render in weaponRenders) {
                render.material = mat;
            }
        }
    }

    /// <summary>
    /// Needs shiftedShape to be configured. SkillImmutity keeps the hidden original out of
    /// isInBattle while the shape fights in its place.
    /// </summary>
    public void changeShape() {
        signManager.addImmunitySign(HeroImmunitySignType.SkillImmutity);
        shiftedShape.transform.rotation = transform.rotation;
        shiftedShape.transform.position = transform.position;
        shiftedShape.judgeLine = judgeLine;
        shiftedShape.isAuto = isAuto;
        shiftedShape.isFocusable = isFocusable;
        // Effects reported by the shape are relayed through this hero's getEffectEvent listeners.
        shiftedShape.getEffectEvent += notifyEffect;
        // HP and MP carry over as fractions of max: 300/1000 HP becomes 600 on a shape with 2000
        // max HP.
        shiftedShape.property.hp = shiftedShape.property.maxHp * (property.hp / property.maxHp);
        shiftedShape.property.mp = shiftedShape.property.maxMp * (property.mp / property.maxMp);
        // For a friend with a battle UI, the HP, MP, death and vigor handlers move from this hero
        // to the shape, and the shape takes this hero's position ID so the same slot updates.
        if (myGroup == HeroGroup.Friend && Singleton<UIWindowManager>.Instance.battleUIInstance != null) {
            hpChangeEvent -= Singleton<UIWindowManager>.Instance.battleUIInstance.heroHpChanged;
            mpChangeEvent -= Singleton<UIWindowManager>.Instance.battleUIInstance.heroMpChanged;
            dieEvent -= Singleton<UIWindowManager>.Instance.battleUIInstance.heroDeadSign;
            vigorousEvent -= Singleton<UIWindowManager>.Instance.battleUIInstance.heroVigorousSign;
            shiftedShape.property.heroPositionID = property.heroPositionID;
            shiftedShape.hpChangeEvent += Singleton<UIWindowManager>.Instance.battleUIInstance.heroHpChanged;
            shiftedShape.mpChangeEvent += Singleton<UIWindowManager>.Instance.battleUIInstance.heroMpChanged;
            shiftedShape.dieEvent += Singleton<UIWindowManager>.Instance.battleUIInstance.heroDeadSign;
            shiftedShape.vigorousEvent += Singleton<UIWindowManager>.Instance.battleUIInstance.heroVigorousSign;
            HeroMetadata heroData = HeroDataStore.getDataByHeroID(shiftedShape.property.heroID);
            int avatarIndex = 0;
            Singleton<UIWindowManager>.Instance.battleUIInstance.setHeroIcon(property.heroPositionID, HeroDataStore.getIconOfAvatarIndex(heroData, avatarIndex), shiftedShape.property.heroStar, shiftedShape.property.heroQuality, shiftedShape.property.heroLevel);
            needRefreshUI = true;
        } else {
            shiftedShape.markBoss(isBoss);
        }
        stopPersistentCure();
        bodyRoot.SetActive(false);
        stateManager.changeState(HeroStateType.Stop);
        shiftedShape.stateManager.changeState(HeroStateType.Summoned);
    }

    /// <summary>
    /// Reverses changeShape, carrying the shape's HP and MP fractions, position and UI bindings
    /// back to this hero.
    /// </summary>
    public void returnShape() {
        signManager.removeImmunitySign(HeroImmunitySignType.SkillImmutity);
        if (reductionPrefab != null) {
            GameObject prefab = Instantiate(reductionPrefab) as GameObject;
            prefab.transform.parent = transform;
            prefab.transform.localPosition = Vector3.zero;
            prefab.transform.localRotation = Quaternion.identity;
        }
        transform.position = shiftedShape.transform.position;
        transform.rotation = shiftedShape.transform.rotation;
        property.hp = property.maxHp * (shiftedShape.property.hp / shiftedShape.property.maxHp);
        property.mp = property.maxMp * (shiftedShape.property.mp / shiftedShape.property.maxMp);
        if (myGroup == HeroGroup.Friend && Singleton<UIWindowManager>.Instance.battleUIInstance != null) {
            shiftedShape.hpChangeEvent -= Singleton<UIWindowManager>.Instance.battleUIInstance.heroHpChanged;
            shiftedShape.mpChangeEvent -= Singleton<UIWindowManager>.Instance.battleUIInstance.heroMpChanged;
            shiftedShape.dieEvent -= Singleton<UIWindowManager>.Instance.battleUIInstance.heroDeadSign;
            shiftedShape.vigorousEvent -= Singleton<UIWindowManager>.Instance.battleUIInstance.heroVigorousSign;
            property.heroPositionID = shiftedShape.property.heroPositionID;
            hpChangeEvent += Singleton<UIWindowManager>.Instance.battleUIInstance.heroHpChanged;
            mpChangeEvent += Singleton<UIWindowManager>.Instance.battleUIInstance.heroMpChanged;
            dieEvent += Singleton<UIWindowManager>.Instance.battleUIInstance.heroDeadSign;
            vigorousEvent += Singleton<UIWindowManager>.Instance.battleUIInstance.heroVigorousSign;
            HeroCardUnitData cardData = HeroCardData.getHeroCardUnitData(property.heroID);
            HeroMetadata heroData = HeroDataStore.getDataByHeroID(property.heroID);
            // The original's avatar comes from its card data when there is any; the shape always
            // uses avatar 0.
            int avatarIndex = cardData == null ? 0 : cardData.heroBaseData.avatarIndex;
            Singleton<UIWindowManager>.Instance.battleUIInstance.setHeroIcon(property.heroPositionID, HeroDataStore.getIconOfAvatarIndex(heroData, avatarIndex), property.heroStar, property.heroQuality, property.heroLevel);
            needRefreshUI = true;
        }
        shiftedShape.stateManager.changeState(HeroStateType.Stop);
        shiftedShape.stopPersistentCure();
        startPersistentCure();
        bodyRoot.SetActive(true);
        shiftedShape.gameObject.SetActive(false);
        shiftedShape.notifyEffect();
        shiftedShape.originalShape = null;
        // The shape stops carrying the shared slot ID once it is hidden.
        shiftedShape.property.heroPositionID = -999;
        // This is checked before shiftedShape.clear(), which zeroes its HP; a shape that died
        // passes the death on to the original as LastWords.
        if (shiftedShape.property.hp > 0) {
            stateManager.changeState(HeroStateType.Stay);
        } else {
            stateManager.changeState(HeroStateType.LastWords);
        }
        shiftedShape.clear();
        shiftedShape = null;
    }

    private void refreshUI() {
        // The flag is cleared first. It is only set when battleUIInstance existed, which the calls
        // below require.
        needRefreshUI = false;
        Singleton<UIWindowManager>.Instance.battleUIInstance.heroHpChanged(property.heroPositionID);
        Singleton<UIWindowManager>.Instance.battleUIInstance.heroMpChanged(property.heroPositionID);
        Singleton<UIWindowManager>.Instance.battleUIInstance.heroDeadSign(property.heroPositionID);
        Singleton<UIWindowManager>.Instance.battleUIInstance.heroVigorousSign(property.heroPositionID);
    }

    public void showSelf(float pDelay = 0) {
        TimedDelayCall.startCalling(gameObject, pDelay, delayShow);
    }

    private void delayShow() {
        // The state bar is shown again only for enemies.
        stateShower.gameObject.SetActive(myGroup == HeroGroup.Enemy);
        bodyRoot.SetActive(true);
    }

    public void hideSelf(float pDelay = 0) {
        TimedDelayCall.startCalling(gameObject, pDelay, delayHide);
    }

    private void delayHide() {
        bodyRoot.SetActive(false);
    }

    /// <summary>
    /// The hero is drained through changeHP and changeMP, so HP listeners fire. MP is drained after
    /// HP so that any MP granted by the HP loss is removed too.
    /// </summary>
    public void clear() {
        if (animationCom != null) {
            animationCom.transform.localPosition = Vector3.zero;
        }
        Tools.SetGameObjectLayer(gameObject, GameLayer.HeroLayer);
        changeHP(-property.hp, false);
        changeMP(-property.mp, false);
        stateShower.gameObject.SetActive(false);
        buffManager.clearBuff();
        signManager.clearAllSigns();
        jumpTextCom.stopJumpping();
    }

    /// <summary>
    /// Hooked to the animation trigger's die event in initHero. The prefab is parented to the root
    /// at local zero, so it follows the hero.
    /// </summary>
    public void showDieEffect() {
        if (needHideShadow && shadowRender != null) {
            shadowRender.enabled = false;
        }
        if (diePrefab != null) {
            GameObject prefab = Instantiate(diePrefab) as GameObject;
            prefab.transform.parent = transform;
            prefab.transform.localPosition = Vector3.zero;
            prefab.transform.localRotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// Hooked to the animation trigger's rebirth event in initHero, and placed the same way as the
    /// death prefab.
    /// </summary>
    public void showRebirthEffect() {
        if (rebirthPrefab != null) {
            GameObject prefab = Instantiate(rebirthPrefab) as GameObject;
            prefab.transform.parent = transform;
            prefab.transform.localPosition = Vector3.zero;
            prefab.transform.localRotation = Quaternion.identity;
        }
    }
}
