using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hero sign manager.
/// 英雄状态相关类型（免疫及受控制等
/// </summary>
public class HeroSignManager : MonoBehaviour
{
	/// <summary>
	/// master.
	/// </summary>
	private Hero master = null;
	
	/// <summary>
	/// 英雄身上当前有的免疫状态容器
	/// </summary>
	private Dictionary<HeroImmunitySignType, int> immunitySigns = null;
	
	/// <summary>
	/// 英雄身上当前有的受控态容器
	/// </summary>
	private Dictionary<HeroControlledSignType, HeroControlledSign> controlledSigns = null;
	
	public void initHeroSignManager(Hero pMaster)
	{
		master = pMaster;
		immunitySigns = new Dictionary<HeroImmunitySignType, int>();
		controlledSigns = new Dictionary<HeroControlledSignType, HeroControlledSign>();
	}
	
	/// <summary>
	/// 技能是否免疫
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is skill immune the specified pType; otherwise, <c>false</c>.
	/// </returns>
	/// <param name='pType'>
	/// If set to <c>true</c> p type.
	/// </param>
	public bool isSkillImmune(SkillType pType)
	{
		if(pType == SkillType.PhysicalDamage)
		{
			// DamageImmutity blocks both physical and magical damage skills and shows the matching
			// text. Recovery immunity shows no text.
			if(hasImmunitySign(HeroImmunitySignType.PhysicalImmunity) || hasImmunitySign(HeroImmunitySignType.DamageImmutity))
			{
				master.jumpWords(Localization.Get("Immune_Physical"), ColorType.Yellow, 30);
				return true;
			}
		}
		if(pType == SkillType.MagicalDamage)
		{
			if(hasImmunitySign(HeroImmunitySignType.MagicalImmunity) || hasImmunitySign(HeroImmunitySignType.DamageImmutity))
			{
				master.jumpWords(Localization.Get("Immune_Magical"), ColorType.Yellow, 30);
				return true;
			}
		}
		if(pType == SkillType.HpRecover)
		{
			if(hasImmunitySign(HeroImmunitySignType.HpRecoverImmutity))
			{
				return true;
			}
		}
		if(pType == SkillType.MpRecover)
		{
			if(hasImmunitySign(HeroImmunitySignType.MpRecoverImmutity))
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// buff是否免疫
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is buff immune the specified pType; otherwise, <c>false</c>.
	/// </returns>
	/// <param name='pType'>
	/// If set to <c>true</c> p type.
	/// </param>
	public bool isBuffImmune(BuffType pType)
	{
		if(pType == BuffType.Damage && hasImmunitySign(HeroImmunitySignType.DamageBuffImmunity))
		{
			return true;
		}
		if(pType == BuffType.Control && hasImmunitySign(HeroImmunitySignType.ControlBuffImmunity))
		{
			return true;
		}
		if(pType == BuffType.Increase && hasImmunitySign(HeroImmunitySignType.IncreaseBuffImmunity))
		{
			return true;
		}
		if(pType == BuffType.Decrease && hasImmunitySign(HeroImmunitySignType.DecreaseBuffImmunity))
		{
			return true;
		}
		if(pType == BuffType.Recover && hasImmunitySign(HeroImmunitySignType.RecoverBuffImmunity))
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// 是否有某种免疫标识
	/// </summary>
	/// <returns>
	/// The imunity sign.
	/// </returns>
	/// <param name='pSignType'>
	/// If set to <c>true</c> p sign type.
	/// </param>
	public bool hasImmunitySign(HeroImmunitySignType pSignType)
	{
		return immunitySigns.ContainsKey(pSignType);
	}
	
	/// <summary>
	/// 增加一个免疫标识
	/// </summary>
	public void addImmunitySign(HeroImmunitySignType pSignType)
	{
		if(!immunitySigns.ContainsKey(pSignType))
		{
			immunitySigns.Add(pSignType, 1);
		}
		else
		{
			// Counts overlapping sources so that one source ending does not lift an immunity
			// another source still grants.
			immunitySigns[pSignType] ++;
		}
	}
	
	/// <summary>
	/// 移除一个免疫标识
	/// </summary>
	public void removeImmunitySign(HeroImmunitySignType pSignType)
	{
		if(immunitySigns.ContainsKey(pSignType))
		{
			immunitySigns[pSignType] --;
			if(immunitySigns[pSignType] <= 0)
			{
				immunitySigns.Remove(pSignType);
			}
		}
	}
	
	/// <summary>
	/// 清除免疫标识
	/// </summary>
	public void clearImmunitySign()
	{
		// This drops every count at once, so later removeImmunitySign calls for these types do
		// nothing.
		immunitySigns.Clear();
	}
	
	///==============================哀婉的分割线=================================
	
	/// <summary>
	/// 是否拥有某种受控态
	/// </summary>
	/// <returns>
	/// The controlled sign.
	/// </returns>
	/// <param name='pSignType'>
	/// If set to <c>true</c> p sign type.
	/// </param>
	public bool hasControlledSign(HeroControlledSignType pSignType)
	{
		return controlledSigns.ContainsKey(pSignType);
	}
	
	/// <summary>
	/// 添加一个受控态
	/// </summary>
	public void addControlledSign(HeroControlledSignType pSignType, Skill pAttackSkill, SkillEffect pSkillEffect)
	{
		// 正在死亡中的主角不接受控制标志
		if(master.stateManager.curStateType == HeroStateType.Dead || master.stateManager.curStateType == HeroStateType.LastWords)
		{
			return;
		}
		
		if(!controlledSigns.ContainsKey(pSignType))
		{
			// The component is looked up by the name "HeroControlledSign_" plus the enum name. A
			// missing class gives null, and the effect is then ignored.
			HeroControlledSign sign = gameObject.AddComponent("HeroControlledSign_" + pSignType.ToString()) as HeroControlledSign;
			if(sign != null)
			{
				sign.enterSign(master, pAttackSkill, pSkillEffect);
				sign.increaseOnce();
				controlledSigns.Add(pSignType, sign);
			}
		}
		else
		{
			// Repeated applications only raise the count. enterSign runs only for the first one.
			controlledSigns[pSignType].increaseOnce();
		}
	}
	
	/// <summary>
	/// 移除一个受控态
	/// </summary>
	public void removeControlledSign(HeroControlledSignType pSignType)
	{
		if(controlledSigns.ContainsKey(pSignType))
		{
			controlledSigns[pSignType].reduceOnce();
			// exitSign and Destroy run only when the last stack is gone, and the entry is removed
			// first.
			if(controlledSigns[pSignType].currentCount() <= 0)
			{
				HeroControlledSign sign = controlledSigns[pSignType];
				controlledSigns.Remove(pSignType);
				sign.exitSign(master);
				Destroy(sign);
			}
		}
	}
	
	public void clearControlledSigns()
	{
		// Every sign exits at once whatever its count, and the dictionary is cleared after the
		// loop, not during it.
		foreach(HeroControlledSign sign in controlledSigns.Values)
		{
			sign.exitSign(master);
			Destroy(sign);
		}
		controlledSigns.Clear();
	}
	
	public void clearAllSigns()
	{
		clearImmunitySign();
		clearControlledSigns();
	}
}
