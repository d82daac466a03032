using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hero Buff manager.
/// 挂在Hero上，负责管理zhegehero身上具体的buff情况
/// </summary>
public class HeroBuffManager : MonoBehaviour
{
	/// <summary>
	/// 从属的英雄
	/// </summary>
	private Hero hero = null;
	
	/// <summary>
	/// 当前身上的buff
	/// BuffID -> Buff， 根据不同buff的叠加性，倒是buff生命周期有所不同
	/// </summary>
	private Dictionary<int, List<Buff>> buffs;
	
	/// <summary>
	/// buff index元，每次增加一个buff，这个index++;
	/// </summary>
	private int buffIndexer = 0;
	
	public void initBuffManager(Hero pHero)
	{
		hero = pHero;
		buffs = new Dictionary<int, List<Buff>>();
	}
	
	/// <summary>
	/// 向Hero身上添加一个buff
	/// </summary>
	public void addABuff(int pBuffID, Skill pSkill = null, SkillEffect pSkillEffect = null)
	{
		// Entries are keyed by buff ID, and each list holds the live instances of that ID. Only
		// NumberNestification can make a list hold more than one instance.
		int buffID = pBuffID;
		Buff buff = Singleton<BuffManager>.Instance.createBuff(buffID);
		if(buff == null)
		{
			return;
		}
		
		// 对buff的初始化操作
		buff.initBuff(buffID, hero, pSkill, pSkillEffect);
		
		// 如果免疫，直接删除
		if(hero.signManager.isBuffImmune(buff.attribute.buffType))
		{
			GameObject.Destroy(buff.gameObject);
			return;
		}
		
		// 再次添加buff，先检查此buff是否已经存在
		if(!buffs.ContainsKey(buffID))
		{
			// 检查是否和身上的buff冲突
			Buff conflictBuff = getConflictBuff(buff.attribute.conflictID);
			if(conflictBuff == null)
			{
				// 首先注册buff销毁事件
				buff.finishEvent += deleteBuff;
				// 完成buff的初始化
				buff.activeBuff();
				// 添加新buff
				buffs[buffID] = new List<Buff>();
				buffs[buffID].Add(buff);
				// The index is unique per instance and is how deleteBuff finds this instance
				// inside the list for its ID.
				buff.index = ++buffIndexer;
			}
			else
			{
				// 这里如果冲突的buff等级比较高的话没有替换效果；如果等级相等的话会重写buff
				if(buff.attribute.buffLevel >= conflictBuff.attribute.buffLevel)
				{
					// This finishes only the first conflicting buff found, even if other buffs
					// share the same conflict ID.
					conflictBuff.finishBuff();
					
					// 首先注册buff销毁事件
					buff.finishEvent += deleteBuff;
					// 完成buff的初始化
					buff.activeBuff();
					// 添加新buff
					buffs[buffID] = new List<Buff>();
					buffs[buffID].Add(buff);
					buff.index = ++buffIndexer;
				}
				else
				{
					GameObject.Destroy(buff.gameObject);
				}
			}
		}
		else
		{
			// 取出已有的第一个buff对象
			Buff preBuff = buffs[buffID][0];
			switch(preBuff.attribute.nestificationType)
			{
				case BuffNestificationType.None:
					// A buff that does not stack replaces the instance it finds.
					// finishBuff raises deleteBuff, which can remove this key, so the list is
					// rebuilt here instead of being reused.
					preBuff.finishBuff();
					
					// 首先注册buff销毁事件
					buff.finishEvent += deleteBuff;
					// 完成buff的初始化
					buff.activeBuff();
					// 添加新buff
					buffs[buffID] = new List<Buff>();
					buffs[buffID].Add(buff);
					buff.index = ++buffIndexer;
				break;
				case BuffNestificationType.NumberNestification:
					// At the stack limit, the oldest instance is finished before the new one is
					// added. That removal may empty the list and drop the key, which is why the
					// key is checked again below.
					if(buffs[buffID].Count >= preBuff.attribute.nestificationLimit)
					{
						preBuff.finishBuff();
					}
					
					// 首先注册buff销毁事件
					buff.finishEvent += deleteBuff;
					// 完成buff的初始化
					buff.activeBuff();
					
					// 添加新buff
					if(!buffs.ContainsKey(buffID))
					{
						buffs[buffID] = new List<Buff>();
					}
					buffs[buffID].Add(buff);
					buff.index = ++buffIndexer;					
				break;
				case BuffNestificationType.ValueNestification:
					// Value stacking keeps the existing instance and recharges it with the new
					// buff's value and duration. The new object is thrown away.
					preBuff.chargeBuff(buff.attribute.consumableValue, buff.attribute.persistTime);
					GameObject.Destroy(buff.gameObject);
				break;
			}
		}
	}
	
	/// <summary>
	/// 移除当前hero身上相关的一个buff
	/// </summary>
	public void removeABuff(int pBuffID)
	{
		if(buffs.ContainsKey(pBuffID))
		{
			// Only the first instance of this ID is finished; other stacked instances stay.
			buffs[pBuffID][0].finishBuff();
		}
	}
	
