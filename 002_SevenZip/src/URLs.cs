/// <summary>
/// Holds server addresses as two absolute consts for the bundle upload and list endpoints, two base
/// addresses named inside and outside that end in '/', and relative account-server paths that end
/// in '?', so a base, a path and query parameters join without extra separators. Each of the eight
/// AccountServer paths has a twin under TestAccountServer with the same action. The non-const
/// fields can be reassigned at runtime, which changes the value for every later reader; the consts
/// cannot.
/// </summary>
public static class URLs
{
	/// <summary>
	/// 上传Bundle
	/// </summary>
	public const string UploadAssectsBundle = "http://192.168.12.43:8888/bundle/upload.php";

	/// <summary>
	/// 获取AssectsBundle列表
	/// </summary>
	public const string GetAssetcsBundleList = "http://192.168.12.43:8888/bundle/assects.php";

	public static string inside = "http://192.168.12.201:8080/";

	public static string outside = "http://203.0.113.27:9090/";

	public static string startAction = "AccountServer/startupAction!startup?";
	
	public static string planformLoginAction = "AccountServer/loginAction!channelLogin?";
	
	public static string loginAction = "AccountServer/loginAction!login?";
	
	public static string talvonorLoginAction = "AccountServer/loginAction!talvonorLogin?";
	
	public static string registerAction = "AccountServer/registerAction!register?";
	
	public static string fastLoginAction = "AccountServer/fastLoginAction!fastLogin?";
	
	public static string serverAction = "AccountServer/serverAction!getServerList?";
	
	public static string chooseAction = "AccountServer/chooseServerAction!chooseServer?";

	public static string testStartAction = "TestAccountServer/startupAction!startup?";

	public static string testPlanformLoginAction = "TestAccountServer/loginAction!channelLogin?";

	public static string testLoginAction = "TestAccountServer/loginAction!login?";

	public static string testTalvonorLoginAction = "TestAccountServer/loginAction!talvonorLogin?";

	public static string testRegisterAction = "TestAccountServer/registerAction!register?";

	public static string testFastLoginAction = "TestAccountServer/fastLoginAction!fastLogin?";

	public static string testServerAction = "TestAccountServer/serverAction!getServerList?";

	public static string testChooseAction = "TestAccountServer/chooseServerAction!chooseServer?";
}
