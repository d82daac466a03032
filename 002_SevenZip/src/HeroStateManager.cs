/*
 * Keeps one state component per hero state type and runs the current one each frame. Changing
 * state exits the old component, enters the new one and then updates preStateType and
 * curStateType; some current states refuse most targets. Update drives the current state only
 * while the hero's time manager runs and its game object is active.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroStateManager : MonoBehaviour
{
	/// <summary>
	/// master.
	/// </summary>
	private Hero master = null;
	
	/// <summary>
	/// 当前状态实体
	/// </summary>
	private BaseState<Hero> currentState = null;
	
	/// <summary>
	/// 上一状态的类型
	/// </summary>
	public HeroStateType preStateType = HeroStateType.Wait;
	
	/// <summary>
	/// 当前状态
	/// </summary>
	public HeroStateType curStateType = HeroStateType.Wait;
	
	/// <summary>
	/// 状态字典
	/// </summary>
	private Dictionary<HeroStateType, BaseState<Hero>> stateDic = null;
	
	/// <summary>
	/// 英雄的所有状态
	/// </summary>
	private HeroStateType[] existTypes = new HeroStateType[] { 
		HeroStateType.Born, HeroStateType.Aid, HeroStateType.Summoned, 
		HeroStateType.Attack, HeroStateType.Move, HeroStateType.Stay, HeroStateType.Dead, 
		HeroStateType.Wait, HeroStateType.Win, HeroStateType.Rebirth, HeroStateType.LastWords,
		HeroStateType.Break, HeroStateType.ShowTime, HeroStateType.Stop
	};
	
	/// <summary>
	/// 初始化英雄状态管理器
	/// </summary>
	public void initHeroStateManager(Hero pHero)
	{
		master = pHero;
		stateDic = new Dictionary<HeroStateType, BaseState<Hero>>();
		foreach(HeroStateType type in existTypes)
		{
			// The component is added by class name, HeroState_ plus the type name such as
			// HeroState_Attack; a missing class gives null and that type is left out of stateDic.
			BaseState<Hero> state = gameObject.AddComponent("HeroState_" + type.ToString()) as BaseState<Hero>;
			if(state == null)
			{
				Debug.LogError("HeroState_" + type.ToString() + "doesn't exist! please creat one!");
			}
			else
			{
				stateDic.Add(type, state);
			}
		}
	}
	
	/// <summary>
	/// 改变状态
	/// </summary>
	public void changeState(HeroStateType pStateType)
	{
		// 如果当前状态是 正在挂掉 动画播放状态，那只能是rebirth状态 或者 Dead状态
		if(curStateType == HeroStateType.LastWords && pStateType != HeroStateType.Dead && pStateType != HeroStateType.Rebirth)
		{
			return;
		}
		
		// 如果当前状态是dead状态，那只能改变Born、Aid、Summoned三个状态
		if(curStateType == HeroStateType.Dead)
		{
			if(    pStateType != HeroStateType.Born
				&& pStateType != HeroStateType.Aid
				&& pStateType != HeroStateType.Summoned
				)
			{
				return;
			}
		}
		
		// 如果当前状态是等待中或者胜利，只能进入Born、Aid、Summoned、Dead、Wait、Win、Rebirth、LastWords状态
		if(curStateType == HeroStateType.Wait || curStateType == HeroStateType.Win)
		{
			// From Wait or Win, moves such as Attack, Move or Break are refused. The start state
			// is Wait with no component, so the first change must be to one of the listed states.
			if(    pStateType != HeroStateType.Born
				&& pStateType != HeroStateType.Aid
				&& pStateType != HeroStateType.Summoned
				&& pStateType != HeroStateType.Dead
				&& pStateType != HeroStateType.Wait
				&& pStateType != HeroStateType.Win
				&& pStateType != HeroStateType.Rebirth
				&&	pStateType != HeroStateType.LastWords
				)
			{
				return;
			}
		}
		
		if(currentState != null)
		{
			currentState.exitState(master);
		}
		
		if(stateDic.ContainsKey(pStateType))
		{
			// enterState runs before curStateType changes, so inside it curStateType still names
			// the previous state. Changing to the state already current exits it and enters it
			// again.
			stateDic[pStateType].enterState(master);
			
			// 取出被替换的状态
			preStateType = curStateType;
			// 替换状态
			curStateType = pStateType;
			// 替换状态实体
			currentState = stateDic[pStateType];
		}
		else
		{
			Debug.LogError("State " + pStateType.ToString() + " doesn't exist! please creat one!");
		}
	}
	
	void Update()
	{		
		if(!master.timeManager.isRunning)
		{
			return;
		}
		
		// 如果对象非active了，这个update不应该执行
		if(!master.gameObject.activeSelf || !master.gameObject.activeInHierarchy)
		{
			return;
		}
		
		if(currentState != null)
		{
			currentState.executeState(master);
		}
	}
}
