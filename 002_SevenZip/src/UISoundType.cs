/// <summary>
/// Seventeen UI sound kinds numbered 0 to 16; OpenDialog is the default value.
/// </summary>
public enum UISoundType
{
    OpenDialog,
    OpenChest,
    Click,
    Fight,
    Close,
    Compound,
    Alert,
    Error,
    SellItem,
    BackHome,
    OpenHomeMenu,
    CloseHomeMenu,
    PageTurn,
    BeginBattle,
    HeroStar,
    HeroEvolution,
    HeroResolve
}
