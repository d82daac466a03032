/*
 * Holds one challenge purchase row: a purchase count, its diamond cost and the challenge attempts
 * it grants.
 */
using UnityEngine;

/// <summary>
/// Serializable and the two attributes below link this row to its JSON table and to
/// BuyChallengeDataStore.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data004343.json")]
[DataBaseClass(typeof(BuyChallengeDataStore))]
public class BuyChallengeMetadata : BaseMetadata
{
/// <summary>
/// 次数买入
/// </summary>
[DataClassField("buyChallengeNumber", false)]
public int buyChallengeNumber;

/// <summary>
/// 花费钻石
/// </summary>
[DataClassField("costDiamond", false)]
public int costDiamond;

/// <summary>
/// 获取挑战次数
/// </summary>
[DataClassField("getChallengeAmount", false)]
public int getChallengeAmount;

}
