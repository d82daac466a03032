/*
 * Decides what a hero casts when it attacks. Each configured skill gets its own HeroSkillEntity,
 * and normal skills join readySkills when their entity raises cdFinishEvent. Every entity reports
 * the end of a cast through liberatingFinish, which clears the casting and trigger state. A
 * successful cast of a movement skill sets isLiberating and starts liberateTimer, which keeps
 * isReady false for one attack interval. triggerSkill can reserve a skill for the next base or
 * normal attack, and that attack then casts it at the trigger target.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// Hero liberator.
/// 主角释放技能管理器，这个类用于管理主角释放所有类型技能
/// 管理器中加载的是TimerCounter组件，这个组件加载在物理实体上，而非单纯的挂在game
/// </summary>
public class HeroSkillManager : MonoBehaviour
{
	/// <summary>
	/// 释放器是否准备好了
	/// </summary>
	public bool isReady = false;
	
	/// <summary>
	/// 是否正在释放着技能
	/// </summary>
	public bool isLiberating = false;
	
	/// <summary>
	/// 基础技能
	/// </summary>
	private HeroSkillEntity baseSkill = null;
	
	/// <summary>
	/// 独有技能
	/// </summary>
	private HeroSkillEntity uniqueSkill = null;
	
	/// <summary>
	/// 普通技能
	/// </summary>
	private List<HeroSkillEntity> normalSkills = null;
	
	/// <summary>
	/// <SkillMetaID, Skill>
	/// </summary>
	private Dictionary<int, HeroSkillEntity> skillDic = null;
	
	/// <summary>
	/// 当前技能
	/// </summary>
	private HeroSkillEntity currentSkill = null;
	
	/// <summary>
	/// master.
	/// </summary>
	private Hero master = null;
	
	/// <summary>
	/// 加载计时器
	/// </summary>
	private TimerCounter liberateTimer = null;
	
	/// <summary>
	/// 准备技能队列
	/// </summary>
	private List<HeroSkillEntity> readySkills = null;
	
	/// <summary>
	/// 是否正在触发
	/// </summary>
	private bool isTriggering = false;
	
	/// <summary>
	/// 当前触发器
	/// </summary>
	private SkillTriggerType currentTriggerType = SkillTriggerType.None;
	
	/// <summary>
	/// 触发器目标
	/// </summary>
	private Hero triggerTarget = null;
	
	/// <summary>
	/// 初始化技能管理器
	/// </summary>
	public void initLiberator(Hero pHero)
	{
		master = pHero;
		liberateTimer = gameObject.AddComponent<TimerCounter>();
		readySkills = new List<HeroSkillEntity>();
		// Keyed by prototype ID, and Add throws if two slots or addition skills share one.
		skillDic = new Dictionary<int, HeroSkillEntity>();
				
		// 再通过本地的moveSKIll的level和id查找metaData获得该技能的冷却时间，再添加一个timer来跟踪冷却状态。这是基础技能
		if(master.property.baseSkillId > 0)
		{
			// Base and unique skills get no cdFinishEvent handler, so they never enter
			// readySkills.
			baseSkill = gameObject.AddComponent<HeroSkillEntity>();
			baseSkill.liberatingFinishEvent += liberatingFinish;
			baseSkill.initEntity(0, master, master.property.baseSkillId, 1, SkillPositionType.BaseSkill);
			skillDic.Add(master.property.baseSkillId, baseSkill);
		}
		
		// 独特技能
		if(master.property.uniqueSkillId > 0 && master.property.uniqueSkillLevel > 0)
		{
			uniqueSkill = gameObject.AddComponent<HeroSkillEntity>();
			uniqueSkill.liberatingFinishEvent += liberatingFinish;
			uniqueSkill.initEntity(0, master, master.property.uniqueSkillId, master.property.uniqueSkillLevel, SkillPositionType.UniqueSkill);
			skillDic.Add(master.property.uniqueSkillId, uniqueSkill);
		}
		
		// 技能2
		normalSkills = new List<HeroSkillEntity>();
		if(master.property.secondSkillId > 0 && master.property.secondSkillLevel > 0)
		{
			// The index is normalSkills.Count before the Add, so it equals the list position that
			// cdFinish looks up; with no second skill, the third skill gets index 0.
			HeroSkillEntity skill = gameObject.AddComponent<HeroSkillEntity>();
			skill.liberatingFinishEvent += liberatingFinish;
			skill.cdFinishEvent += cdFinish;
			skill.initEntity(normalSkills.Count, master, master.property.secondSkillId, master.property.secondSkillLevel, SkillPositionType.Skill02);
			normalSkills.Add(skill);
			skillDic.Add(master.property.secondSkillId, skill);
		}
		
		if(master.property.thirdSkillId > 0 && master.property.thirdSkillLevel > 0)
		{
			HeroSkillEntity skill = gameObject.AddComponent<HeroSkillEntity>();
			skill.liberatingFinishEvent += liberatingFinish;
			skill.cdFinishEvent += cdFinish;
			skill.initEntity(normalSkills.Count, master, master.property.thirdSkillId, master.property.thirdSkillLevel, SkillPositionType.Skill03);
			normalSkills.Add(skill);
			skillDic.Add(master.property.thirdSkillId, skill);
		}
		
		if(master.property.forthSkillId > 0 && master.property.forthSkillLevel > 0)
		{
			HeroSkillEntity skill = gameObject.AddComponent<HeroSkillEntity>();
			skill.liberatingFinishEvent += liberatingFinish;
			skill.cdFinishEvent += cdFinish;
			skill.initEntity(normalSkills.Count, master, master.property.forthSkillId, master.property.forthSkillLevel, SkillPositionType.Skill04);
			normalSkills.Add(skill);
			skillDic.Add(master.property.forthSkillId, skill);
		}
		
		// 附加技能
		foreach(int skillID in master.property.additionSkillIDs)
		{
			HeroSkillEntity skill = gameObject.AddComponent<HeroSkillEntity>();
			skill.liberatingFinishEvent += liberatingFinish;
			skill.cdFinishEvent += cdFinish;
			skill.initEntity(normalSkills.Count, master, skillID, 1, SkillPositionType.Addition);
			normalSkills.Add(skill);
			skillDic.Add(skillID, skill);
		}

		liberateTimer = gameObject.AddComponent<TimerCounter>();
		// Calling loadingFinish once here leaves the manager ready to cast right after setup.
		liberateTimer.countEvent += loadingFinish;
		loadingFinish(0);
	}
	
	/// <summary>
	/// 重置技能池
	/// </summary>
	public void resetLiberator()
	{
		isLiberating = false;
		// Each normal skill restarts its initial cooldown and rejoins readySkills only when that
		// cooldown ends; base and unique skills and any trigger state are left untouched.
		readySkills.Clear();
		for(int i=0; i<normalSkills.Count; i++)
		{
			normalSkills[i].reset();
		}
		
		// 调用loadingfinish方法
		loadingFinish(0);
	}
	
	/// <summary>
	/// 清空技能池计数器，以便于每波战斗后技能可以重新计算释放使用次数
	/// </summary>
	public void resetLiberateCount()
	{
		for(int i=0; i<normalSkills.Count; i++)
		{
			normalSkills[i].resetCount();
		}
	}
	
	/// <summary>
	/// 结束某个技能的cd
	/// </summary>
	public void finishSkillCD(int pSkillID)
	{
		if(skillDic.ContainsKey(pSkillID))
		{
			skillDic[pSkillID].finishCD();
		}
	}
	
	/// <summary>
	/// 释放基础技能
	/// </summary>
	public bool liberateBaseSkill()
	{
		if(isLiberating)
		{
			return false;
		}
		
		// 如果被某个方法触发了
		if(currentTriggerType != SkillTriggerType.None)
		{
			// A pending trigger replaces the attack: its skill is cast at triggerTarget and no
			// attack MP is added.
			isTriggering = true;
			currentSkill = getTriggerSkillByType(currentTriggerType);
		}
		// 如果当前没有任何触发
		else
		{
			// 调用加攻击恢复的方法
			addAttackMp();
			
			// 值为当前基础技能
			currentSkill = baseSkill;
		}
		
		return liberateSkill();
	}
	
	/// <summary>
	/// 释放普通技能
	/// </summary>
	public bool liberateNormalSkill()
	{
		if(isLiberating)
		{
			return false;
		}
		
		// 如果被某个方法触发了
		if(currentTriggerType != SkillTriggerType.None)
		{
			isTriggering = true;
			currentSkill = getTriggerSkillByType(currentTriggerType);
		}
		// 如果当前没有任何触发
		else
		{
			// 调用加攻击恢复的方法
			addAttackMp();
			
			// 值为当前普通技能
			currentSkill = getHighestPriorityNormalSkill();
		}	
		
		// The chosen skill leaves readySkills until its next cooldown ends. Attack MP is added
		// before the search, so it is gained even when nothing is ready and false is returned.
		return liberateSkill();
	}
	
	/// <summary>
	/// 释放独有技能
	/// </summary>
	public void liberateUniqueSkill()
	{
		// 调用加攻击恢复的方法
		addAttackMp();
		
		// 值为当前独有技能
		currentSkill = uniqueSkill;
		
		// Ignores isLiberating and any pending trigger, and drops the result.
		liberateSkill();
	}
	
	/// <summary>
	/// 释放当前是可以释放的技能
	/// </summary>
	private bool liberateSkill()
	{
		if(currentSkill == null)
		{
			return false;
		}
		
		// 使用以上的方法获取currentSkill，再调用技能的liberate方法，返回释放状态
		if(SkillPrototypeDataStore.getDataByID(currentSkill.skillPrototypeID).ifSkillMovement == 1)
		{
			// Only movement skills (ifSkillMovement == 1) set isLiberating, and on success the
			// loading timer clears isReady for one attack interval.
			isLiberating = currentSkill.liberate(isTriggering ? triggerTarget : null);
			if(isLiberating)
			{
				startLoading();
			}
			return isLiberating;
		}
		else
		{
			currentSkill.liberate(isTriggering ? triggerTarget : null);
			// Returns true even if the entity refused because its use count ran out.
			return true;
		}
	}
	
	/// <summary>
	/// 释放附加技能
	/// </summary>
	public void liberateAdditionSkill(int pSkillPrototypeID, int pSkillLevel, int pChance)
	{
		// 如果几率未命中，不执行
		if(!UsefulMath.guessWithChance(pChance/100f))
		{
			return;
		}
		
		// pChance is a percentage, so 25 rolls with 0.25. When this skill finishes,
		// liberatingFinish clears currentSkill, isLiberating and any pending trigger.
		Skill skill = Singleton<SkillManager>.Instance.createSkill(pSkillPrototypeID, master.property.heroModelID);
		skill.finishEvent += liberatingFinish;
		
		// A level of 0 or less borrows the level of the normal skill with the same prototype ID;
		// if none matches, a 0 stays 0 and nothing is executed.
		int addLevel = pSkillLevel;
		// 如果pSkillLevel传入0的话，我们直接从该英雄身上找对应技能的level；如果找到了，替换技能level，如果没有找到，技能结束
		if(addLevel <= 0)
		{
			// 通过matePrototypeID查找hero身上对应的技能，如果有，则替换其skillLevel，如果没有，则不执行
			HeroSkillEntity heroSkill = normalSkills.Find(delegate(HeroSkillEntity obj) {
				return obj.skillPrototypeID == pSkillPrototypeID;
			});
			
			if(heroSkill != null)
			{
				addLevel = heroSkill.skillLevel;
			}
		}
		
		if(addLevel == 0)
		{
			return;
		}
		
		// 执行执行技能耶
		skill.execute(master, null, pSkillPrototypeID, addLevel, SkillPositionType.None);
	}
	
	/// <summary>
	/// 攻击时恢复mp
	/// </summary>
	private void addAttackMp()
	{
		float recoverMp = Formulas.calculateAttackRecoverMp(
			master.property.getProperty(HeroAttributeType.RecoverMp),
			master.property.getProperty(HeroAttributeType.PhysicalAttack),
			master.property.getProperty(HeroAttributeType.MagicalAttack),
			master.property.getProperty(HeroAttributeType.MaxMp)
		);
		master.changeMP(recoverMp, false);
	}
	
	/// <summary>
	/// 是否有技能已经准备好了
	/// </summary>
	public bool hasReadyNormalSkill()
	{
		return readySkills.Count > 0;
	}
	
	/// <summary>
	/// 吊销当前技能释放
	/// </summary>
	public void repealCurrentSkill()
	{
		isLiberating = false;
	
		// The entity's repeal unhooks its finish handler and restarts its cooldown, so the state
		// is cleared here instead; isReady and the loading timer are left alone.
		if(currentSkill != null)
		{
			currentSkill.repeal();
			currentSkill = null;
		}
		
		// 如果正在触发，清除触发数据
		if(isTriggering)
		{
			isTriggering = false;
			currentTriggerType = SkillTriggerType.None;
			triggerTarget = null;
		}
	}
		
	/// <summary>
	/// 根据触发类型触发技能
	/// </summary>
	public SkillAnimationType triggerSkill(SkillTriggerType pTriggerType, Hero pTriggerHero = null)
	{
		if(pTriggerType == SkillTriggerType.None)
		{
			return SkillAnimationType.None;
		}
		
		// Only one trigger may be pending until liberatingFinish or repealCurrentSkill clears it.
		if(currentTriggerType != SkillTriggerType.None)
		{
			return SkillAnimationType.None;
		}
		
		// 遍历技能，如果有技能与所要触发的技能类型相同，则执行触发技能
		// 通过遍历查找相应技能，如果没有找到的话，直接返回None
		HeroSkillEntity skill = getTriggerSkillByType(pTriggerType);
		if(skill != null)
		{
			// triggerProbability is a percentage, so 30 means 0.3. The entity's liberate checks
			// only the use count, so a triggered skill can fire during its cooldown.
			int probability = SkillDataStore.getDataByLevelAndPrototypeID(skill.skillLevel, skill.skillPrototypeID).triggerProbability;
			if(UsefulMath.guessWithChance(probability/100f))
			{
				if(SkillPrototypeDataStore.getDataByID(skill.skillPrototypeID).ifSkillMovement == 0)
				{
					// A skill without movement is cast at once and nothing stays pending;
					// HasNoAnimation is returned only if the entity accepted the cast.
					SkillAnimationType resultType = skill.liberate(pTriggerHero) ? SkillAnimationType.HasNoAnimation : SkillAnimationType.None;
					return resultType;
				}
				
				else
				{
					if(pTriggerType == SkillTriggerType.HitByPhysical || pTriggerType == SkillTriggerType.HitByMagical || pTriggerType == SkillTriggerType.HitByAll)
					{
						// 如果主角当前是受击状态或者被击之后状态，直接返回
						if(master.stateManager.curStateType == HeroStateType.Break || master.stateManager.curStateType == HeroStateType.Stop)
						{
							return SkillAnimationType.None;
						}
					}
					
					// A movement skill is reserved instead: loadingFinish forces isReady, and the
					// next base or normal attack call casts it at this target.
					currentTriggerType = pTriggerType;
					triggerTarget = pTriggerHero;
					loadingFinish(0);
				
					return SkillAnimationType.HasAnimation;				
				}
			}
			else
			{
				return SkillAnimationType.None;
			}
		}
		else
		{
			return SkillAnimationType.None;	
		}
	}
	
	/// <summary>
	/// 根据触发类型获取技能对象
	/// </summary>
	/// <returns>
	/// The tirgger skill type.
	/// </returns>
	/// <param name='pTriggerType'>
	/// P trigger type.
	/// </param>
	private HeroSkillEntity getTriggerSkillByType(SkillTriggerType pTriggerType)
	{			
		// The unique skill is checked first, then normal skills in list order; the base skill is
		// never a candidate, and the first match wins.
		if(uniqueSkill != null)
		{
			if(SkillDataStore.getDataByLevelAndPrototypeID(uniqueSkill.skillLevel, uniqueSkill.skillPrototypeID).triggerCondition == (int)pTriggerType)
			{
				return uniqueSkill;
			}
		}
		
		foreach(HeroSkillEntity entity in normalSkills)
		{
			if(SkillDataStore.getDataByLevelAndPrototypeID(entity.skillLevel, entity.skillPrototypeID).triggerCondition == (int)pTriggerType)
			{
				return entity;
			}
		}
		
		return null;
	}

	/// <summary>
	/// 添加计时器开始加载
	/// </summary>
	public void startLoading()
	{
		isReady = false;
		// Scaled by 1000 and truncated, so 1.5 gives 1500. isReady stays false until the timer
		// runs loadingFinish.
		long tLoadingTime = (long)(master.property.attackInterval * 1000);
		liberateTimer.startCountSeconds(tLoadingTime, tLoadingTime, false);
	}
	
	/// <summary>
	/// 停止加载
	/// </summary>
	public void stopLoading()
	{
		liberateTimer.stopCounting();
	}
	
	/// <summary>
	/// 继续加载
	/// </summary>
	public void continueLoading()
	{
		liberateTimer.continueCounting();
	}
	
	/// <summary>
	/// 获取最高优先级的技能
	/// </summary>
	private HeroSkillEntity getHighestPriorityNormalSkill()
	{
		if(readySkills.Count <= 0)
		{
			return null;
		}
		
		HeroSkillEntity result = null;
		// The strict comparison keeps the earliest queued skill on ties: ready A (2), B (5), C (5)
		// yields B and leaves A and C queued.
		int priority = Int32.MinValue;
		foreach(HeroSkillEntity entity in readySkills)
		{
			SkillMetadata skillMeta = SkillDataStore.getDataByLevelAndPrototypeID(entity.skillLevel, entity.skillPrototypeID);
			if(skillMeta.priority > priority)
			{
				priority = skillMeta.priority;
				result = entity;
			}
		}
		
		readySkills.Remove(result);
		return result;
	}
	
	/// <summary>
	/// 加载一个技能完成
	/// </summary>
	private void loadingFinish(long pMS)
	{
		// Also called directly to make the hero ready at once, so any running count is stopped.
		liberateTimer.stopCounting();
		isReady = true;
	}
	
	/// <summary>
	/// 技能cd完成
	/// </summary>
	private void cdFinish(int pIndex)
	{
		// pIndex is the entity's position in normalSkills, set in initLiberator.
		readySkills.Add(normalSkills[pIndex]);
	}
	
	/// <summary>
	/// 完成技能释放
	/// </summary>
	private void liberatingFinish()
	{
		// When an entity raises this, it has already restarted its cooldown; isReady is left to
		// the loading timer.
		currentSkill = null;
		isLiberating = false;
		
		if(isTriggering)
		{
			isTriggering = false;
			currentTriggerType = SkillTriggerType.None;
			triggerTarget = null;
		}
	}
}
