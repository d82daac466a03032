/*
 * Holds one energy purchase row: a purchase count, its diamond cost and the energy it restores.
 */
using UnityEngine;

/// <summary>
/// Serializable and the two attributes below link this row to its JSON table and to
/// EnergyBuyDataStore.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data002929.json")]
[DataBaseClass(typeof(EnergyBuyDataStore))]
public class EnergyBuyMetadata : BaseMetadata
{
/// <summary>
/// 体力购买次数
/// </summary>
[DataClassField("energyBuy", false)]
public int energyBuy;

/// <summary>
/// 花费钻石
/// </summary>
[DataClassField("costDiamond", false)]
public int costDiamond;

/// <summary>
/// 获得体力数
/// </summary>
[DataClassField("recoverEnergy", false)]
public int recoverEnergy;

}
