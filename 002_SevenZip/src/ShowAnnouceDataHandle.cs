/*
 * Replaces the stored ShowAnnounceData with the parsed reply and raises AnnounceDataResponse.
 */
using SimpleJSON;

public class ShowAnnouceDataHandle : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		ShowAnnounceData pShowAnnouceData = ShowAnnounceData.ParseShowAnnounceData(pJsonNode);
		DataManager.Instance.setData<ShowAnnounceData>(pShowAnnouceData);
		
		RaiseEvent(AnnounceDataEvent.AnnounceDataResponse.ToString());
	}
}
