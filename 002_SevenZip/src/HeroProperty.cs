/*
 * Builds and maintains a hero's combat stats. initProperty copies level, star, quality, skill
 * levels and equipment from a HeroPropertyConfig and reads the hero's static values from
 * HeroDataStore. It then runs countProperty over propertyList in order, so each stat can read the
 * stats computed before it. Current and maximum hp and mp live in fields; every other stat lives
 * in propertyDic. getProperty, setProperty and changeProperty route each type to its storage, and
 * setProperty also pushes attack-interval and move-speed changes to the hero's actionManager. The
 * record methods add damage to this hero's totals and also forward it to the original shape or
 * summoner, while a kill is counted on only one hero.
 */
using System;
using System.Collections.Generic;

public class HeroProperty : UnityEngine.MonoBehaviour
{
    #region 运行属性
    public Hero master;
    /// <summary>
    /// Backing field for heroPositionID. The setter copies each new value to master.originalShape.
    /// </summary>
    private int _heroPositionID;
    #endregion

    #region 基本属性
    [UnityEngine.HideInInspector]
    public int heroLevel;
    [UnityEngine.HideInInspector]
    public int heroStar;
    [UnityEngine.HideInInspector]
    public int heroQuality;
    [UnityEngine.HideInInspector]
    public int heroColor;
    [UnityEngine.HideInInspector]
    public int heroAvatarIndex;

    public int uniqueSkillLevel;
    public int secondSkillLevel;
    public int thirdSkillLevel;
    public int forthSkillLevel;
    public List<int> equipmentIDs;
    public List<int> equipSagecraftLevels;
    #endregion

    #region 表格数据属性
    [UnityEngine.HideInInspector]
    public HeroMainAttribute mainAttribute;
    [UnityEngine.HideInInspector]
    public int heroID;
    [UnityEngine.HideInInspector]
    public int heroModelID;
    public string heroName;
    [UnityEngine.HideInInspector]
    public string heroIcon;
    [UnityEngine.HideInInspector]
    public string heroDescription;

    public int baseSkillId;
    public int uniqueSkillId;
    public int secondSkillId;
    public int thirdSkillId;
    public int forthSkillId;
    public List<int> additionSkillIDs;

    public HeroAttackDistanceType attackDistanceType;
    public float attackDistance;
    public float attackInterval;
    public float speed;
    public float maxHp;
    public float maxMp;
    public float hp;
    public float mp;
    #endregion

    #region 计算所得属性
    public float physicalDamage;
    public float magicalDamage;
    public float fixDamage;
    public float totalDamage;
    
    public int killCount;
    public bool isFirstKiller;

    /// <summary>
    /// Holds the computed stats keyed by type. A key exists only after setProperty has written it,
    /// and getProperty returns 0 for a missing key.
    /// </summary>
    private Dictionary<HeroAttributeType, float> propertyDic;
    /// <summary>
    /// Fixed order for initial computation. Used only by initProperty.
    /// </summary>
    private List<HeroAttributeType> propertyList;
    #endregion

