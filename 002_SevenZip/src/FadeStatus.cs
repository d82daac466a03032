/// <summary>
/// Declared in the order a fade runs: in, wait, out.
/// </summary>
public enum FadeStatus
{
	FadeIn,			//渐入
	FadeWaiting,	//等待淡出
	FadeOut,		//渐出	
}
