/// <summary>
/// Base of the player data that replies fill and DataManager keeps by type.
/// </summary>
public class BaseData
{
}
