/*
 * Defines the constants a battle runs on: event kinds for each mode, formation types, logic
 * states, result codes, and the setup record for one monster.
 */
using UnityEngine;

/// <summary>
/// Each mode has a start, end and error entry in that order, so each mode's entries form a block of
/// three consecutive values.
/// </summary>
public enum BattleEvent
{
    MainLineStart,
    MainLineEnd,
    MainLineError,

    InfiniteRoadStart,
    InfiniteRoadEnd,
    InfiniteRoadError,

    BossStart,
    BossEnd,
    BossError,

    CrusadeStart,
    CrusadeEnd,
    CrusadeError,

    ArenaStart,
    ArenaEnd,
    ArenaError,

    FriendFightStart,
    FriendFightEnd,
    FriendFighError,

    ScoreStart,
    ScoreEnd,
    ScoreError

}

public enum BattleFormationType
{
    None,
    MainLine,
    InfiniteRoad,
    Boss,
    BurningCrusade,
    RelicDefend,
    ArenaAttack,
    FriendFight,
    Score,
    ArenaDefence,
    ScoreDefence,
    AllHeroes,
}

/**战斗逻辑状态*/
public enum BattleLogicState
{
    /// <summary>
    /// None is -1, one below Stop, so it is not a real stage.
    /// </summary>
    None = -1,
    Stop = 0,				// 停止
    Ready = 1,				// 准备
    Fighting = 2,			// 战斗中
    RoundFinish = 3,
    BattleFinish = 4,			// 战斗完成
}

/**战斗结果*/
public enum BattleResult
{
    /// <summary>
    /// Win and Lose have opposite signs, with NoResult at zero between them.
    /// </summary>
    Win = 1,		// 胜利
    Lose = -1,		// 失败
    NoResult = 0,	// 无战果
}

/// <summary>
/// BattleMonster is a struct, so assigning it copies the fields, but the copy still refers to the
/// same buffList array.
/// </summary>
public struct BattleMonster {
    public int monsterID;
    public int heroID;
    public bool isBoss;
    public int[] buffList;
    public int conversationID;
    public float initialHpRatio;
    public float initialMpRatio;
}