    public HeroProperty()
    {
        this.uniqueSkillLevel = 1;
        this.secondSkillLevel = 1;
        this.thirdSkillLevel = 1;
        this.forthSkillLevel = 1;
        this.heroName = string.Empty;
        this.heroIcon = string.Empty;
        this.heroDescription = string.Empty;
        this.propertyDic = new Dictionary<HeroAttributeType, float>();
        // The order matters. Growth rates come before Power, Agility and Intelligence, which read
        // them. Those come before the attacks, armor, attack speed, recovery and MaxHp, which read
        // them. MaxHp and MaxMp come before CurHp and CurMp, and CombatValue comes last because it
        // reads most of the others. AttackInterval is set before AttackSpeedAddition exists and so
        // reads 0 for it; the later AttackSpeedAddition write recomputes attackInterval with both
        // values.
        List<HeroAttributeType> list = new List<HeroAttributeType>();
        list.Add(HeroAttributeType.PowerGrow);
        list.Add(HeroAttributeType.AgilityGrow);
        list.Add(HeroAttributeType.IntelligenceGrow);
        list.Add(HeroAttributeType.Power);
        list.Add(HeroAttributeType.Agility);
        list.Add(HeroAttributeType.Intelligence);
        list.Add(HeroAttributeType.AttackInterval);
        list.Add(HeroAttributeType.MoveSpeed);
        list.Add(HeroAttributeType.PhysicalAttack);
        list.Add(HeroAttributeType.MagicalAttack);
        list.Add(HeroAttributeType.PhysicalArmor);
        list.Add(HeroAttributeType.MagicalArmor);
        list.Add(HeroAttributeType.AttackSpeedAddition);
        list.Add(HeroAttributeType.PhysicalCrital);
        list.Add(HeroAttributeType.MagicalCrital);
        list.Add(HeroAttributeType.CritalStrength);
        list.Add(HeroAttributeType.PhysicalArmorPierce);
        list.Add(HeroAttributeType.MagicalArmorPierce);
        list.Add(HeroAttributeType.RecoverHp);
        list.Add(HeroAttributeType.RecoverMp);
        list.Add(HeroAttributeType.Dodge);
        list.Add(HeroAttributeType.Hemophagia);
        list.Add(HeroAttributeType.Cure);
        list.Add(HeroAttributeType.MaxHp);
        list.Add(HeroAttributeType.MaxMp);
        list.Add(HeroAttributeType.CurHp);
        list.Add(HeroAttributeType.CurMp);
        list.Add(HeroAttributeType.CombatValue);
        this.propertyList = list;
    }

    /// <summary>
    /// The setter dereferences master, so initProperty must have assigned it first. It writes into
    /// the original shape's property, which keeps the two in step.
    /// </summary>
    public int heroPositionID
    {
        get
        {
            return _heroPositionID;
        }
        set
        {
            _heroPositionID = value;
            if (master.originalShape != null)
            {
                master.originalShape.property.heroPositionID = value;
            }
        }
    }

    public void initProperty(HeroPropertyConfig pConfig)
    {
        // The Hero component must sit on the same GameObject. heroPositionID, the damage records
        // and the actionManager updates all go through master.
        this.master = base.GetComponent<Hero>();
        HeroMetadata heroData = HeroDataStore.getDataByHeroID(pConfig.heroID);
        this.heroLevel = pConfig.heroLevel;
        this.heroStar = pConfig.heroStar;
        this.heroQuality = pConfig.heroQuality;
        this.heroColor = Formulas.getColor(this.heroQuality);
        this.heroAvatarIndex = pConfig.heroAvatarIndex;
        this.uniqueSkillLevel = pConfig.uniqueSkillLevel;
        this.secondSkillLevel = pConfig.secondSkillLevel;
        this.thirdSkillLevel = pConfig.thirdSkillLevel;
        this.forthSkillLevel = pConfig.forthSkillLevel;
        this.equipmentIDs = pConfig.equipmentIDs;
        this.equipSagecraftLevels = pConfig.equipSagecraftLevels;
        // With an unknown hero id, only the config values are copied. Table fields and propertyDic
        // keep their defaults, so every stat reads 0.
        if (heroData == null)
        {
            return;
        }
        this.mainAttribute = (HeroMainAttribute)heroData.mainAttribute;
        this.heroID = heroData.heroID;
        // Model, name, icon and skill ids all depend on the avatar index, so one hero id can carry
        // several looks and skill sets.
        this.heroModelID = HeroDataStore.getModelIdOfAvatarIndex(heroData, pConfig.heroAvatarIndex);
        this.heroName = HeroDataStore.getNameOfAvatarIndex(heroData, pConfig.heroAvatarIndex);
        this.heroIcon = HeroDataStore.getIconOfAvatarIndex(heroData, pConfig.heroAvatarIndex);
        this.heroDescription = Localization.Get(heroData.heroDescriptionID.ToString());
        this.baseSkillId = HeroDataStore.getBaseSkillIdOfAvatarIndex(heroData, pConfig.heroAvatarIndex);
        this.uniqueSkillId = HeroDataStore.getUniqueSkillIdOfAvatarIndex(heroData, pConfig.heroAvatarIndex);
        this.secondSkillId = HeroDataStore.getSecondSkillIdOfAvatarIndex(heroData, pConfig.heroAvatarIndex);
        this.thirdSkillId = HeroDataStore.getThirdSkillIdOfAvatarIndex(heroData, pConfig.heroAvatarIndex);
        this.forthSkillId = HeroDataStore.getForthSkillIdOfAvatarIndex(heroData, pConfig.heroAvatarIndex);
        this.additionSkillIDs = HeroDataStore.getAdditionSkillIDsOfAvatarIndex(heroData, pConfig.heroAvatarIndex);
        this.attackDistanceType = (HeroAttackDistanceType)heroData.attackDistanceType;
        this.attackDistance = heroData.attackDistance;
        this.attackInterval = heroData.attckInterval;
        this.speed = heroData.speed;

        // countProperty looks the table up again by the heroID set above, so this loop has to run
        // after that assignment.
        foreach (HeroAttributeType attribute in propertyList)
        {
            countProperty(attribute);
        }
    }

