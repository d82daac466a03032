/// <summary>
/// Road point kinds with explicit values: Normal 0, Fight 1, Transfer 2.
/// </summary>
public enum RoadPointType
{
	Normal = 0,		
	Fight = 1,		
	Transfer = 2,	
}
