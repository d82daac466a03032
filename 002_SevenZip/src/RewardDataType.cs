/// <summary>
/// Reward data kinds: ItemData is 0 and ResourceData is implicitly 1.
/// </summary>
public enum RewardDataType
{
	ItemData = 0,
	ResourceData,
}