    /// <summary>
    /// Selects the primary stat that PhysicalAttack scales with. Any unlisted HeroMainAttribute
    /// value falls back to Power.
    /// </summary>
    public HeroAttributeType getMainAttribute()
    {
        if (mainAttribute == HeroMainAttribute.Power)
        {
            return HeroAttributeType.Power;
        }
        if (mainAttribute == HeroMainAttribute.Agility)
        {
            return HeroAttributeType.Agility;
        }
        if (mainAttribute == HeroMainAttribute.Intelligence)
        {
            return HeroAttributeType.Intelligence;
        }
        return HeroAttributeType.Power;
    }

    /// <summary>
    /// Applies a signed change to the current value. Example: with maxHp 1000, hp 500 and pValue
    /// +200, coo is 1.2, maxHp becomes 1200 and hp becomes 600, so the hero keeps 50% health.
    /// </summary>
    public void changeProperty(HeroAttributeType pAttrType, float pValue)
    {
        if (pAttrType == HeroAttributeType.MaxHp)
        {
            float coo = (maxHp + pValue) / maxHp;
            maxHp = maxHp + pValue;
            hp = hp * coo;
        }
        else if (pAttrType == HeroAttributeType.MaxMp)
        {
            float coo = (maxMp + pValue) / maxMp;
            maxMp = maxMp + pValue;
            mp = mp * coo;
        }
        else if (pAttrType == HeroAttributeType.CurHp)
        {
            // Current hp and mp are added to with no clamp against their maxima or against zero.
            hp = hp + pValue;
        }
        else if (pAttrType == HeroAttributeType.CurMp)
        {
            mp = mp + pValue;
        }
        else if (pAttrType == HeroAttributeType.LoseHp || pAttrType == HeroAttributeType.LoseMp)
        {
        }
        else
        {
            // A type that is not yet in propertyDic is ignored rather than created. setProperty,
            // by contrast, adds new keys.
            if (propertyDic.ContainsKey(pAttrType))
            {
                setProperty(pAttrType, getProperty(pAttrType) + pValue);
            }
        }

        // CombatValue is recomputed after every call, including ignored ones, so it follows buffs
        // and debuffs. countProperty rebuilds it from the current stats plus equipment and quality
        // bonuses.
        countProperty(HeroAttributeType.CombatValue);
    }

