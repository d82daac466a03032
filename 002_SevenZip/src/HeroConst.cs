/// <summary>
/// Near is 0 and so the default attack distance.
/// </summary>
public enum HeroAttackDistanceType
{
	Near,	//近战
	Far,	//远程
};

// 英雄状态 
public enum HeroStateType{
	/// <summary>
	/// Explicit values 0 to 13; Born is 0 and so the default state.
	/// </summary>
	Born = 0,	//出生状态
    Aid = 1,       //待机  状态
    Summoned = 2,    //召唤  状态
	Attack = 3,  //普通攻击状态
	Move = 4,    //移动   状态
	Stay = 5,    //原地待命
	Dead = 6,    //死亡   状态	
	Wait = 7,   //等待状态 used only for IdleAI
	Win = 8,     //胜利状态
	Rebirth = 9,   //重生
	LastWords = 10,   // 死前交代
	Break = 11,      // 击破状态
    ShowTime = 12,   //技能演示
    Stop = 13,   //停止状态（技能中）
}

// 英雄属性
public enum HeroAttributeType
{
	/// <summary>
	/// Ids are not in declaration order: MaxHp is 7 though listed late, 23 and 24 are unused, and
	/// CombatValue stands apart at 100.
	/// </summary>
	PowerGrow = 1,
	AgilityGrow = 2,
	IntelligenceGrow = 3,
	Power = 4,
	Agility = 5,
	Intelligence = 6,
	AttackInterval = 25,
	MoveSpeed = 26,
	PhysicalAttack = 8,
	MagicalAttack = 9,
	PhysicalArmor = 10,
	MagicalArmor = 11,
	PhysicalArmorPierce = 16,
	MagicalArmorPierce = 17,
	PhysicalCrital = 13,
	MagicalCrital = 14,
	AttackSpeedAddition = 12,
	CritalStrength = 15,
	Dodge = 20,
	Hemophagia = 21,
	Cure = 22,
	RecoverHp = 18,
	RecoverMp = 19,
	MaxHp = 7,
	MaxMp = 27,
	CurHp = 28,
	CurMp = 29,
	LoseHp = 30,
	LoseMp = 31,
	CombatValue = 100,
}

public delegate void HeroPageMoveDelegate(HeroPage pHeroPage);
