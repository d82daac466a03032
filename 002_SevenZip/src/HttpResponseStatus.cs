/// <summary>
/// Http请求返回码
/// </summary>
public enum HttpResponseStatus
{
    /// <summary>
    /// 操作成功
    /// </summary>
    Succeed = 1,

    /// <summary>
    /// 参数错误
    /// </summary>
    ParamError = 2,

    /// <summary>
    /// 账户不存在
    /// </summary>
    AccountNotExist = 3,

    /// <summary>
    /// 账户已存在
    /// </summary>
    AccountAlreadyExist = 4,

    /// <summary>
    /// 密码不正确
    /// </summary>
    PasswordError = 5,

    /// <summary>
    /// 注册失败
    /// </summary>
    RegisterFaild = 6,
}