    /// <summary>
    /// Replaces the value outright. The special hp and mp cases return early, so none of the
    /// actionManager updates below run for them.
    /// </summary>
    public void setProperty(HeroAttributeType pAttrType, float pValue)
    {
        if (pAttrType == HeroAttributeType.MaxHp)
        {
            // hp keeps its fraction of the maximum. Example: maxHp 1000, hp 400, new value 500
            // gives coo 0.5, so hp becomes 200.
            float coo = pValue / maxHp;
            maxHp = pValue;
            hp = hp * coo;
            return;
        }

        if (pAttrType == HeroAttributeType.MaxMp)
        {
            float coo = pValue / maxMp;
            maxMp = pValue;
            mp = mp * coo;
            return;
        }

        if (pAttrType == HeroAttributeType.CurHp)
        {
            hp = pValue;
            return;
        }

        if (pAttrType == HeroAttributeType.CurMp)
        {
            mp = pValue;
            return;
        }

        if (pAttrType == HeroAttributeType.LoseHp || pAttrType == HeroAttributeType.LoseMp)
        {
            return;
        }

        // Any other type is stored here, including types not listed in propertyList.
        propertyDic[pAttrType] = pValue;

        // The attackInterval field holds the effective interval. It is recomputed from the base
        // AttackInterval stat and AttackSpeedAddition whenever either of them is written. The
        // second argument passed to the action manager is the ratio of that interval to the
        // table's base interval.
        if (pAttrType == HeroAttributeType.AttackSpeedAddition)
        {
            attackInterval = Formulas.getAttackInterval(getProperty(HeroAttributeType.AttackInterval), getProperty(HeroAttributeType.AttackSpeedAddition));
            
            // The guard lets this run during initProperty, before an actionManager is present.
            if (master != null && master.actionManager != null)
            {
                master.actionManager.changeAttackTime(attackInterval, attackInterval / HeroDataStore.getDataByHeroID(heroID).attckInterval);
            }
        }

        if (pAttrType == HeroAttributeType.AttackInterval)
        {
            attackInterval = Formulas.getAttackInterval(pValue, getProperty(HeroAttributeType.AttackSpeedAddition));
            if (master != null && master.actionManager != null)
            {
                master.actionManager.changeAttackTime(attackInterval, attackInterval / HeroDataStore.getDataByHeroID(heroID).attckInterval);
            }
        }

        if (pAttrType == HeroAttributeType.MoveSpeed)
        {
            // Only the speed field is clamped to at least 0.1; propertyDic keeps pValue as given.
            // Example: a value of -5 stores -5 in the dictionary but sets speed to 0.1. The action
            // manager receives the clamped speed divided by the table speed.
            speed = UnityEngine.Mathf.Clamp(pValue, 0.1f, float.MaxValue);
            if (master != null && master.actionManager != null)
            {
                master.actionManager.changeMoveTime(speed / HeroDataStore.getDataByHeroID(heroID).speed);
            }
        }
    }

    public float getProperty(HeroAttributeType pAttrType)
    {
        if (pAttrType == HeroAttributeType.MaxHp)
        {
            return maxHp;
        }

        if (pAttrType == HeroAttributeType.MaxMp)
        {
            return maxMp;
        }

        if (pAttrType == HeroAttributeType.CurHp)
        {
            return hp;
        }

        if (pAttrType == HeroAttributeType.CurMp)
        {
            return mp;
        }

        if (pAttrType == HeroAttributeType.LoseHp)
        {
            // Returns the missing share of the maximum. Example: maxHp 1000 and hp 250 give 0.75.
            return (maxHp - hp) / maxHp;
        }

        if (pAttrType == HeroAttributeType.LoseMp)
        {
            return (maxMp - mp) / maxMp;
        }

        if (propertyDic.ContainsKey(pAttrType))
        {
            return propertyDic[pAttrType];
        }

        // Types never written, for example Power before initProperty, read as 0.
        return 0.0f;
    }

