/*
 * Stores the parsed hero card list and raises the list response event. It reloads hero models only
 * when DataManager reports that network data has loaded.
 */
using SimpleJSON;

public class HeroCardDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        var data = HeroCardData.parseHeroCardListData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);

        RaiseEvent(HeroDataEvent.HeroListDataResponse.ToString(), new object[0]);

        if (Singleton<DataManager>.Instance.hasLoadedNetData)
        {
            Singleton<ModelInstanceMgr>.Instance.LoadHeroModel();
        }
    }
}
