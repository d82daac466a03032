using System;
using UnityEngine;

/// <summary>
/// Serializable so Unity shows it in the inspector; its fields are overwritten by
/// loadFromSkillEffectMetadata.
/// </summary>
[Serializable]
public class SkillEffect {
	/// <summary>
	/// The effectID in Excel table.
	/// 特效ID
	/// </summary>
	public Int32        effectID;
	/// <summary>
	/// The type of the skill effect.
	/// 特效类型
	/// </summary>
	public SkillEffectType type;
	/// <summary>
	/// Takes effect on which unit. master or prey.
	/// 特效作用的单位
	/// </summary>
	public SkillEffectTarget effectTarget;
	/// <summary>
	/// The skill effect value.
	/// 特效值，有可能是倍数，有可能是固定值
	/// </summary>
	public Int32		effectValue;
	/// <summary>
	/// The type of the skill effect active.  soon or delay
	/// 特效激活类型
	/// </summary>
	public SkillEffectActiveType activeType;
	/// <summary>
	/// The skill effect active value. if type == delay, value is trigger time.
	/// 特效激活值，如果激活类型为delay，则激活值为特效激活时间
	/// </summary>
	public Int32        activeValue;
	/// <summary>
	/// The break chance. controlled skill effect active time
	/// 控制类特效被激活的概率，不是激活类型
	/// </summary>
	public Single       breakChance;
	/// <summary>
	/// The skill effect delay. delay play the animation
	/// 特效播放延迟
	/// </summary>
	public Single       delay;
	/// <summary>
	/// Which transform be hit.
	/// 依附的挂点，在资源定义时确定
	/// </summary>
	public Int32        hitTransNumber;
	/// <summary>
	/// The effect jump text.
	/// 特效浮动文字
	/// </summary>
	public String       effectJumpText;
	/// <summary>
	/// The color type of the effect text.
	/// 特效浮动文字字体颜色
	/// </summary>
	public ColorType    effectTextColorType = ColorType.Blue;
	/// <summary>
	/// The effect prefab instantiated.
	/// 特效资源
	/// </summary>
	public GameObject   effectPrefab;
	/// <summary>
	/// The source of some value.
	/// 某些效果值需要实时计算
	/// </summary>
	public SkillEffectSource effectSource;
	/// <summary>
	/// The relative attribute I.
	/// 引用属性类型
	/// </summary>
	public HeroAttributeType relativeAttributeID;
	/// <summary>
	/// The relative attribute factor.
	/// 属性系数
	/// </summary>
	public Single       relativeAttributeFactor;
	/// <summary>
	/// The type of the buff.
	/// buff类型根据特效类型变化
	/// </summary>
	public BuffType	buffType;
	/// <summary>
	/// The type of the summon.
	/// 召唤类型根据特效类型变化
	/// </summary>
	public SkillSummonType summonType;
	/// <summary>
	/// The count of the summoned unit.
	/// 召唤物个数
	/// </summary>
	public Int32 summonCount;
	/// <summary>
	/// The hero I of the shapeshift.
	/// 变身拷贝目标
	/// </summary>
	public Int32 shapeshiftHeroID;

	public SkillEffect()
	{
	}

	/// <summary>
	/// Loads from skill effect metadata.
	/// </summary>
	/// <param name="tData">T data.</param>
	public void loadFromSkillEffectMetadata( SkillEffectMetadata tData ) {
		this.effectID = tData.effectID;
		this.type = (SkillEffectType)tData.type;
		this.effectTarget = (SkillEffectTarget)tData.effectTarget;
		this.effectValue = tData.effectValue;
		this.activeType = (SkillEffectActiveType)tData.activeType;
		this.activeValue = tData.activeValue;
		this.breakChance = tData.breakChance;
		this.delay = tData.delay;
		// The hit attach point is always reset to 0 and is not read from the table.
		this.hitTransNumber = 0;
		// The float text ID number is used as the localization key, after being converted to a
		// string.
		this.effectJumpText = Localization.Get( tData.effectFloatTextID.ToString() );
		this.effectTextColorType = (ColorType)tData.effectFloatColour;
		// The prefab is looked up again by effectID through the data store instead of being read
		// from tData itself.
		this.effectPrefab = ResourceLoader.loadSkillEffect( SkillEffectDataStore.getDataBySkillEffectID( this.effectID ).effectPrefab );
		this.effectSource = (SkillEffectSource)tData.effectAttributeSource;
		this.relativeAttributeID = (HeroAttributeType)tData.relativeAttributeID;
		this.relativeAttributeFactor = tData.relativeAttributeFactor;
		// Same source column as relativeAttributeID, reinterpreted as a BuffType; for example a
		// stored 3 becomes both attribute type 3 and buff type 3.
		this.buffType = (BuffType)tData.relativeAttributeID;
		this.summonCount = tData.relativeAttributeID;
		// The relative attribute columns double as buff type, summon count, summon type and
		// shapeshift hero ID; which reading applies depends on the effect type, so all four are
		// filled from the same two values.
		this.summonType = (SkillSummonType)(Int32)tData.relativeAttributeFactor;
		this.shapeshiftHeroID = tData.relativeAttributeID;
	}
}