    /// <summary>
    /// Computes one stat from the table, the growth and level formulas and already computed stats.
    /// It adds quality-up bonuses, bonuses from earlier equipment schemes and bonuses from current
    /// equipment, rounds the total and stores it through setProperty.
    /// </summary>
    private void countProperty(HeroAttributeType pAttribute)
    {
        HeroMetadata heroData = HeroDataStore.getDataByHeroID(heroID);
        float value = 0f;
        switch (pAttribute)
        {
            case HeroAttributeType.PowerGrow:
                value = Formulas.getPowerGrow(heroData.powerDevoValue, heroColor, Formulas.getStarGrowFactor(heroStar));
                break;
            case HeroAttributeType.AgilityGrow:
                value = Formulas.getAgilityGrow(heroData.agilityDevoValue, heroColor, Formulas.getStarGrowFactor(heroStar));
                break;
            case HeroAttributeType.IntelligenceGrow:
                value = Formulas.getIntelligenceGrow(heroData.intellDevoValue, heroColor, Formulas.getStarGrowFactor(heroStar));
                break;
            case HeroAttributeType.Power:
                value = Formulas.getPower(heroData.power, getProperty(HeroAttributeType.PowerGrow), heroLevel);
                break;
            case HeroAttributeType.Agility:
                value = Formulas.getAgility(heroData.agility, getProperty(HeroAttributeType.AgilityGrow), heroLevel);
                break;
            case HeroAttributeType.Intelligence:
                value = Formulas.getIntelligence(heroData.intelligence, getProperty(HeroAttributeType.IntelligenceGrow), heroLevel);
                break;
            case HeroAttributeType.AttackInterval:
                value = heroData.attckInterval;
                break;
            case HeroAttributeType.MoveSpeed:
                value = heroData.speed;
                break;
            case HeroAttributeType.PhysicalAttack:
                // Scales with whichever primary stat getMainAttribute picks, not always Power.
                value = Formulas.getPhysicalAttack(heroData.physicalAttack, getProperty(getMainAttribute()));
                break;
            case HeroAttributeType.MagicalAttack:
                value = Formulas.getMagicalAttack(heroData.magicalAttack, getProperty(HeroAttributeType.Intelligence));
                break;
            case HeroAttributeType.PhysicalArmor:
                value = Formulas.getPhysicalArmor(heroData.physicalDefense, getProperty(HeroAttributeType.Agility));
                break;
            case HeroAttributeType.MagicalArmor:
                value = Formulas.getMagicalArmor(heroData.magicalDefense, heroLevel);
                break;
            case HeroAttributeType.PhysicalArmorPierce:
                value = Formulas.getOtherAttribute(heroData.physicalDefenseStrike);
                break;
            case HeroAttributeType.MagicalArmorPierce:
                value = Formulas.getOtherAttribute(heroData.magicalDefenseStrike);
                break;
            case HeroAttributeType.PhysicalCrital:
                value = Formulas.getOtherAttribute(heroData.physicalActCritRate);
                break;
            case HeroAttributeType.MagicalCrital:
                value = Formulas.getOtherAttribute(heroData.magicalActCriRate);
                break;
            case HeroAttributeType.AttackSpeedAddition:
                value = Formulas.getAttackSpeedAddition(heroData.attackSpeedAddition, getProperty(HeroAttributeType.Agility));
                break;
            case HeroAttributeType.CritalStrength:
                value = Formulas.getOtherAttribute(heroData.critRate);
                break;
            case HeroAttributeType.RecoverHp:
                value = Formulas.getRecoverHp(heroData.recoverHp, getProperty(HeroAttributeType.Power));
                break;
            case HeroAttributeType.RecoverMp:
                value = Formulas.getRecoverMp(heroData.recoverMp, getProperty(HeroAttributeType.Intelligence));
                break;
            case HeroAttributeType.Dodge:
                value = Formulas.getOtherAttribute(heroData.dodage);
                break;
            case HeroAttributeType.Hemophagia:
                value = Formulas.getOtherAttribute(heroData.suckBlood);
                break;
            case HeroAttributeType.Cure:
                value = Formulas.getOtherAttribute(heroData.cureEffect);
                break;
            case HeroAttributeType.MaxHp:
                value = Formulas.getMaxHp(heroData.maxHp, getProperty(HeroAttributeType.Power));
                break;
            case HeroAttributeType.MaxMp:
                value = Formulas.getMaxMp(heroLevel, heroQuality, heroStar, getProperty(HeroAttributeType.Intelligence));
                break;
            case HeroAttributeType.CurHp:
                // Starts hp full, at the MaxHp computed earlier in the list. Any CurHp equipment
                // bonus added below raises it further.
                value = getProperty(HeroAttributeType.MaxHp);
                break;
            case HeroAttributeType.CurMp:
                // mp starts at 0 plus any CurMp bonuses.
                value = 0.0f;
                break;
            // Also reads the four skill levels. When changeProperty calls this, it uses the
            // current, possibly buffed, stat values.
            case HeroAttributeType.CombatValue:
                value = Formulas.getCombatValue(
						getProperty(HeroAttributeType.PhysicalAttack),
						getProperty(HeroAttributeType.MagicalAttack),
						getProperty(HeroAttributeType.PhysicalArmor),
						getProperty(HeroAttributeType.MagicalArmor),
						getProperty(HeroAttributeType.PhysicalArmorPierce),
						getProperty(HeroAttributeType.MagicalArmorPierce),
						getProperty(HeroAttributeType.PhysicalCrital),
						getProperty(HeroAttributeType.MagicalCrital),
						getProperty(HeroAttributeType.AttackSpeedAddition),
						getProperty(HeroAttributeType.CritalStrength),
						getProperty(HeroAttributeType.Dodge),
						getProperty(HeroAttributeType.Hemophagia),
						getProperty(HeroAttributeType.Cure),
						getProperty(HeroAttributeType.RecoverHp),
						getProperty(HeroAttributeType.RecoverMp),
						getProperty(HeroAttributeType.MaxHp),
						uniqueSkillLevel, secondSkillLevel, thirdSkillLevel, forthSkillLevel);
                break;
        }
        // The three bonus sources are added for every type. Each one returns 0 for types it does
        // not touch.
        value += getPreviousAddition(pAttribute);
        value += getPreviousEquipmentValue(pAttribute);
        value += getEquipmentAddtionOfProperty(pAttribute);

        // Rounds to one decimal using Math.Round's default to-even midpoint rule. Example: 123.46
        // becomes 123.5.
        value = (float)Math.Round(value, 1);
        setProperty(pAttribute, value);
    }

