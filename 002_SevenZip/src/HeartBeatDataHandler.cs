/// <summary>
/// Successful heartbeat replies are ignored: the override is empty, storing nothing and raising no
/// event.
/// </summary>
public class HeartBeatDataHandler : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState,SimpleJSON.JSONNode pJsonNode)
	{
	}
}
