/*
 * Declares seven enums for skill summoning, triggers, skill kinds and target choice. Each uses
 * implicit values starting at zero, so the first member of each is also its default value.
 */
using System;
using System.Runtime.CompilerServices;

public enum SkillSummonType
{
    CertainPosition,
    AreaRandom,
    AreaAverage,
    BackPosition
}

public enum SkillTriggerType
{
    /// <summary>
    /// None is 0, so an unset trigger type reads as None.
    /// </summary>
    None,
    HitByPhysical,
    Dead,
    Kill,
    HitByMagical,
    HitByAll,
    Attack,
    Critical,
    Bingo
}

public enum SkillType
{
    PhysicalDamage,
    MagicalDamage,
    HpRecover,
    MpRecover,
    Assistant
}

public enum TargetChooseCondition
{
    RandomUnit,
    CertainUnit,
    ValueHighest,
    ValueLowest,
    selfPosition,
    friendCenter,
    enemyCenter
}

public enum TargetChooseType
{
    Target,
    Position
}

public enum TargetEffectType
{
    Single,
    Area
}

public enum TargetType
{
    Self,
    Friend,
    Enemy
}