    /// <summary>
    /// Sums the bonuses from currently worn items. equipmentIDs and equipSagecraftLevels are
    /// parallel lists read by the same index, so the second must be at least as long as the first.
    /// Stats are matched by comparing upAttributeID against the enum's int value.
    /// </summary>
    public float getEquipmentAddtionOfProperty(HeroAttributeType pAttribute)
    {
        float value = 0.0f;
        for (int i = 0; i < equipmentIDs.Count; ++i)
        {
            int equipId = equipmentIDs[i];
            int sgLevel = equipSagecraftLevels[i];
            ItemMetadata itemData = ItemDataStore.getItemData(equipId);
            for (int i1 = 0; i1 < itemData.upAttributeID.Length; i1++)
            {
                if (itemData.upAttributeID[i1] == (int)pAttribute)
                {
                    // An item may list the same attribute more than once, and each matching entry
                    // is added.
                    value += itemData.upAttributeNumber[i1];

                    //计算圣痕值
                    if (sgLevel > 0 && EquipSagecraftUpDataStore.getData(itemData.colour, sgLevel-1) != null)
                    {
                        float varSagecraftAttr =
                                (float)Math.Round(itemData.upAttributeNumber[i1]
                                * EquipSagecraftUpDataStore.getData(itemData.colour, sgLevel-1).attributeUp, 1);
                        value += varSagecraftAttr;
                    }
                }
            }
        }
        return value;
    }

    /// <summary>
    /// Adds all six items of every equipment scheme below the current quality, whatever is worn
    /// now. Example: quality 2 reads strategy indexes 0 and 1, so 12 items. No sagecraft bonus
    /// applies here. The current quality's scheme is covered by getEquipmentAddtionOfProperty.
    /// </summary>
    private float getPreviousEquipmentValue(HeroAttributeType pAttribute)
    {
        float value = 0.0f;
        List<int> equipments = new List<int>();
        HeroMetadata data = HeroDataStore.getDataByHeroID(heroID);
        for (int i = 0; i < heroQuality; ++i)
        {
            EquipSchemeMetadata scheme = EquipSchemeDataStore.getData(data.equipmentStrategyIDs[i]);
            // The same list is reused for each scheme, so it is cleared first to avoid counting
            // earlier schemes again.
            equipments.Clear();
            equipments.Add(scheme.equipment1ID);
            equipments.Add(scheme.equipment2ID);
            equipments.Add(scheme.equipment3ID);
            equipments.Add(scheme.equipment4ID);
            equipments.Add(scheme.equipment5ID);
            equipments.Add(scheme.equipment6ID);
            foreach (int equip in equipments)
            {
                ItemMetadata itemData = ItemDataStore.getItemData(equip);
                for (int i1 = 0; i1 < itemData.upAttributeID.Length; i1++)
                {
                    if (itemData.upAttributeID[i1] == (int)pAttribute)
                    {
                        value += itemData.upAttributeNumber[i1];
                    }
                }
            }
        }
        return value;
    }

