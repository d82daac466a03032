/// <summary>
/// Game modes numbered 0 to 3: Normal first, then three test modes.
/// </summary>
public enum GameMode
{
	Normal,
	ShowTest,
	InfiniteShowTest,
	SkillTest,
}
