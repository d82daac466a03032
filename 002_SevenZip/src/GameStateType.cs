/// <summary>
/// Game state identifiers numbered 0 to 13 with no gaps: login and loading first, then the world
/// map, then one battle map state for each mode or test.
/// </summary>
public enum GameStateType
{
	LoginState = 0,
	LoadingState = 1,
	WorldMapState = 2,
	MainLineBattleMapState = 3,
	InfiniteRoadBattleMapState = 4,
	BossBattleMapState = 5,
	BurningCrusadeBattleMapState = 6,
	RelicDefendBattleMapState = 7,
	ArenaBattleMapState = 8,
	FriendFightBattleMapState = 9,
    ScoreBattleMapState = 10,
    TestBattleMapState = 11,
	ShowBattleMapState = 12,
	InfiniteShowBattleMapState = 13,
}