    /// <summary>
    /// Sums the quality-up table rows 0 through heroQuality-1. Only MaxHp, PhysicalAttack,
    /// PhysicalArmor and MagicalAttack receive anything; every other type gets 0. The continue
    /// statements only skip the remaining checks for the current row.
    /// </summary>
    private float getPreviousAddition(HeroAttributeType pAttribute)
    {
        float value = 0.0f;
        for (int i = 0; i < heroQuality; ++i)
        {
            HeroQualityUpCostMetadata upData = HeroQualityUpCostDataStore.getMetadata(i);
            if (pAttribute == HeroAttributeType.MaxHp)
            {
                value += upData.maxLifeUp;
                continue;
            }
            if (pAttribute == HeroAttributeType.PhysicalAttack)
            {
                value += upData.attackUp;
                continue;
            }
            if (pAttribute == HeroAttributeType.PhysicalArmor)
            {
                value += upData.physicalArmorUp;
                continue;
            }
            if (pAttribute == HeroAttributeType.MagicalAttack)
            {
                value += upData.magicPowerUp;
            }
        }
        return value;
    }

    /// <summary>
    /// 记录物理伤害
    /// </summary>
    /// <param name="pDamage">物理伤害</param>
    public void recordPhysicalDamage(float pDamage)
    {
        physicalDamage += pDamage;
        // The original shape and the summoner are each checked separately, so one hit can be
        // credited to both. Each forwarded call repeats these checks on that hero, so credit
        // travels up a chain of shapes and summoners.
        if (master.isShaped && master.originalShape != null)
        {
            master.originalShape.property.recordPhysicalDamage(pDamage);
        }
        if (master.isSummoned && master.summoner != null)
        {
            master.summoner.property.recordPhysicalDamage(pDamage);
        }
        // Adds to this hero's total only. Forwarded heroes update their own totals through their
        // own record calls.
        recordDamage(pDamage);
    }

    /// <summary>
    /// 记录法术伤害
    /// </summary>
    /// <param name="pDamage">法术伤害</param>
    public void recordMagicalDamage(float pDamage)
    {
        magicalDamage += pDamage;
        // Forwards in the same way as recordPhysicalDamage.
        if (master.isShaped && master.originalShape != null)
        {
            master.originalShape.property.recordMagicalDamage(pDamage);
        }
        if (master.isSummoned && master.summoner != null)
        {
            master.summoner.property.recordMagicalDamage(pDamage);
        }
        recordDamage(pDamage);
    }

    /// <summary>
    /// 记录固定伤害
    /// </summary>
    /// <param name="pDamage">固定伤害</param>
    public void recordFixDamage(float pDamage)
    {
        fixDamage += pDamage;
        // Forwards in the same way as recordPhysicalDamage.
        if (master.isShaped && master.originalShape != null)
        {
            master.originalShape.property.recordFixDamage(pDamage);
        }
        if (master.isSummoned && master.summoner != null)
        {
            master.summoner.property.recordFixDamage(pDamage);
        }
        recordDamage(pDamage);
    }

    /// <summary>
    /// 记录总伤害
    /// </summary>
    /// <param name="pDamage">伤害</param>
    public void recordDamage(float pDamage)
    {
        totalDamage += pDamage;
    }

    /// <summary>
    /// 记录杀人总数
    /// </summary>
    /// <param name="pSuffererPositionID">受害者位置ID</param>
    public void addKillCount(int pSuffererPositionID)
    {
        // Unlike the damage records, a kill is counted once. The shaped check wins over the
        // summoned check, and the forwarded call repeats the choice until it reaches a hero with
        // neither link.
        if (master.isShaped && master.originalShape != null)
        {
            master.originalShape.property.addKillCount(pSuffererPositionID);
        }
        else if (master.isSummoned && master.summoner != null)
        {
            master.summoner.property.addKillCount(pSuffererPositionID);
        }
        else
        {
            // notifyKill receives the count after the increment, so the first kill reports 1.
            killCount++;
            master.notifyKill(pSuffererPositionID, killCount);
        }
    }
}