	/// <summary>
	/// 移除Metadata上关联的所有对应buff，这里不使用buffID，因为buffID的1到x级基本上是复用的
	/// </summary>
	/// <param name='pBuffMetaID'>
	/// P buff meta i.
	/// </param>
	public void removeAllBuffOfMetaID(int pBuffMetaID)
	{
		List<int> deleteBuffIds = new List<int>();
		
		foreach(int key in buffs.Keys)
		{
			BuffMetadata data = BuffDataStore.getDataByBuffID(key);
			if(data.buffPrototypeID == pBuffMetaID)
			{
				deleteBuffIds.Add(key);
			}
		}
		
		// 遍历id，取出buff后，执行finish方法
		foreach(int key in deleteBuffIds)
		{
			// buff的finish会触发deletebuff方法，修改buffs容器
			List<Buff> temp = new List<Buff>();
			foreach(Buff buff in buffs[key])
			{
				temp.Add(buff);
			}
			
			foreach(Buff buff in temp)
			{
				if(buff != null)
				{
					buff.finishBuff();
				}
			}
		}
	}
	
	/// <summary>
	/// 移除指定类型所有buff
	/// </summary>
	/// <param name='pBuffType'>
	/// P buff type.
	/// </param>
	public void removeAllBuffOfType(BuffType pBuffType)
	{
		List<int> deleteBuffIds = new List<int>();
		
		foreach(int key in buffs.Keys)
		{
			BuffMetadata data = BuffDataStore.getDataByBuffID(key);
			if(data.buffType == (int)pBuffType)
			{
				deleteBuffIds.Add(key);
			}
		}
		
		// 遍历id，取出buff后，执行finish方法
		foreach(int key in deleteBuffIds)
		{
			// buff的finish会触发deletebuff方法，修改buffs容器
			List<Buff> temp = new List<Buff>();
			foreach(Buff buff in buffs[key])
			{
				temp.Add(buff);
			}
			
			foreach(Buff buff in temp)
			{
				if(buff != null)
				{
					buff.finishBuff();
				}
			}
		}
	}
	
	/// <summary>
	/// 是否拥有某元数据类型的buff（考虑到同元数据id的buff会在表现上效果一致）
	/// </summary>
	/// <returns>
	/// The buff.
	/// </returns>
	/// <param name='pBuffMetaID'>
	/// P buff meta I.
	/// </param>
	public bool hasBuff(int pBuffMetaID)
	{
		foreach(int key in buffs.Keys)
		{
			BuffMetadata data = BuffDataStore.getDataByBuffID(key);
			if(data.buffPrototypeID == pBuffMetaID)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// 是否拥有某类型的buff
	/// </summary>
	/// <returns>
	/// The buff of type.
	/// </returns>
	/// <param name='pBuffType'>
	/// P buff type.
	/// </param>
	public bool hasBuffOfType(BuffType pBuffType)
	{
		foreach(int key in buffs.Keys)
		{
			BuffMetadata data = BuffDataStore.getDataByBuffID(key);
			if(data.buffType == (int)pBuffType)
			{
				return true;
			}
		}
		
		return false;
	}
	
	public float consumeBuff(float pDamage, BuffConsumeType pConsumeType)
	{
		if(pConsumeType == BuffConsumeType.None)
		{
			return pDamage;
		}
		
		Buff buff = getConsumeBuff(pConsumeType);
		if(buff != null)
		{
			return buff.consumeBuff(pDamage);
		}
		else
		{
			return pDamage;
		}
	}
	
	/// <summary>
	/// 清楚所有的buff
	/// </summary>
	public void clearBuff()
	{
		List<int> keys = new List<int>();
		foreach(int key in buffs.Keys)
		{
			keys.Add(key);
		}
		
		foreach(int key in keys)
		{
			List<Buff> temp = new List<Buff>();
			foreach(Buff buff in buffs[key])
			{
				temp.Add(buff);
			}
			
			foreach(Buff buff in temp)
			{
				if(buff != null)
				{
					buff.finishBuff();
				}
			}
		}
		// Each finishBuff already removes its own entry. The Clear call drops anything left over,
		// and the indexer restarts at zero.
		buffIndexer = 0;
		buffs.Clear();
	}
	
	/// <summary>
	/// b根据冲突id查找buff
	/// </summary>
	/// <returns>
	/// The conflict buff.
	/// </returns>
	/// <param name='pConflictID'>
	/// P conflict I.
	/// </param>
	private Buff getConflictBuff(int pConflictID)
	{
		foreach(List<Buff> temp in buffs.Values)
		{
			foreach(Buff buffItem in temp)
			{
				if(buffItem.attribute.conflictID == pConflictID)
				{
					return buffItem;
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// 根据消耗类型查找buff
	/// </summary>
	/// <returns>
	/// The consume buff.
	/// </returns>
	/// <param name='pConsumeType'>
	/// P consume type.
	/// </param>
	private Buff getConsumeBuff(BuffConsumeType pConsumeType)
	{
		if(pConsumeType == BuffConsumeType.None)
		{
			return null;
		}
		
		foreach(List<Buff> temp in buffs.Values)
		{
			foreach(Buff buffItem in temp)
			{
				if(buffItem.attribute.consumeType == pConsumeType)
				{
					return buffItem;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// 删除一个buff的注册
	/// </summary>
	private void deleteBuff(int pBuffID, int pIndex)
	{
		// This is called through finishEvent. Removing the entry and then breaking straight away
		// keeps the foreach valid after the list changes.
		if(buffs.ContainsKey(pBuffID))
		{
			foreach(Buff buff in buffs[pBuffID])
			{
				if(buff.index == pIndex)
				{
					buffs[pBuffID].Remove(buff);
					break;
				}
			}
			
			if(buffs[pBuffID].Count <= 0)
			{
				buffs.Remove(pBuffID);
			}
		}
	}
}
