/// <summary>
/// A hero's star count, from 1. Four stars and more share the last growth factor.
/// </summary>
public enum HeroStarType
{
    STAR_1 = 1,
    STAR_2 = 2,
    STAR_3 = 3,
}
