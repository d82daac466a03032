using UnityEngine;
using System;


/// <summary>
/// Hero skills.
/// 用于记录每个单独的技能信息
/// </summary>
public class HeroSkillEntity : MonoBehaviour
{
	/// <summary>
	/// 元数据ID
	/// </summary>
	public int skillPrototypeID = 0;
	
	/// <summary>
	/// 技能的等级
	/// </summary>
	public int skillLevel = 0;
	
	/// <summary>
	/// 技能位置
	/// </summary>
	private SkillPositionType skillPosType = SkillPositionType.None;
	
	/// <summary>
	/// 技能当前的个数
	/// </summary>
	private int skillLiberateCount = 0;
	
	/// <summary>
	/// 技能最大使用个数
	/// </summary>
	private int skillMaxCount = 0;
	
	/// <summary>
	/// 索引，可能为了omit查找
	/// </summary>
	private int index = 0;
	
	/// <summary>
	/// master.
	/// </summary>
	private Hero master = null;
	
	/// <summary>
	/// cd的时间
	/// </summary>
	private float cdTime = 0;
	
	/// <summary>
	/// CD结束的事件
	/// </summary>
	public event EventWithOneArg<int> cdFinishEvent;
	
	/// <summary>
	/// 释放事结束的件
	/// </summary>
	public event EventWithNoArgs liberatingFinishEvent;
	
	/// <summary>
	/// 当前的技能
	/// </summary>
	private Skill currentSkill = null;
	
	/// <summary>
	/// 计时器
	/// </summary>
	private TimerCounter cdTimer = null;
	 		
	public void initEntity(int pIndex, Hero pMaster, int pSkillPrototypeID, int pSkillLevel, SkillPositionType pSkillPosType)
	{
		index = pIndex;
		master = pMaster;
		skillPrototypeID = pSkillPrototypeID;
		skillLevel = pSkillLevel;
		skillPosType = pSkillPosType;
		
		SkillMetadata data = SkillDataStore.getDataByLevelAndPrototypeID(pSkillLevel, pSkillPrototypeID);
		// A numberOfUse of zero or less means the skill can be used without limit.
		skillMaxCount = data.numberOfUse <= 0 ? Int32.MaxValue : data.numberOfUse;
		
		cdTime = SkillDataStore.getDataByLevelAndPrototypeID(skillLevel, skillPrototypeID).initialCDTime;
		// The CD timer exists only when the initial CD time is greater than zero. reset,
		// finishCD and startCD check cdTimer for null.
		if(cdTime > 0)
		{			
			// 添加cd计时器
			cdTimer = gameObject.AddComponent<TimerCounter>();
			cdTimer.countEvent += cdFinish;
			
			startCD();
		}
	}
	
	/// <summary>
	/// 再次初始化当前技能
	/// </summary>
	public void reset()
	{
		if(cdTimer != null)
			cdTimer.stopCounting();
		cdTime = SkillDataStore.getDataByLevelAndPrototypeID(skillLevel, skillPrototypeID).initialCDTime;
		
		// 开启cd
		startCD();
	}
	
	/// <summary>
	/// 再次初始化当前技能的计数器
	/// </summary>
	public void resetCount()
	{
		skillLiberateCount = 0;
	}
	
	/// <summary>
	/// 释放技能
	/// </summary>
	public bool liberate(Hero pPreTarget)
	{
		if(skillLiberateCount >= skillMaxCount)
		{
			return false;
		}
		
		++ skillLiberateCount;
		
		currentSkill = Singleton<SkillManager>.Instance.createSkill(skillPrototypeID, master.property.heroModelID);
		currentSkill.finishEvent += liberatingFinish;
		
		// 注意这个方法内带有hero对于当前技能的设置
		currentSkill.execute(master, pPreTarget, skillPrototypeID, skillLevel, skillPosType);
		
		return true;
	}
	
	/// <summary>
	/// 取消当前技能
	/// </summary>
	public void repeal()
	{
		if(currentSkill != null)
		{
			currentSkill.finishEvent -= liberatingFinish;
			currentSkill.repeal();
			currentSkill = null;
		}
		
		// Cancelling still starts the cooldown.
		startCD();
	}
	
	/// <summary>
	/// 清空cd，直接调用cd结束方法
	/// </summary>
	public void finishCD()
	{
		if(cdTimer != null)
			cdTimer.stopCounting();
		cdFinish(0L);
	}
	
	/// <summary>
	/// 开启技能CD计时器
	/// </summary>
	private void startCD()
	{
		if(cdTime > 0 && cdTimer != null)
		{
			// Seconds are converted to milliseconds for TimerCounter. For example, 1.5 s becomes
			// 1500.
			long mCdTime = (long)(cdTime *1000);
			cdTimer.startCountSeconds(mCdTime, mCdTime, false);
		}
	}
	
	/// <summary>
	/// caulcate计时器结束执行的方法
	/// </summary>
	private void cdFinish(long pMS)
	{
		// After the first cooldown, later ones use cdTime in place of initialCDTime.
		cdTime = SkillDataStore.getDataByLevelAndPrototypeID(skillLevel, skillPrototypeID).cdTime;
		if(cdFinishEvent != null)
		{
			cdFinishEvent(index);
		}
	}
	
	/// <summary>
	/// 技能释放过程结束
	/// </summary>
	private void liberatingFinish()
	{
		if(currentSkill != null)
		{
			currentSkill.finishEvent -= liberatingFinish;
			currentSkill = null;	
		}
		
		startCD();
		
		if(liberatingFinishEvent != null)
		{
			liberatingFinishEvent();
		}
	}
}
