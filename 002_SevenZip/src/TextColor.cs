/// <summary>
/// Fourteen text colors numbered 0 to 13; White is the default.
/// </summary>
public enum TextColor
{
    White,
    Green,
    Blue,
    Purple,
    Yellow,
    Gray,
    Red,
    Brown,
    Black,
    Magenta,
    DiamondColor,
    CoinColor,
    DifficultColor,
    FriendColor
}
