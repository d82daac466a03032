/// <summary>
/// Lists background music choices: None is zero, then login, world map and four battle kinds.
/// </summary>
public enum BackgroundMusicType {
    None,
    Login,
    WorldMap,
    BattleNormal,
    BattleElite,
    BattleBoss,
    BattleArena
}
