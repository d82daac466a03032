/// <summary>
/// Rune colours numbered 1 to 10, and rune UI modes numbered 0 and 1.
/// </summary>
public enum RuneType
{
    Purple = 1,
    Blue = 2,
    Gray = 3,// 封印符文　
    White = 4,
    Red = 5,
    Pink = 6,
    Black = 7,
    Green = 8,
    Silver = 9,
    Gold = 10,
}

public enum ShowRuneUIType
{
    Lock = 0,    //封印
    Account = 1,  //兑换
}
