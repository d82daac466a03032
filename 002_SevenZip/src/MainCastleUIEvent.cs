/// <summary>
/// Implicit values 0 to 3; RefreshTips is the default.
/// </summary>
public enum MainCastleUIEvent
{
	RefreshTips, //刷新新功能开启提示
	RefreshDailyTaskPoint,  //刷新日常任务提示
	RefreshMainTaskPoint,  //刷新主线任务提示
	RefreshMailPoint,  //刷新邮件提示，邮件点击的时候刷新
}
