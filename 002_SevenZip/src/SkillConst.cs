public enum SkillActiveType
{
	Immediately,
	BulletCollision,
}

public enum SkillAdditionType
{
	None,
	Active, //激活技额外效果
	Finish,	//完成技额外效果
}

public enum SkillAnimationType
{
	None,
	HasAnimation,
	HasNoAnimation,
}

public enum SkillSoundType
{
	Active,		//激活
	Ready,		//前摇
	Hit,		//击中
}

// 技能移动效果
public enum SkillMoveType
{
	None = 0,
	Ply = 5,
	Twinkle = 8,		//100001:闪现
	TwinkleReturn = 1,	//100010:返回原位
	Transposition = 2,	//100011:换位冲锋
	/// <summary>
	/// TranspositionReturn and ToPositionReturn share 999, so a stored 999 can't tell them apart
	/// and ToString may return either name.
	/// </summary>
	TranspositionReturn = 999,	//101100:返回换位冲锋原点(废弃)
	Straight = 4,		//100111:直线冲锋
	StraightReturn = 3,	//100100:返回直线冲锋原点
	ToTarget = 7,		//100101:面向移动  
	ToTargetReturn = 6,	//100110:返回面向移动原点
	ToPosition = 9,		//101000:位置移动
	ToPositionReturn = 999,	// 101011(废弃)
}

//技能效果来源
public enum SkillEffectSource
{
	/// <summary>
	/// Here attacker is 0, but in SkillEffectTarget sufferer is 0, so never cast a value from one
	/// enum to the other.
	/// </summary>
	attacker,
	sufferer,
}

//技能效果目标
public enum SkillEffectTarget{
	/// <summary>
	/// sufferer is 0 here, while attacker is 0 in SkillEffectSource.
	/// </summary>
	sufferer,
	attacker,
	attackerGroup,
}

//技能效果类型
public enum SkillEffectType{
	//扣血
	PhysicalDamage,		//物理伤害
	MagicalDamage,		//魔法伤害
	FixDamage,			//固定伤害
	//回血
	Recover,			//回复HP
	//修改MP
	AffectMP,			//气力值
	//Buff
	AddBuff,			//增加buff
	RemoveBuff,			//移除buff
	FinishCD,			//技能CD结束	
	Summon,				//召唤
	Rebirth,			//重生
    Shapeshift,			//变身
}

public enum SkillEffectActiveType
{
	None,			//技能效果必然生效
	Chance,			//技能效果几率生效
	HoldBuff,		//持有特定类型Buff时生效
	HoldBuffType,	//当持有指定id的buff状态时生效
}

/// <summary>
/// This is a value type, so each assignment copies all six fields.
/// </summary>
public struct SkillOpenUIData
{
	public bool bSkillOpen;
	public int heroId;
	public int heroQuality;
	public int heroLevel;
	public int heroStar;
	public int heroAvatarIndex;
}

/// <summary>
/// 技能通用音效
/// </summary>
public enum EffectSoundType
{
    HeroUpgrade,
    SkillUpgrade,
    PlayerUpgrade
}

//技能按钮位置类型
public enum SkillPositionType
{
	None =0,
	BaseSkill=1,			//通用技能  对应位置1
	UniqueSkill=2,			//特殊技能，又可称为被动技能  对应位置2
	Skill02=3,				//技能02 对应位置3
	Skill03=4,				//技能03 对应位置4
	Skill04=5,				//技能04 对应位置5
	Addition = 6,				//附加技能 对应位置6
}

public enum SkillSpringType
{
	None =0,
	RandomSpring = 1,
	Straightforward = 2,
}
