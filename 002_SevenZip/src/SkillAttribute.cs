/*
 * Holds one skill's settings on a GameObject so they can be edited in the Unity inspector or
 * filled from data tables. loadFromSkillMetadata overwrites the data-driven fields from a
 * SkillMetadata row and its SkillPrototypeMetadata, localizes the name and description, and builds
 * one SkillEffect per effect id. Asset references, animation names and the two transform counts
 * keep whatever the inspector set.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 用于保存技能的信息
/// 编辑器会编辑技能信息
/// 方便编辑器绑定
/// </summary>
public class SkillAttribute : MonoBehaviour {


    /// <summary>
    /// HideInInspector only hides a field from the inspector; as a public field it is still
    /// serialized and is still written by loadFromSkillMetadata.
    /// </summary>
    [HideInInspector]   public int skillID;
    public string skillName;
    [HideInInspector]   public string skillDescription;
    [HideInInspector]   public string skillIcon;

    [HideInInspector]   public SkillType skillType;
    [HideInInspector]   public int skillLevel;
    [HideInInspector]   public int priority; //优先级

    public float cdTime;
    public float initialCDTime; //首次cd时间
    [HideInInspector]    public float castingDistance;
    

    /// <summary>
    /// 技能激活方式
    /// </summary>
    [HideInInspector]   public SkillActiveType activeType;  

    /// <summary>
    /// 技能发动状态需要开放的免疫状态类型
    /// </summary>
    [HideInInspector]   public List<HeroImmunitySignType> openedImmunitySigns;

    public bool isPersistent;

    /// <summary>
    /// 技能击中点的声音
    /// </summary>
    public AudioClip hitSound;
    public GameObject hitPrefab;


    /// <summary>
    /// 表现技能需要特效材质
    /// </summary>
    public bool hasBullet;             // 是否有子弹,hasBullet == false 时，bulletSpeed没有存在的意义
    [HideInInspector]   public float bulletSpeed;
    public GameObject bulletPrefab;


    /// <summary>
    /// 确定受击目标
    /// </summary>
    public TargetType targetType;
    public TargetChooseType targetChooseType;
    public TargetChooseCondition targetChooseCondition;
    public int targetChooseConitionValue;

    public TargetEffectType targetEffectType;

    /// <summary>
    /// 群体技能生效范围
    /// 群体技能独立使用一个值 ，否则使用目标偏移值
    /// </summary>
    public float targetEffectArea;
    public float targetOffset;

    public bool canTargetRepeat;


    /// <summary>
    /// 回弹次数，为-1时循环回弹， 0时不回弹
    /// </summary>
    public int loopCount;
    public float loopInterval;

    public int springCount;
    public SkillSpringType springType;

    /// <summary>
    /// 循环回弹范围
    /// </summary>
    [HideInInspector]   public float springGap;


    /// <summary>
    /// 移动目标类型
    /// </summary>
    public SkillMoveType moveType;
    [HideInInspector]    public float moveDistance;
    [HideInInspector]   public float moveSpeed;

    /// <summary>
    /// 树木类技能， 移动期间可循环发动
    /// </summary>
    public bool isMovingLoop;


    /// <summary>
    /// 附加技能
    /// </summary>
    [HideInInspector]   public int additionSkillPrototypeID;
    [HideInInspector]   public int additionSkillLevel;
    [HideInInspector]   public int additionSkillChance;
    [HideInInspector]    public SkillAdditionType additionType;


    /// <summary>
    /// 技能对受击者的效果
    /// </summary>
    public SkillEffect[] effects;


    /// <summary>
    /// 各种技能对应的动画名
    /// </summary>
    public bool hasAnimation = true;  //是否有发动技能的动画


    public string animation_Prepare;
    public string animation_Prepare2;
    public string animation_Persistent;
    public string animation_Move;
    public ActionAfterMove[] animation_ActionAfterMove;

    /// <summary>
    /// 是否创建攻击碰撞的transform
    /// </summary>
    public int attakTransNumber = 1 ;

    /// <summary>
    /// 是否创建被攻击碰撞的transform
    /// </summary>
    public int hitTransNumber = 1 ;

    /// <summary>
    /// Reads the prototype row for tData.skillPhototypeID to get the icon and the animation flag,
    /// so that row must exist.
    /// </summary>
    public void loadFromSkillMetadata( SkillMetadata tData)
    {
        SkillPrototypeMetadata tPrototypeData = SkillPrototypeDataStore.getDataByID( tData.skillPhototypeID  );

        this.skillID = tData.skillID;
        // Name and description are stored as localized text, looked up by their numeric ids turned
        // into strings.
        this.skillName = Localization.Get(tData.skillNameID.ToString());
        this.skillDescription = Localization.Get(tData.skillDescriptionID.ToString());
        this.skillIcon = tPrototypeData.skillIcon;

        this.skillType = (SkillType)tData.skillType;
        this.skillLevel = tData.skillLevel;
        this.priority = tData.priority;

        this.cdTime = tData.cdTime;
        this.initialCDTime = tData.initialCDTime;

        this.castingDistance = tData.castingDistance;
        // hasAnimation becomes true only when the prototype's ifSkillMovement is exactly 1,
        // replacing the default of true.
        this.hasAnimation =  tPrototypeData.ifSkillMovement == 1;

        this.activeType = (SkillActiveType)tData.activeType;
        this.hasBullet = tData.hasBullet;

        // A new list is built on every load, so immunity signs from an earlier load do not carry
        // over; each activeState code is cast to the enum.
        this.openedImmunitySigns = new List<HeroImmunitySignType>();
        foreach( int tType in tData.activeState)
        {
            this.openedImmunitySigns.Add((HeroImmunitySignType)tType);
        }
            
        this.isPersistent = tData.isPersistent == true;

        this.bulletSpeed = tData.bulletSpeed;

        this.targetType = (TargetType)tData.targetType;
        this.targetChooseType = (TargetChooseType)tData.targetChooseType;
        this.targetChooseCondition = (TargetChooseCondition)tData.targetChooseCondition;
        this.targetChooseConitionValue = tData.targetChooseConitionValue;
        this.targetEffectType = (TargetEffectType)tData.targetEffectType;
        this.targetEffectArea = tData.targetEffectArea;
        this.targetOffset = tData.targetOffset;
        this.canTargetRepeat = tData.canTargetRepeat == true;

        this.loopCount = tData.loopCount;
        this.loopInterval = tData.loopInterval;

        this.springCount = tData.springCount;
        // springType is reset to None whatever the data holds, while springCount and springGap are
        // copied.
        this.springType = SkillSpringType.None;
        this.springGap = tData.springGap;

        this.moveType = (SkillMoveType)tData.moveType;
        this.moveDistance = tData.moveDistance;
        this.moveSpeed = tData.moveSpeed;

        this.isMovingLoop = tData.isMovingLoop == true;

        this.additionSkillPrototypeID = tData.additionSkillPrototypeID;
        this.additionSkillLevel = tData.additionSkillLevel;
        // The addition chance comes from additionSkillCastRate and the addition type from
        // additionSkillOrder.
        this.additionSkillChance = tData.additionSkillCastRate;
        this.additionType = (SkillAdditionType)tData.additionSkillOrder;

        // The array is exactly as long as the list of effect ids. An id with no metadata still
        // gets a default SkillEffect, so no slot is left null. For example, ids 11 and 12, where
        // 12 has no row, give two effects with the second unloaded.
        this.effects = new SkillEffect[ tData.skillEffectIDs.Length  ];

        for(int i=0; i<this.effects.Length; i++)
        {
            SkillEffect tEffect = new SkillEffect();

            SkillEffectMetadata tMetaData = SkillEffectDataStore.getDataBySkillEffectID(tData.skillEffectIDs[i]);

            if(tMetaData != null)
                tEffect.loadFromSkillEffectMetadata( tMetaData );
            
            this.effects[i] = tEffect;
        }
    }
}
