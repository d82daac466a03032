public enum HttpEvent
{
	
	/// <summary>
	/// LoginSucceed starts at 1, so the failures follow as 2 to 6 and 0 is unused.
	/// </summary>
	LoginSucceed = 1, //登陆成功
	ParamError,	// 账号不正确 为空
	AccountNotExist,	// 账号不存在
	AccountAlreadyExist, // 账号已存在
	PasswordError,		//密码错误
	RegisterFaild,	// 注册失败
}
