/// <summary>
/// Resource instances are 0 and equipment instances are 1.
/// </summary>
public enum InstanceType
{
	InstanceTypeRes,//资源
	InstanceTypeEuip,//装备
}
