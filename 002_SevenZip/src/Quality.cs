/// <summary>
/// Hero quality levels. Each colour has three levels with an iron, silver and gold border
/// (Tools.getColorAndBorder); Gold is 3, the first level with a gold border.
/// </summary>
public enum Quality
{
    Gold = 3,
}
