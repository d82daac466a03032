using UnityEngine;

/// <summary>
/// BUFF增加类型
/// </summary>
public enum BuffType { 
    /// <summary>
    /// 增益BUFF
    /// </summary>
    Increase,
    /// <summary>
    /// 减益BUFF
    /// </summary>
    Decrease,
    /// <summary>
    /// 控制BUFF
    /// </summary>
    Control,
    /// <summary>
    /// 伤害
    /// </summary>
    Damage,
    /// <summary>
    /// 回复BUFF
    /// </summary>
    Recover,
    /// <summary>
    /// 其它
    /// </summary>
    Others
}

/// <summary>
/// Values are implicit, so the first member, PhysicalDamage, is the default.
/// </summary>
public enum BuffEffectType {
    PhysicalDamage,
    MagicalDamage,
    FixDamage,
    Recover,
    /// <summary>
    /// 改变魔法值
    /// </summary>
    AffectMP,
    /// <summary>
    /// 改变人物属性
    /// </summary>
    AffectAttribute
}

/// <summary>
/// Buff消耗类型
/// </summary>
public enum BuffConsumeType { 
    /// <summary>
    /// None is 0, so an unset consume type reads as None.
    /// </summary>
    None,
    ConsumeDamage,
    ConsumePhysicalDamage,
    ConsumeMagicalDamage
}

public enum BuffEffectSource { 
    attacker,
    sufferer
}

public enum BuffNestificationType {
    /// <summary>
    /// None is 0 and therefore the default.
    /// </summary>
    None,
    NumberNestification,
    ValueNestification
}
