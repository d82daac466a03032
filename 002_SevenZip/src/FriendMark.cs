/// <summary>
/// GetInstance creates one shared FriendMark on its first call; its BMark starts false.
/// </summary>
public class FriendMark
{
	private static FriendMark mInstance;

	public bool BMark;

	public static FriendMark GetInstance()
	{
		if (mInstance == null)
		{
			mInstance = new FriendMark();
		}
		return mInstance;
	}
}
