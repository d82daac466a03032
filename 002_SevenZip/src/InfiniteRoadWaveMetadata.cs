using System;
using UnityEngine;

/// <summary>
/// 无穷之境怪物配置
/// </summary>
[Serializable]
[DataClass("Assets/Database/JsonFiles/data005656.json")]
[DataBaseClass(typeof(InfiniteRoadWaveDataStore))]
public class InfiniteRoadWaveMetadata : BaseMetadata
{
	/// <summary>
	///  对应的波数
	/// </summary>
	[DataClassField("strikeNumber", false)]
	public int strikeNumber = 0;
	/// <summary>
	///  出现怪物组池
	/// </summary>
	[DataClassField("monsterList", false)]
	public int[] monsterList;
	/// <summary>
	///  怪物个数
	/// </summary>
	[DataClassField("monsterAmount", false)]
	public int monsterAmount = 0;
	/// <summary>
	///  出现Boss
	/// </summary>
	[DataClassField("bossList", false)]
	public int[] bossList;
	/// <summary>
	///  Boss个数
	/// </summary>
	[DataClassField("bossAmount", false)]
	public int bossAmount = 0;
	/// <summary>
	///  怪物随机Buff
	/// </summary>
	[DataClassField("monsterBuffList", false)]
	public int[] monsterBuffList;
	/// <summary>
	///  Boss随机Buff
	/// </summary>
	[DataClassField("bossBuffList", false)]
	public int[] bossBuffList;
	/// <summary>
	/// Drop list read from the "dropList" key of the wave JSON file. The attribute string is the
	/// binding, so it has to stay identical to the JSON column name even if the field is renamed.
	/// The shown code does not fix its length, so a wave row may leave it empty.
	/// </summary>
	[DataClassField("dropList", false)]
	public int[] dropList;
	/// <summary>
	/// Values read from the "dropRateList" key, kept beside dropList in the same way that
	/// dropRuneRate sits beside dropRuneList. Nothing here checks that the two arrays have the same
	/// length, so any code that indexes one by the other depends on the table data keeping them
	/// aligned.
	/// </summary>
	[DataClassField("dropRateList", false)]
	public int[] dropRateList;
	/// <summary>
	///  通关奖励
	/// </summary>
	[DataClassField("strikeBonusList", false)]
	public string[] strikeBonusList;
	/// <summary>
	///  掉落符文
	/// </summary>
	[DataClassField("dropRuneList", false)]
	public int[] dropRuneList;
	/// <summary>
	///  掉落概率
	/// </summary>
	[DataClassField("dropRuneRate", false)]
	public int[] dropRuneRate;
	/// <summary>
	///  怪物随机Buff 层数2
	/// </summary>
	[DataClassField("monsterBuffList1", false)]
	public int[] monsterBuffList1;
	/// <summary>
	///  Boss随机Buff 层数2
	/// </summary>
	[DataClassField("bossBuffList1", false)]
	public int[] bossBuffList1;
	/// <summary>
	///  怪物随机Buff 层数3
	/// </summary>
	[DataClassField("monsterBuffList2", false)]
	public int[] monsterBuffList2;
	/// <summary>
	///  Boss随机Buff 层数3
	/// </summary>
	[DataClassField("bossBuffList2", false)]
	public int[] bossBuffList2;
	/// <summary>
	///  怪物随机Buff 层数4
	/// </summary>
	[DataClassField("monsterBuffList3", false)]
	public int[] monsterBuffList3;
	/// <summary>
	///  Boss随机Buff 层数4
	/// </summary>
	[DataClassField("bossBuffList3", false)]
	public int[] bossBuffList3;
	/// <summary>
	///  扫荡消耗
	/// </summary>
	[DataClassField("sweepCost", false)]
	public string[] sweepCost;
}
