/// <summary>
/// Explicit codes 0 to 21 with no gaps, so a new sign takes 22.
/// </summary>
public enum HeroControlledSignType
{
    None = 0,
    Fixed = 1,          // 定身 
    Dizzy = 2,          // 眩晕   
    Silent = 3,         // 沉默
    Deformity = 4,      // 畸变： 禁止物理攻击，法术攻击，物理技能，法术技能，魔法移除
    Frozen = 5,         //冰冻： 禁止定身……物理技能，法术技能，魔法移除
    Petrified = 6,          // 石化： 禁止定身……，法术技能，音波,连击
    Polymorph = 7,      //变形：禁止技能，魔法移除
    Nihility = 8,       // 虚无： 禁止普通攻击，物理技能、法术技能，魔法移除，连击
    Hide = 9,           // 隐匿: 禁止普通攻击，物理技能、法术技能，魔法移除
    Puzzled = 10,        // 迷惑:
    FloatUp = 11,       // 悬浮：禁止移动、普通攻击……，魔法移除
    HitBack = 12,       // 击飞(fTime , fPara1 ,fPara2, iPara1[timeToTop|currentPos|endPos|isRounded] (currentPos:1=laterAnimationEnd,2=current; endPos:1=target,2=transfrom))
    Traction = 13,      // 牵引 (fTime ,[0]speedfactor, [1] traction(0=leaderPos,1=targetPos,2=rightPos,3=leftPos), [2] backSpeed, [3] (0,1,2) or (3,4,5) (isHitting,scale x y), [4]wait for complete)
    Throwed = 14,       // 摔飞(fTime ,height)
    Stealthy = 15,      // 隐身
    Glacial = 16,       // 冰川时代
    LongHitBack = 17,   // 远距离击飞（fTime , fPara1 ,fPara2 , iPara1 [timeToTop|currentPos|endPos])
    Largen = 18,        // 放大术
    Slow = 19,          // 减速
    Rage = 20,          //狂暴
    Shapeshift = 21,    //变身
}

/// <summary>
/// Codes 0 to 14 with no gaps; None is 0 and the default, and the next immunity takes 15.
/// </summary>
public enum HeroImmunitySignType
{
    None = 0,
    PhysicalImmunity = 1,   // 物理伤害免疫 
    MagicalImmunity = 2,    // 法术伤害免疫 
    DamageImmutity = 3,     // 伤害免疫     
    SkillImmutity = 4,      // 技能免疫    
    BreakImmunity = 5,      // 击破效果免疫    
    HpRecoverImmutity = 6,  // 生命恢复免疫    
    MpRecoverImmutity = 7,  // 魔法恢复免疫    
    ControlBuffImmunity = 8,// 控制类状态免疫 
    DecreaseBuffImmunity = 9,// 减益状态免疫 

    DamageBuffImmunity = 10,// 伤害buff免疫
    RecoverBuffImmunity = 11,// 恢复、复活buff免疫
    IncreaseBuffImmunity = 12,// 增益buff免疫
    DamageToCure = 13,      // 受到伤害转化为治疗

    CameraFocusImmunity = 14   // 镜头锁定免疫
}
