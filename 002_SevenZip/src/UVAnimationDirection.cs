/// <summary>
/// Direction written as a sign: forward is 1, backward is -1, with no zero member.
/// </summary>
public enum UVAnimationDirection
{
    forward = 1,
    backward = -1
}
