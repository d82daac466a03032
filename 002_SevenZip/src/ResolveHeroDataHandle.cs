/*
 * Applies a hero-dismantle response. It closes the wait dialog, adds each returned item to the
 * bag, removes the hero card and raises the resolve event with the item list.
 */
using SimpleJSON;

public class ResolveHeroDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
        var data = ResolveHeroData.parseResolveHeroData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);
        foreach (var item in data.ItemDataList)
        {
            BagData.AddItem(item.ToBagItemData());
        }
        // The removed id comes from the static ResolveHeroData.ResolveHeroId, not from the parsed
        // response.
        HeroCardData.RemoveHeroCard(ResolveHeroData.ResolveHeroId);

        RaiseEvent(HeroDataEvent.ResolveHeroResponse.ToString(), new object[] { data.ItemDataList });
    }
}
