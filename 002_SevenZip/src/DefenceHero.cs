using SimpleJSON;

/// <summary>
/// One hero of a member's score battle defence lineup.
/// </summary>
public class DefenceHero
{
	public int heroID;
	public int heroLevel;
	public int heroQuality;
	public int heroStar;
	public int heroAvatarIndex;

	public static DefenceHero parseDefenceHero(JSONNode pNode)
	{
		DefenceHero hero = new DefenceHero();
		hero.heroID = (int)pNode["heroID"];
		hero.heroLevel = (int)pNode["heroLevel"];
		hero.heroQuality = (int)pNode["heroQuality"];
		hero.heroStar = (int)pNode["heroStar"];
		hero.heroAvatarIndex = (int)pNode["heroAvatarIndex"];
		return hero;
	}

	/// <summary>
	/// Lineup order: the same hero order as HeroDataStore.compareHero.
	/// </summary>
	public static int compareDefenceHero(DefenceHero x, DefenceHero y)
	{
		return HeroDataStore.compareHero(x.heroID, y.heroID);
	}
}
