/*
 * Keeps the battle's heroes for two sides. It creates each hero from a loaded model, gives it a
 * position ID (friends counting up from 0, enemies from 100) and stores it in its side's list and
 * in a combined list. Queries hand back fresh copies of those lists, filtered by battle state, hp
 * or the summoned and shaped flags; targeting helpers then pick by distance, randomness, distance
 * rank or attribute, and most return the shifted shape when a hero has one. Front, back and centre
 * helpers rank heroes along the world axis through GameStateManager.compareOnWorld. A show-time
 * key list pauses skills and heroes while it is non-empty and resumes everything once it empties.
 * Kill and die callbacks wired in createHero drive kill tips and validation requests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeroManager : Singleton<HeroManager> {

    /// <summary>
    /// Number of surround slots per hero; in getCommonSurrounds each slot is rotated a further -45
    /// degrees, so 8 slots cover the full circle (0, -45, ..., -315).
    /// </summary>
    public const int MAX_SURROUND_COUNT         = 8;
    public const float Min_NEAR_DISTANCE        = 1.5f;
    /// <summary>
    /// In getNearestLockedTarget, a hero farther than this from the target is never treated as
    /// blocking one of its surround points.
    /// </summary>
    public const float MAX_NEAR_DISTANCE        = 4.0f;
    /// <summary>
    /// Degrees; a moving melee hero of the other side whose direction from the target lies within
    /// this angle of a surround point's direction blocks that point.
    /// </summary>
    public const float MAX_SPLIT_ANGLE          = 5f;
    /// <summary>
    /// Friends get position IDs starting here; createHero adds the side's current count.
    /// </summary>
    private const int FRIEND_POSITION_START     = 0;
    /// <summary>
    /// Enemy position IDs start at 100. The value is also the multiplier in show-time keys (group *
    /// 100 + heroID), so keys from different groups differ only while hero IDs stay under 100.
    /// </summary>
    private const int ENEMY_POSITION_START      = 10 * 10;

    /// <summary>
    /// Each hero from createHero sits in exactly one of friends or enemies, plus allheroes; a group
    /// other than Friend or Enemy lands only in allheroes, with position ID 0.
    /// </summary>
    private List<Hero> friends;
    private List<Hero> enemies;
    private List<Hero> allheroes;

    /// <summary>
    /// Holds one key per started show time; a non-empty list is what hasShower reports and what
    /// keeps skills and heroes paused.
    /// </summary>
    private List<int> showTimeIDs;                                  //秀场技显示数量
    /// <summary>
    /// Hero IDs (not position IDs) passed to pauseAllHero as masks, so heroes running a show time
    /// keep moving while everyone else is paused.
    /// </summary>
    private List<int> friendProtectIDs;                             //防止玩家秀场技释放阶段释放的英雄
    private List<int> enemyProtectIDs;                              //防止敌人秀场技释放阶段释放的英雄
    /// <summary>
    /// Built lazily on the first getCommonSurrounds call and reused afterwards; a later change of
    /// the world front does not rebuild them.
    /// </summary>
    private List<Vector3> lockSurrounds_Friends;                    //用来限制英雄移动点
    private List<Vector3> lockSurrounds_Enemies;                    //用来限制英雄移动点
    /// <summary>
    /// Ensures only the first kill of a battle is flagged; only clearAllHeroes sets it back to
    /// false.
    /// </summary>
    private bool isFirstKillerTaken = false;

    /// <summary>
    /// Raised by addShowTime with the screen position one unit above the performing hero.
    /// </summary>
    public event EventWithOneArg<Vector3> showTimeStartEvent;
    /// <summary>
    /// Raised by reduceShowTime once the last show time has ended and everything has resumed.
    /// </summary>
    public event EventWithNoArgs showTimeFinishEvent;

    /// <summary>
    /// The hero and show-time lists must exist before any create, query or clear call, which all
    /// dereference them without null checks; the surround caches are built elsewhere.
    /// </summary>
    private void Awake()
    {
        friends = new List<Hero>();
        enemies = new List<Hero>();
        allheroes = new List<Hero>();
        showTimeIDs = new List<int>();
        friendProtectIDs = new List<int>();
        enemyProtectIDs = new List<int>();
    }


    /// <summary>
    /// Loads the model, parents it under this manager and assigns a position ID of side base plus
    /// current side count. For example, the third friend gets 2 and the first enemy gets 100. The
    /// hero is initialised before its kill and die events are subscribed.
    /// </summary>
    public Hero createHero(HeroGroup pGroup, int pModelID)
    {
        GameObject objModel = ResourceLoader.loadHeroModelForBattle(pModelID, false);
        objModel.transform.parent = transform;
        Hero itemHero = objModel.GetComponent<Hero>();

        int posID = 0;
        // The count is read before Add, so IDs start at the base itself rather than base + 1.
        if (HeroGroup.Friend == pGroup)
        {
            posID = FRIEND_POSITION_START + friends.Count;
            friends.Add(itemHero);
        }
        else if (HeroGroup.Enemy == pGroup)
        {
            posID = ENEMY_POSITION_START + enemies.Count;
            enemies.Add(itemHero);
        }

        itemHero.initHero(pGroup, pModelID, posID);
        // These subscriptions are how notifyKill and notifyDie learn about kills and deaths; the
        // handlers then look heroes up again by position ID.
        itemHero.killEvent += notifyKill;
        itemHero.dieEvent += notifyDie;
        allheroes.Add(itemHero);
        return itemHero;
    }

    /// <summary>
    /// Builds a friend-side hero with a fixed model ID and -999 for both position ID and base
    /// config, hides its body, and parents it to this manager's parent. It is not added to any
    /// list, so queries skip it and the clear methods do not destroy it.
    /// </summary>
    public Hero createPlayerAvatar() {
        GameObject objModel = ResourceLoader.loadHeroModelForBattle(16, false);
        objModel.transform.parent = transform.parent;
        Hero itemHero = objModel.GetComponent<Hero>();
        itemHero.initHero(HeroGroup.Friend, -999, -999);
        itemHero.configHero(HeroPropertyConfig.configForBase(-999), false);
        itemHero.bodyRoot.SetActive(false);
        objModel.name = "PlayerAvatar";
        return itemHero;
    }

    /// <summary>
    /// Returns per-side direction offsets: the side's forward vector rotated about the up axis in
    /// -45 degree steps, flattened to y = 0. The cached list itself is returned, so a caller that
    /// edits it changes it for every later caller.
    /// </summary>
    public List<Vector3> getCommonSurrounds(HeroGroup pGroup) {
        if(lockSurrounds_Friends == null) {
            lockSurrounds_Friends = new List<Vector3>();
            float angle = -45.0f;
            for (int i = 0; i < MAX_SURROUND_COUNT; i++) {
                Vector3 itemPos = Quaternion.AngleAxis(angle * i, Vector3.up) * Singleton<HeroManager>.Instance.getHeroForwardOfGroup(HeroGroup.Friend);
                itemPos.y = 0;    //改为0，保证高度差影响不大
                lockSurrounds_Friends.Add(itemPos);
            }
        }
        if (lockSurrounds_Enemies == null) {
            lockSurrounds_Enemies = new List<Vector3>();
            float angle = -45.0f;
            for (int i = 0; i < MAX_SURROUND_COUNT; i++) {
                Vector3 itemPos = Quaternion.AngleAxis(angle * i, Vector3.up) * Singleton<HeroManager>.Instance.getHeroForwardOfGroup(HeroGroup.Enemy);
                itemPos.y = 0;    //改为0，保证高度差影响不大
                lockSurrounds_Enemies.Add(itemPos);
            }
        }


        // Any group other than Friend, including All or None, receives the enemy list.
        return pGroup == HeroGroup.Friend ? lockSurrounds_Friends : lockSurrounds_Enemies;
    }


    #region
    /// <summary>
    /// Returns a new list, so callers may remove or destroy heroes while iterating it; clearFriends
    /// relies on this when it removes from allheroes inside its loop.
    /// </summary>
    public List<Hero> getFriends()
    {
        List<Hero> heroes = new List<Hero>();


        foreach (Hero item in friends)
        {
            heroes.Add(item);
        }

        return heroes;
    }

    public List<Hero> getEnemies()
    {
        List<Hero> heroes = new List<Hero>();
        foreach (Hero item in enemies)
        {
            heroes.Add(item);
        }
        return heroes;
    }

    /// <summary>
    /// The copy lets clearAllHeroes destroy heroes while iterating and clear the real lists
    /// afterwards.
    /// </summary>
    public List<Hero> getAllHeroes()
    {
        List<Hero> heroes = new List<Hero>();
        foreach (Hero item in allheroes)
        {
            heroes.Add(item);
        }
        return heroes;
    }

    /// <summary>
    /// Anything but Friend falls through to the enemy copy.
    /// </summary>
    public List<Hero> getHeroesByGroup(HeroGroup pGroup) {
        if (pGroup == HeroGroup.Friend) { return getFriends(); }
        else { return getEnemies(); }
    }

    /// <summary>
    /// Keeps only heroes whose isInBattle is true; summoned and shaped heroes are not excluded
    /// here.
    /// </summary>
    public List<Hero> getInBattleHeroesByGroup(HeroGroup pGroup)
    {
        List<Hero> heroes = new List<Hero>();
        List<Hero> group = getEnemies();
        if (HeroGroup.Friend == pGroup)
        {
            group = getFriends();
        }

        foreach (Hero item in group)
        {
            if (!item.isInBattle()) { continue; }
            heroes.Add(item);
        }
        return heroes;
    }

    /// <summary>
    /// Counts a hero as alive purely by hp &gt; 0, without checking isInBattle. notifyKill uses an
    /// empty result to detect a side being wiped out.
    /// </summary>
    public List<Hero> getAliveHeroesByGroup(HeroGroup pGroup)
    {
        List<Hero> heroes = new List<Hero>();
        List<Hero> group = getEnemies();
        if (HeroGroup.Friend == pGroup)
        {
            group = getFriends();
        }

        foreach (Hero item in group)
        {
            if (item.isSummoned || item.isShaped)  //排除召唤兽和变形者
            { continue; }
            if (item.property.hp > 0)
            {
                heroes.Add(item);
            }
        }
        return heroes;
    }

    /// <summary>
    /// Mirror of getAliveHeroesByGroup with hp &lt;= 0; notifyKill treats an empty result as "this
    /// side lost nobody".
    /// </summary>
    public List<Hero> getDeadHeroesByGroup(HeroGroup pGroup)
    {
        List<Hero> heroes = new List<Hero>();
        List<Hero> group = getEnemies();
        if (HeroGroup.Friend == pGroup)
        {
            group = getFriends();
        }

        foreach (Hero item in group)
        {
            if (item.isSummoned || item.isShaped)  //排除召唤兽和变形者
            { continue; }
            if (item.property.hp <= 0)
            {
                heroes.Add(item);
            }
        }
        return heroes;
    }

    #endregion

    #region

    /// <summary>
    /// Scans every hero and keeps the last match, so with duplicate IDs the later-created hero
    /// wins. Returns null when none matches, otherwise the hero's shifted shape if it has one.
    /// </summary>
    public Hero getHeroByPositionID(int pPositionID)
    {
        Hero result = null;
        foreach (Hero item in getAllHeroes())
        {
            if (item.property.heroPositionID == pPositionID)
            {
                result = item;
            }
        }
        return checkShape(result);
    }

    /// <summary>
    /// Swaps in the form a hero has shifted into, so targeting acts on the visible shape; null and
    /// unshifted heroes pass through.
    /// </summary>
    public Hero checkShape(Hero pHero) {
        if (pHero != null && pHero.shiftedShape != null) {
            return pHero.shiftedShape;
        }
        return pHero;
    }

    #endregion


    #region
    /// <summary>
    /// The group argument selects which side list to remove from, while allheroes is cleaned
    /// regardless. Coroutines and TimedDelayCall callbacks are stopped first because Unity's
    /// Destroy only takes effect at the end of the frame, and pending work could otherwise still
    /// touch the hero.
    /// </summary>
    public void removeHero(HeroGroup pGroup, Hero pHero)
    {
        if (HeroGroup.Friend == pGroup)
        {
            friends.Remove(pHero);
        }
        else if (HeroGroup.Enemy == pGroup)
        {
            enemies.Remove(pHero);
        }

        allheroes.Remove(pHero);
        pHero.clear();
        pHero.StopAllCoroutines();
        TimedDelayCall.stopAll(pHero.gameObject);
        Destroy(pHero.gameObject);
    }

    /// <summary>
    /// Destroys every friend but clears the show-time and protect lists of both sides, without
    /// resuming anyone or raising showTimeFinishEvent.
    /// </summary>
    public void clearFriends()
    {
        foreach (Hero hero in getFriends())
        {
            allheroes.Remove(hero);
            hero.clear();
            hero.StopAllCoroutines();
            TimedDelayCall.stopAll(hero.gameObject);
            Destroy(hero.gameObject);
        }
        friends.Clear();
        showTimeIDs.Clear();
        friendProtectIDs.Clear();
        enemyProtectIDs.Clear();
    }
    /// <summary>
    /// Same as clearFriends for the enemy side, including the reset of both sides' show-time
    /// bookkeeping.
    /// </summary>
    public void clearEnemies()
    {
        foreach (Hero hero in getEnemies())
        {
            allheroes.Remove(hero);
            hero.clear();
            hero.StopAllCoroutines();
            TimedDelayCall.stopAll(hero.gameObject);
            Destroy(hero.gameObject);
        }
        enemies.Clear();
        showTimeIDs.Clear();
        friendProtectIDs.Clear();
        enemyProtectIDs.Clear();
    }

    /// <summary>
    /// Full reset between battles: destroys every hero, empties all lists, re-arms the first-kill
    /// flag, then unloads unused assets and forces a garbage collection.
    /// </summary>
    public void clearAllHeroes()
    {
        foreach (Hero hero in getAllHeroes())
        {
            hero.clear();
            hero.StopAllCoroutines();
            TimedDelayCall.stopAll(hero.gameObject);
            Destroy(hero.gameObject);
        }
        enemies.Clear();
        friends.Clear();
        allheroes.Clear();
        showTimeIDs.Clear();
        friendProtectIDs.Clear();
        enemyProtectIDs.Clear();
        isFirstKillerTaken = false;

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    #endregion

    #region
    /// <summary>
    /// With no candidate, getNearestHero leaves the distance at Int32.MaxValue, so the first check
    /// returns false for any realistic radius; the second check covers a null or out-of-battle
    /// result.
    /// </summary>
    public bool hasTargetInArea(Hero pBaseHero, float pDistance)
    {
        float distance = 0f;
        Hero result = getNearestHero(pBaseHero, out distance);
        if (distance > pDistance) { return false; }
        if (result == null || !result.isInBattle()) { return false; }
        return true;
    }

    /// <summary>
    /// Searches the side opposite to trueGroup: enemies for a friend, friends otherwise. Plain 3D
    /// distance is used unless the base hero's previous state was Attack and it is melee; then both
    /// positions are projected with getPositionOnWorld before measuring. Returns null with the
    /// minimum left at Int32.MaxValue when nobody is in battle.
    /// </summary>
    public Hero getNearestHero(Hero pBaseHero, out float pMinDistance)
    {
        Hero result = null;
        List<Hero> group = getFriends();
        if (HeroGroup.Friend == pBaseHero.trueGroup)
        {
            group = getEnemies();
        }
        float distance = 0f;
        // Int32.MaxValue converted to float serves as the "nothing found yet" sentinel.
        pMinDistance = Int32.MaxValue;
        foreach (Hero item in group)
        {
            if (!item.isInBattle()) { continue; }
            if (item == pBaseHero) { continue; }
            distance = Vector3.Distance(item.transform.position, pBaseHero.transform.position);
            if (HeroStateType.Attack == pBaseHero.stateManager.preStateType) {
                if (HeroAttackDistanceType.Near == pBaseHero.property.attackDistanceType) {
                    if(!HeroManager.Instance.isMoreNearGroup(pBaseHero.trueGroup)) {           //近战英雄使用人口比较
                        distance = Vector3.Distance(GameStateManager.Instance.getPositionOnWorld(item.transform.position), GameStateManager.Instance.getPositionOnWorld(pBaseHero.transform.position));
                    }
                }    
            }
           
            if (distance < pMinDistance) {
                pMinDistance = distance;
                result = item;
            }
        }
        return result;
    }

    /// <summary>
    /// Chooses a free surround point on an opposing hero for the base hero to move to. Each
    /// in-battle target gets MAX_SURROUND_COUNT points at pRadius; taken offsets and blocked points
    /// are skipped, and the remaining point nearest the base hero wins. The outputs are the
    /// target's position ID and the point index, both -1 when no point qualifies. The returned hero
    /// is shape-resolved, but the position ID is still the one of the hero whose points were
    /// tested.
    /// </summary>
    public Hero getNearestLockedTarget(Hero pBaseHero, float pRadius, out int pPositoinID, out int pOffsetID)
    {
        Hero result = null;
        pPositoinID = -1;
        pOffsetID = -1;
        List<Hero> group = getFriends();
        if (HeroGroup.Friend == pBaseHero.trueGroup)
        {
            group = getEnemies();
        }
        float distance = float.MaxValue;
        foreach (Hero item in group)
        {
            if (!item.isInBattle()) { continue; }
            if (item == pBaseHero) { continue; }
            List<Vector3> surroundPoints = item.getSurroundPoints(MAX_SURROUND_COUNT, pRadius);
            for (int i = 0; i < surroundPoints.Count; ++i)
            {
                // isOffsetTaken is checked first, so a slot already claimed is skipped before any
                // blocker scan.
                if (item.isOffsetTaken(i)) { continue; }
                bool isWayBlocked = false;
                // Only in-battle heroes other than the target and the base hero, within
                // MAX_NEAR_DISTANCE of the target, can block.
                foreach (Hero me in getAllHeroes()) {
                    //规则1.1 第一个目标移动点不能有其他活着的英雄，也不能有活着的英雄将要移动会移动点，已经规则1.2
                    if (!me.isInBattle() || me == item || me == pBaseHero) { continue; }
                    if (Vector3.Distance(me.transform.position, item.transform.position) > MAX_NEAR_DISTANCE) { continue; }
                    // A non-moving hero standing within 1.14 units of the point blocks it,
                    // whatever its side or attack type.
                    if (me.stateManager.curStateType != HeroStateType.Move && Vector3.Distance(me.transform.position, surroundPoints[i]) < 1.14f) {
                        isWayBlocked = true;
                        break;
                    }

                    //规则1.2 第一个目标移动点不能被其他正在移动的近战英雄挡住
                    if (me.property.attackDistanceType == HeroAttackDistanceType.Far) { continue; }
                    // Moving melee heroes are split by side: those opposite the target block by
                    // direction, and those on the target's own side block by z distance.
                    if (me.stateManager.curStateType == HeroStateType.Move) {
                        if (me.trueGroup != item.trueGroup) {
                            Vector3 forwardVector = me.transform.position - item.transform.position;
                            Vector3 movingVector = surroundPoints[i] - item.transform.position;
                            float angle = Mathf.Abs(Vector3.Angle(forwardVector, movingVector));
                            // Example: target at the origin, mover at (2,0,0), point at
                            // (1.5,0,0.1); the angle is about 3.8 degrees, under 5, so the point
                            // is blocked.
                            if (angle < MAX_SPLIT_ANGLE) {
                                isWayBlocked = true;
                                break;
                            }
                        }
                        else {
                            HeroGroup oppoGroup = (item.trueGroup == HeroGroup.Friend ? HeroGroup.Enemy : HeroGroup.Friend);
                            // Only when the target's opponents field more than 3 in-battle melee
                            // heroes does a same-side mover within 2.5 units in z block the point.
                            if (getNearCount(oppoGroup) > 3) {
                                if(Mathf.Abs(surroundPoints[i].z - me.transform.position.z) < 2.5f) {
                                    isWayBlocked = true;
                                    break;
                                }
                            }
                        }
                    
                    }                               
                }
                if(isWayBlocked) { continue; }
                // Distance is measured from the surround point, not the target, so the nearest
                // reachable slot wins even on a farther target.
                float baseDistance = Vector3.Distance(surroundPoints[i], pBaseHero.transform.position);
                //规则1.3 与我的距离不为-1，且距离最近
                if (baseDistance < distance)
                {
                    distance = baseDistance;
                    result = item;
                    pPositoinID = item.property.heroPositionID;
                    pOffsetID = i;
                }

            }
        }

        return checkShape(result);
    }

    /// <summary>
    /// Compares in-battle melee counts; both sides at zero also counts as equal.
    /// </summary>
    public bool isNearEqual()
    {
        int friendCount = getNearCount(HeroGroup.Friend);
        int enemyCount = getNearCount(HeroGroup.Enemy);
        return friendCount == enemyCount;
    }

    /// <summary>
    /// The side with strictly more in-battle melee heroes is chosen; a tie gives None. For example,
    /// 3 friends against 2 enemies returns true only for Friend, while 2 against 2 returns true
    /// only for None.
    /// </summary>
    public bool isMoreNearGroup(HeroGroup pGroup)
    {
        HeroGroup result = HeroGroup.None;
        int friendCount = getNearCount(HeroGroup.Friend);
        int enemyCount = getNearCount(HeroGroup.Enemy);
        if (friendCount > enemyCount)
        {
            result = HeroGroup.Friend;
        }
        else if (friendCount < enemyCount)
        {
            result = HeroGroup.Enemy;
        }

        return result == pGroup;
    }

    /// <summary>
    /// Counts in-battle heroes whose attack distance type is Near; summoned and shaped heroes are
    /// counted too.
    /// </summary>
    public int getNearCount(HeroGroup pGroup)
    {
        int result = 0;
        List<Hero> group = getEnemies();
        if (HeroGroup.Friend == pGroup)
        {
            group = getFriends();
        }

        foreach (Hero item in group)
        {
            if (!item.isInBattle()) { continue; }
            if (HeroAttackDistanceType.Near == item.property.attackDistanceType)
            {
                result++;
            }
        }
        return result;
    }

    #endregion

    #region
    /// <summary>
    /// Builds one entry per non-summoned, non-shaped hero of the side, dead ones included. Its
    /// attack, armor, pierce and crit attributes plus hp and mp go to Formulas.getBattlePoints,
    /// which returns the top and bottom values through the ref arguments.
    /// </summary>
    public List<HeroBattlePointData> getHeroBattlePoints(HeroGroup pGroup, bool pNeedTopRatio = false, bool pNeedBottomRatio = false)
    {
        List<HeroBattlePointData> result = new List<HeroBattlePointData>();
        List<Hero> group = getEnemies();
        if (HeroGroup.Friend == pGroup)
        {
            group = getFriends();
        }

        foreach (Hero item in group)
        {
            if (item.isSummoned || item.isShaped) { continue; }
            HeroBattlePointData itemBP = new HeroBattlePointData();
            // Start at 0 so an entry still holds 0 if the formula leaves a ref untouched.
            int top = 0;
            int bottom = 0;
            Formulas.getBattlePoints(item.property.getProperty(HeroAttributeType.PhysicalAttack),
                    item.property.getProperty(HeroAttributeType.MagicalAttack),
                    item.property.getProperty(HeroAttributeType.PhysicalArmor),
                    item.property.getProperty(HeroAttributeType.PhysicalArmorPierce),
                    item.property.getProperty(HeroAttributeType.MagicalArmor),
                    item.property.getProperty(HeroAttributeType.MagicalArmorPierce),
                    item.property.getProperty(HeroAttributeType.PhysicalCrital),
                    item.property.getProperty(HeroAttributeType.MagicalCrital),
                    item.property.hp,
                    item.property.mp,
                    item.property.maxHp,
                    item.property.maxMp,
                    pNeedTopRatio,
                    pNeedBottomRatio,
                    ref top,
                    ref bottom);
            itemBP.heroID = item.property.heroID;
            itemBP.topBattlePoint = top;
            itemBP.bottomBattlePoint = bottom;
            result.Add(itemBP);
        }

        return result;
    }

    /// <summary>
    /// Concatenates each entry's JSON text followed by a comma; an empty list yields an empty
    /// string.
    /// </summary>
    public string generateBpStr(List<HeroBattlePointData> pBpList)
    {
        string bpStr = string.Empty;
        for (int i = 0; i < pBpList.Count; i++)
        {
            bpStr += pBpList[i].toJsonString();
            if (i < pBpList.Count)
            {
                bpStr += ",";
            }
        }

        return bpStr;
    }

    /// <summary>
    /// Same concatenation as generateBpStr for InfiniteHeroBPData entries.
    /// </summary>
    public string generateInfiniteBpStr(List<InfiniteHeroBPData> pBpList)
    {
        string bpStr = string.Empty;
        for (int i = 0; i < pBpList.Count; i++)
        {
            bpStr += pBpList[i].toJsonString();
            if (i < pBpList.Count)
            {
                bpStr += ",";
            }
        }

        return bpStr;
    }

    /// <summary>
    /// Serialises both lists with generateBpStr and hands the two strings to Formulas.getCIA.
    /// </summary>
    public string getCIA(List<HeroBattlePointData> pFriendBpList, List<HeroBattlePointData> pEnemyBpList)
    {
        return Formulas.getCIA(generateBpStr(pFriendBpList), generateBpStr(pEnemyBpList));
    }

    #endregion

    #region
    /// <summary>
    /// Friends face the world's positive rotation turned +90 degrees in yaw; any other group gets
    /// -90.
    /// </summary>
    public Quaternion getHeroRotationOfGroup(HeroGroup pGroup)
    {
        return pGroup == HeroGroup.Friend ? Quaternion.Euler(GameStateManager.Instance.getWorldPositiveQuaternion().eulerAngles + new Vector3(0, 90, 0)) : Quaternion.Euler(GameStateManager.Instance.getWorldPositiveQuaternion().eulerAngles - new Vector3(0, 90, 0));
    }

    /// <summary>
    /// Friends face the world front; every other group faces the opposite way.
    /// </summary>
    public Vector3 getHeroForwardOfGroup(HeroGroup pGroup)
    {
        return pGroup == HeroGroup.Friend ? GameStateManager.Instance.getWorldFront() : -GameStateManager.Instance.getWorldFront();
    }

    /// <summary>
    /// Walks position IDs 0, 1, 2, ... up to the friend count minus one and returns the transform
    /// of the first friend (shape-resolved) that is in battle. Example: friends with IDs 0..2 where
    /// 0 is out of battle gives ID 1's transform. A friend whose ID is at or above the current
    /// count is never checked, and null comes back when none qualifies.
    /// </summary>
    public Transform getFocusTransform()
    {
        Hero item = null;
        List<Hero> group = getFriends();
        for (int i = 0; i < group.Count; i++)
        {
            item = group.Find(obj =>
            {
                return obj.property.heroPositionID == FRIEND_POSITION_START + i;
            });

            if (item != null && item.shiftedShape != null) {
                item = item.shiftedShape;
            }

            if (item == null || !item.isInBattle())
            {
                item = null;
                continue;
            }
            else
            {
                break;
            }
        }

        if (item == null) { return null; }
        else { return item.transform; }
    }

    /// <summary>
    /// Picks the frontmost usable hero of the side: not dead, not camera-focus immune and not
    /// summoned. For friends that is the largest compareOnWorld value, for enemies the smallest. It
    /// falls back to the other side, then to the battlefield centre, and returns the projected
    /// position.
    /// </summary>
    public Vector3 getFocusHero(HeroGroup pGroup)
    {
        Hero center = null;
        List <Hero> group = getEnemies();
        if (pGroup == HeroGroup.Friend) { group = getFriends(); }
        foreach (Hero item in group)
        {
            if (item.stateManager.curStateType == HeroStateType.Dead || item.signManager.hasImmunitySign(HeroImmunitySignType.CameraFocusImmunity) || item.isSummoned) { continue; }
            if (center == null) { center = item; continue; }
            // The direction is taken from each hero's myGroup rather than pGroup, so a hero whose
            // myGroup differs from the list it sits in is ranked the other way.
            if ((item.myGroup == HeroGroup.Friend && GameStateManager.Instance.compareOnWorld(item.transform.position, center.transform.position) > 0) ||
                (item.myGroup == HeroGroup.Enemy && GameStateManager.Instance.compareOnWorld(item.transform.position, center.transform.position) < 0))
            {
                center = item;
            }
        }

        if (center == null)
        {
            group = getEnemies();
            if (pGroup == HeroGroup.Enemy) { group = getFriends(); }
            foreach (Hero item in group)
            {
                if (item.stateManager.curStateType == HeroStateType.Dead || item.signManager.hasImmunitySign(HeroImmunitySignType.CameraFocusImmunity) || item.isSummoned) { continue; }
                if (center == null) { center = item; continue; }
                if ((item.myGroup == HeroGroup.Friend && GameStateManager.Instance.compareOnWorld(item.transform.position, center.transform.position) > 0) ||
                    (item.myGroup == HeroGroup.Enemy && GameStateManager.Instance.compareOnWorld(item.transform.position, center.transform.position) < 0))
                {
                    center = item;
                }
            }
        }

        if (center == null)
        {
            return getCenterOfBattleField();
        }

        return GameStateManager.Instance.getPositionOnWorld(center.transform.position);
    }

    /// <summary>
    /// Returns the projected midpoint between the side's lowest and highest heroes on the world
    /// axis; for example, axis values 2 and 8 give 5. Heroes floating up are included even when not
    /// in battle or summoned. HeroGroup.All uses every hero, and with no candidate the battlefield
    /// centre is returned.
    /// </summary>
    public Vector3 getCenterOfGroup(HeroGroup pGroup)
    {
        Hero center = null;
        Hero backCenter = null;

        List<Hero> group = getEnemies();
        if (HeroGroup.Friend == pGroup) { group = getFriends(); }
        else if(HeroGroup.All == pGroup) { group = getAllHeroes(); }

        foreach (Hero item in group)
        {
            // The exclusion applies only when the FloatUp sign is absent, so floating heroes
            // always take part in the ranking.
            if ((!item.isInBattle() || item.isSummoned) && !item.signManager.hasControlledSign(HeroControlledSignType.FloatUp)) { continue; }
            if (center == null) { center = item; }
            else if (GameStateManager.Instance.compareOnWorld(item.transform.position, center.transform.position) < 0)
            {
                center = item;
            }

            if (backCenter == null) { backCenter = item; }
            else if (GameStateManager.Instance.compareOnWorld(item.transform.position, backCenter.transform.position) > 0)
            {
                backCenter = item;
            }
        }

        if (center == null && backCenter == null)
        {
            return getCenterOfBattleField();
        }
        else if (center == null)
        {
            return backCenter.transform.position;
        }
        else if (backCenter == null) {
            return center.transform.position;
        }

        return GameStateManager.Instance.getPositionOnWorld(backCenter.transform.position + (center.transform.position - backCenter.transform.position) * 0.5f);
    }

    /// <summary>
    /// Like getFocusHero, but with the in-battle and FloatUp filter of getCenterOfGroup: the
    /// frontmost hero of the side, then of the other side, then the battlefield centre.
    /// </summary>
    public Vector3 getFrontOfGroup(HeroGroup pGroup)
    {
        Hero center = null;
        List<Hero> group = getEnemies();
        if (HeroGroup.Friend == pGroup) { group = getFriends(); }
        foreach (Hero item in group)
        {
            if ((!item.isInBattle() || item.isSummoned) && !item.signManager.hasControlledSign(HeroControlledSignType.FloatUp)) { continue; }
            // The first candidate is compared with itself on the next line, which cannot replace
            // it, so it simply seeds the search.
            if (center == null) { center = item;}
            if ((item.myGroup == HeroGroup.Friend && GameStateManager.Instance.compareOnWorld(item.transform.position, center.transform.position) > 0) ||
                (item.myGroup == HeroGroup.Enemy && GameStateManager.Instance.compareOnWorld(item.transform.position, center.transform.position) < 0))
            {
                center = item;
            }
        }

        if (center == null)
        {
            group = getEnemies();
            if (HeroGroup.Enemy == pGroup) { group = getFriends(); }
            foreach (Hero item in group)
            {
                if ((!item.isInBattle() || item.isSummoned) && !item.signManager.hasControlledSign(HeroControlledSignType.FloatUp)) { continue; }
                if (center == null) { center = item;}
                if ((item.myGroup == HeroGroup.Friend && GameStateManager.Instance.compareOnWorld(item.transform.position, center.transform.position) > 0) ||
                    (item.myGroup == HeroGroup.Enemy && GameStateManager.Instance.compareOnWorld(item.transform.position, center.transform.position) < 0))
                {
                    center = item;
                }
            }
        }

        if (center == null)
        {
            return getCenterOfBattleField();
        }

        return GameStateManager.Instance.getPositionOnWorld(center.transform.position);
    }

    /// <summary>
    /// Mirror of getFrontOfGroup with the comparisons reversed: the rearmost hero per myGroup, with
    /// the same fallbacks.
    /// </summary>
    public Vector3 getBackOfGroup(HeroGroup pGroup)
    {
        Hero center = null;
        List<Hero> group = getEnemies();
        if (HeroGroup.Friend == pGroup) { group = getFriends(); }
        foreach (Hero item in group)
        {
            if ((!item.isInBattle() || item.isSummoned) && !item.signManager.hasControlledSign(HeroControlledSignType.FloatUp)) { continue; }
            if (center == null) { center = item; }
            if ((item.myGroup == HeroGroup.Friend && GameStateManager.Instance.compareOnWorld(item.transform.position, center.transform.position) < 0) ||
                (item.myGroup == HeroGroup.Enemy && GameStateManager.Instance.compareOnWorld(item.transform.position, center.transform.position) > 0))
            {
                center = item;
            }
        }

        if (center == null)
        {
            group = getEnemies();
            if (HeroGroup.Enemy == pGroup) { group = getFriends(); }
            foreach (Hero item in group)
            {
                if ((!item.isInBattle() || item.isSummoned) && !item.signManager.hasControlledSign(HeroControlledSignType.FloatUp)) { continue; }
                if (center == null) { center = item; }
                if ((item.myGroup == HeroGroup.Friend && GameStateManager.Instance.compareOnWorld(item.transform.position, center.transform.position) < 0) ||
                    (item.myGroup == HeroGroup.Enemy && GameStateManager.Instance.compareOnWorld(item.transform.position, center.transform.position) > 0))
                {
                    center = item;
                }
            }
        }

        if (center == null)
        {
            return getCenterOfBattleField();
        }

        return GameStateManager.Instance.getPositionOnWorld(center.transform.position);
    }

    /// <summary>
    /// Takes the lowest and highest non-dead heroes on the world axis across both sides and returns
    /// the projected midpoint. With no living hero it returns GameStateManager's world centre.
    /// </summary>
    public Vector3 getCenterOfBattleField()
    {
        Hero backCenter = null;
        Hero frontCenter = null;

        List<Hero> group = getAllHeroes();
        foreach (Hero item in group)
        {
            if (item.stateManager.curStateType == HeroStateType.Dead) { continue; }
            if (backCenter == null) { backCenter = item; } else
            if (GameStateManager.Instance.compareOnWorld(item.transform.position, backCenter.transform.position) < 0) {
                backCenter = item;
            }

            if (frontCenter == null) { frontCenter = item; }
            else if (GameStateManager.Instance.compareOnWorld(item.transform.position, frontCenter.transform.position) > 0)
            {
                frontCenter = item;
            }
        }

        if (backCenter == null && frontCenter == null)
        {
            return GameStateManager.Instance.getWorldCenter();
        }
        else if (backCenter == null)
        {
            return frontCenter.transform.position;
        }
        else if (frontCenter == null) {
            return backCenter.transform.position;
        }

        return GameStateManager.Instance.getPositionOnWorld(frontCenter.transform.position + (backCenter.transform.position - frontCenter.transform.position) * 0.5f);
    }

    #endregion

    #region
    /// <summary>
    /// Returns the in-battle hero of the side nearest pBasePos. It excludes the one whose position
    /// ID equals pCurrentNumber and any position ID in pMask; a null mask excludes nothing. The
    /// result is shape-resolved, or null if nothing qualifies.
    /// </summary>
    public Hero getHeroByNear(HeroGroup pGroup, int pCurrentNumber, Vector3 pBasePos, List<int> pMask)
    {
        Hero item = null;
        float distance = Int32.MaxValue;
        List<Hero> group = getEnemies();
        if (HeroGroup.Friend == pGroup)
        {
            group = getFriends();
        }
        foreach (Hero hero in group)
        {
            if (hero.property.heroPositionID == pCurrentNumber || !hero.isInBattle()) { continue; }
            if (pMask != null && pMask.Contains(hero.property.heroPositionID)) { continue; }

            float itemDis = Vector3.Distance(hero.transform.position, pBasePos);
            if (itemDis < distance)
            {
                distance = itemDis;
                item = hero;
            }
        }
        return checkShape(item);
    }

    /// <summary>
    /// Collects the in-battle, unmasked heroes within pArea of pBasePos (boundary inclusive) and
    /// returns one at random. Random.Range(0, 10000) gives 0..9999, and the modulo maps it into the
    /// list; for example, 3 candidates and a roll of 7 give index 1.
    /// </summary>
    public Hero getHeroByAreaRandom(HeroGroup pGroup, int pCurrentNumber, Vector3 pBasePos, float pArea, List<int> pMask)
    {
        Hero result = null;
        List<Hero> group = getEnemies();
        if (HeroGroup.Friend == pGroup)
        {
            group = getFriends();
        }

        List<Hero> tmp = new List<Hero>();
        foreach (Hero hero in group)
        {
            if (hero.property.heroPositionID == pCurrentNumber || !hero.isInBattle()) { continue; }
            if (pMask != null && pMask.Contains(hero.property.heroPositionID)) { continue; }

            float dis = Vector3.Distance(hero.transform.position, pBasePos);
            if (dis <= pArea)
            {
                tmp.Add(hero);
            }
        }

        if (tmp.Count > 0)
        {
            result = tmp[UnityEngine.Random.Range(0, 10000) % tmp.Count];
        }

        return checkShape(result);
    }

    /// <summary>
    /// Picks uniformly from in-battle, unmasked heroes via a 0..999 roll modulo the count; returns
    /// null when the side has no candidate.
    /// </summary>
    public Hero getHeroByRandomNumber(HeroGroup pGroup, List<int>pMask)
    {
        Hero result = null;
        List<Hero> group = getEnemies();
        List<Hero> tmp = new List<Hero>();
        if (HeroGroup.Friend == pGroup)
        {
            group = getFriends();
        }
        foreach (Hero hero in group)
        {
            if (!hero.isInBattle()) { continue; }
            if (pMask != null && pMask.Contains(hero.property.heroPositionID)) { continue; }
            tmp.Add(hero);
        }

        if (tmp.Count > 0)
        {
            int index = UnityEngine.Random.Range(0, 1000) % tmp.Count;
            result = tmp[index];
        }
        return checkShape(result);
    }

    /// <summary>
    /// Orders the side's in-battle, unmasked heroes by distance to a base point and returns the
    /// pNumber-th nearest, counting from 1. Values of 0 or less become 1, and values past the end
    /// clamp to the farthest. Example: pNumber 5 with 3 candidates gives index min(4, 2) = 2. With
    /// pIsSelfGroup the base is the back of the opposing side, otherwise pBasePos.
    /// </summary>
    public Hero getHeroByCertainNumber(HeroGroup pGroup, bool pIsSelfGroup, Vector3 pBasePos, int pNumber, List<int> pMask)
    {
        if (0 >= pNumber) { pNumber = 1; }
        Hero result = null;
        List<Hero> group = getEnemies();
        List<Hero> tmp = new List<Hero>();
        if (HeroGroup.Friend == pGroup)
        {
            group = getFriends();
        }
        foreach (Hero hero in group)
        {
            if (!hero.isInBattle()) { continue; }
            if (pMask != null && pMask.Contains(hero.property.heroPositionID)) { continue; }

            if (tmp.Count == 0)
            {
                tmp.Add(hero);
            }
            else
            {
                // Insertion index = number of listed heroes strictly closer, so the list stays
                // sorted and a newcomer goes ahead of existing heroes at equal distance.
                int index = 0;

                // Recomputed for every hero after the first, so each insertion runs a full
                // getBackOfGroup scan.
                Vector3 tmpPos = pGroup == HeroGroup.Friend ? getBackOfGroup(HeroGroup.Enemy) : getBackOfGroup(HeroGroup.Friend);
                Vector3 basePos = pIsSelfGroup ? tmpPos : pBasePos;
                float dis = Vector3.Distance(hero.transform.position, basePos);

                for (int i = 0; i < tmp.Count; i++)
                {
                    float itemDis = Vector3.Distance(tmp[i].transform.position, basePos);
                    if (dis > itemDis)
                    {
                        index++;
                    }
                }

                if (index >= tmp.Count)
                {
                    tmp.Add(hero);
                }
                else
                {
                    tmp.Insert(index, hero);
                }
            }
        }

        if (tmp.Count > 0)
        {
            int index = pNumber - 1;
            index = Mathf.Min(index, tmp.Count - 1);
            result = tmp[index];
        }

        return checkShape(result);
    }

    /// <summary>
    /// Uses &gt;=, so on equal values the hero later in the list wins; the first candidate only
    /// seeds the comparison.
    /// </summary>
    public Hero getHeroByHighestAttribute(HeroGroup pGroup, HeroAttributeType pAttributeID, List<int> pMask)
    {
        Hero result = null;
        List<Hero> group = getEnemies();
        if (HeroGroup.Friend == pGroup)
        {
            group = getFriends();
        }
        foreach (Hero hero in group)
        {
            if (!hero.isInBattle()) { continue; }
            if (pMask != null && pMask.Contains(hero.property.heroPositionID)) { continue; }

            if (result == null) { result = hero; continue; }
            if(hero.property.getProperty(pAttributeID) >= result.property.getProperty(pAttributeID))
            {
                result = hero;
            }
        }
        return checkShape(result);
    }

    /// <summary>
    /// Uses &lt;=, so ties go to the later hero, matching getHeroByHighestAttribute.
    /// </summary>
    public Hero getHeroByLowestAttribute(HeroGroup pGroup, HeroAttributeType pAttributeID, List<int> pMask)
    {
        Hero result = null;
        List<Hero> group = getEnemies();
        if (HeroGroup.Friend == pGroup)
        {
            group = getFriends();
        }
        foreach (Hero hero in group)
        {
            if (!hero.isInBattle()) { continue; }
            if (pMask != null && pMask.Contains(hero.property.heroPositionID)) { continue; }

            if (result == null) { result = hero; continue; }
            if (hero.property.getProperty(pAttributeID) <= result.property.getProperty(pAttributeID))
            {
                result = hero;
            }
        }
        return checkShape(result);
    }

    /// <summary>
    /// A negative radius returns an empty list at once; radius 0 matches only heroes exactly at the
    /// centre. Results are not shape-resolved.
    /// </summary>
    public List<Hero> getHeroesInArea(HeroGroup pGroup, Vector3 pCenter, float pArea)
    {
        List<Hero> result = new List<Hero>();
        if (0 > pArea) { return result; }
        List<Hero> group = getEnemies();
        if (HeroGroup.Friend == pGroup)
        {
            group = getFriends();
        }
        foreach (Hero hero in group)
        {
            if (!hero.isInBattle()) { continue; }
            float dis = Vector3.Distance(pCenter, hero.transform.position);
            if (dis <= pArea)
            {
                result.Add(hero);
            }
        }

        return result;
    }

    #endregion

    #region
    /// <summary>
    /// Masks here hold hero IDs, not position IDs as in the targeting helpers; null masks resume
    /// everyone.
    /// </summary>
    public void resumeAllHero(List<int> pFriendMaskIDs = null, List<int>pEnemyMaskIDs = null)
    {
        foreach (Hero hero in getFriends())
        {
            if (pFriendMaskIDs != null && pFriendMaskIDs.Contains(hero.property.heroID)) { continue; }
            hero.timeManager.resumeHero();
        }

        foreach (Hero hero in getEnemies())
        {
            if (pEnemyMaskIDs != null && pEnemyMaskIDs.Contains(hero.property.heroID)) { continue; }
            hero.timeManager.resumeHero();
        }
    }

    /// <summary>
    /// Pauses every hero whose hero ID is not in its side's mask; addShowTime passes the protect
    /// lists here.
    /// </summary>
    public void pauseAllHero(List<int> pFriendMaskIDs = null, List<int> pEnemyMaskIDs = null)
    {
        foreach (Hero hero in getFriends())
        {
            if (pFriendMaskIDs != null && pFriendMaskIDs.Contains(hero.property.heroID)) { continue; }
            hero.timeManager.pauseHero();
        }

        foreach (Hero hero in getEnemies())
        {
            if (pEnemyMaskIDs != null && pEnemyMaskIDs.Contains(hero.property.heroID)) { continue; }
            hero.timeManager.pauseHero();
        }
    }

    public bool hasShower()
    {
        return showTimeIDs.Count > 0;
    }

    public int getShowTimeCount()
    {
        return showTimeIDs.Count;
    }

    /// <summary>
    /// Encodes the show time as group * 100 + heroID, pauses all skills only when this is the first
    /// active show time, and records the hero as protected. It re-pauses every unprotected hero,
    /// then raises showTimeStartEvent with the screen point one unit above the performer. The hero
    /// must be found in the group's list, since its transform is read without a null check.
    /// </summary>
    public void addShowTime(HeroGroup pGroup, int pHeroID)
    {
        int tmp = (int)pGroup * ENEMY_POSITION_START + pHeroID;
        if (showTimeIDs.Count <= 0)
        {
            Singleton<SkillManager>.Instance.pauseAllSkill();
        }
        showTimeIDs.Add(tmp);

        if (pGroup == HeroGroup.Friend)
        {
            friendProtectIDs.Add(pHeroID);
        }
        else if (pGroup == HeroGroup.Enemy)
        {
            enemyProtectIDs.Add(pHeroID);
        }

        Singleton<HeroManager>.Instance.pauseAllHero(friendProtectIDs, enemyProtectIDs);

        Hero showHero = getHeroesByGroup(pGroup).Find((Hero pHero) => { return pHero.property.heroID == pHeroID; });
        Vector3 pos = Camera.main.WorldToScreenPoint(showHero.transform.position + Vector3.up * 1f);
        if (showTimeStartEvent != null) { showTimeStartEvent(pos); }
    }

    /// <summary>
    /// Removes one matching key. Once the list is empty, every hero leaves show time, all heroes
    /// resume without masks, skills resume, the protect lists are cleared and showTimeFinishEvent
    /// fires. A call with nothing pending also reaches this branch.
    /// </summary>
    public void reduceShowTime(HeroGroup pGroup, int pHeroID)
    {
        int tmp = (int)pGroup * ENEMY_POSITION_START + pHeroID;
        if (showTimeIDs.Count > 0)
        {
            // List.Remove drops only one occurrence, so two adds of the same group and hero need
            // two reductions.
            showTimeIDs.Remove(tmp);
        }

        if (showTimeIDs.Count <= 0)
        {
            foreach (Hero item in getAllHeroes())
            {
                item.timeManager.exitShowTime();
            }
            Singleton<HeroManager>.Instance.resumeAllHero();
            Singleton<SkillManager>.Instance.resumeAllSkill();
            showTimeIDs.Clear();
            friendProtectIDs.Clear();
            enemyProtectIDs.Clear();

            if (showTimeFinishEvent != null) { showTimeFinishEvent(); }
        }
    }
    #endregion

    #region

    public void notifyKill(int pKillPositionID, int pSuffererPositionID, int pKillCount)   //连击数放这好了，杀死英雄数量也是单位内的
    {
        // Kill tips are built only when the game state asks for kill counts; otherwise the
        // first-kill flag is left untouched.
        if (!Singleton<GameStateManager>.Instance.needShowKillCount()) { return; }
        Hero killer = getHeroByPositionID(pKillPositionID);
        Hero sufferer = getHeroByPositionID(pSuffererPositionID);
        bool isFirstKiller = false;
        // The first kill handled since the last clearAllHeroes marks its killer as first killer;
        // later kills skip this.
        if (!isFirstKillerTaken)
        {
            isFirstKillerTaken = true;
            killer.property.isFirstKiller = true;
            isFirstKiller = true;
        }

        // A win is taken as no dead friends and no living enemies, and a loss as the reverse. Both
        // lists exclude summoned and shaped heroes and judge only by hp.
        bool isWin = (getDeadHeroesByGroup(HeroGroup.Friend).Count == 0) && (getAliveHeroesByGroup(HeroGroup.Enemy).Count == 0);
        bool isLose = (getDeadHeroesByGroup(HeroGroup.Enemy).Count == 0) && (getAliveHeroesByGroup(HeroGroup.Friend).Count == 0);

        bool isFriend = killer.myGroup == HeroGroup.Friend;
        // Finish is judged from the killer's side: a friend's kill checks the win condition, any
        // other kill the loss condition.
        bool isFinish = isFriend ? isWin : isLose;
        if (Singleton<UIWindowManager>.Instance.battleUIInstance != null)
        {
            Singleton<UIWindowManager>.Instance.battleUIInstance.addKillTip(isFriend, KillTipConfig.configKillTip(isFirstKiller, isFriend, isFinish, pKillCount, killer.property, sufferer.property));
        }
    }

    /// <summary>
    /// Friend IDs (below 100) return at once. For enemies, the index past 100 is compared with a
    /// roll of 0 or 1: ID 100 always continues, ID 101 continues only on an odd roll, and IDs 102
    /// and up always return.
    /// </summary>
    public void notifyDie(int pPositionID) {
        if (pPositionID < ENEMY_POSITION_START || pPositionID % ENEMY_POSITION_START > UnityEngine.Random.Range(1, 10000) % 2) {
            return;
        }
        Hero hero = getHeroByPositionID(pPositionID);
        // Summoned and shaped heroes never trigger a validation request.
        if (hero.isSummoned || hero.isShaped) { return; }        

        // Outside test mode, the current friend and enemy copies are sent to BattleValidateData.
        if (!Singleton<GameStateManager>.Instance.isInTest()) {
            BattleValidateData.requestBattleValidateData(getFriends(), getEnemies());
        }
    }
    #endregion

    #region
    /// <summary>
    /// Inspector context-menu helper; it writes hp directly, so no kill or die callbacks are raised
    /// by it.
    /// </summary>
    [ContextMenu("KillAllEnemy")]
    public void KillAllEnemy()
    {
        for (int i = 0; i < enemies.Count; i++)
        {
            enemies[i].property.hp = 0f;
        }
    }

    /// <summary>
    /// Inspector context-menu helper that sets every hero's max and current hp to 1000000.
    /// </summary>
    [ContextMenu("EveryOneIsGod")]
    public void everyOneIsGod() {
        foreach (var item in getAllHeroes())
        {
            item.property.maxHp = 1000000;
            item.property.hp = 1000000;
        }
    }
    #endregion
}
