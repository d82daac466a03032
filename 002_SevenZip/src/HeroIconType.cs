/// <summary>
/// HeroIconQuality implicitly takes 1, after HeroIconStar's 0.
/// </summary>
public enum HeroIconType
{
	//星级
	HeroIconStar = 0,	
	//品质
	HeroIconQuality,	
}
