/// <summary>
/// YesNo is 0 and the default; Close and Confirm follow as 1 and 2.
/// </summary>
public enum DlgYesNoType
{
	YesNo, //是否
	Close, //关闭
	Confirm, //确定
}
