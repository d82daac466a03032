/// <summary>
/// Announces the reply to choosing an endless-tower difficulty (cmd 13001).
/// </summary>
public class InfiniteRoadChooseDataHandler : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		RaiseEvent(InfiniteRoadEvent.InfiniteRoadChoose.ToString());
	}
}
