/// <summary>
/// 网络事件
/// </summary>
public enum NetworkNotifyEvent
{
    /// <summary>
    /// 服务器异常
    /// </summary>
    NetworkException,
}
