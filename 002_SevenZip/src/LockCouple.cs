using SimpleJSON;

/// <summary>
/// A running attack: the friendly player playerID is fighting the defender targetID.
/// </summary>
public class LockCouple
{
	public long playerID;
	public long targetID;

	public static LockCouple parseLockCouple(JSONNode pNode)
	{
		LockCouple couple = new LockCouple();
		couple.playerID = (long)pNode["playerID"];
		couple.targetID = (long)pNode["targetID"];
		return couple;
	}
}
