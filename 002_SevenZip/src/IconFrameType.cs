/// <summary>
/// Colour indexes of NounMapper.GetIconFrameSpriteName (0 white, 1 green, 2 blue, 3 purple,
/// 4 orange), as ints so they pass without a cast. RED is the orange frame, the reddest one.
/// </summary>
public static class IconFrameType
{
    public const int GREEN = 1;
    public const int BLUE = 2;
    public const int RED = 4;
}
