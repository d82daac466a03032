/// <summary>
/// Front is 0 and Back is 2, counting from front to back.
/// </summary>
public enum HeroPosition
{
	//前一位
	Front = 0,	
	//中间位	
	Center = 1,	
	//后一位	
	Back = 2,
}
