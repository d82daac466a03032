/*
 * Applies a successful hero summon. It closes the wait dialog, stores the parsed data, adds the
 * new hero card and reloads hero models. It then sets gold, removes each consumed item from the
 * bag, and records the hero in the handbook before raising the summon and task-change events.
 */
using SimpleJSON;

public class CallHeroDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
        var data = CallHeroData.parseCallHeroData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);
        HeroCardData.AddNewHeroCard(data.cardUnitData);

        Singleton<ModelInstanceMgr>.Instance.LoadHeroModel();

        ResourceData.UpdatePlayerResource(PlayerAttributeType.Gold, data.Gold);

        foreach (var item in data.ItemDataList)
        {
            BagData.RemoveItem(item.ToBagItemData());
        }
        ResourceData.UpdatePlayerResource(PlayerAttributeType.Gold, data.Gold);

        // The check keeps the handbook from getting a second entry for a hero it already holds.
        if (!ViewHandBookData.BContainHero(data.cardUnitData.heroBaseData.heroId))
        {
            ViewHandBookData.AddNewHandBookData(new HandBookData()
            {
                heroId = data.cardUnitData.heroBaseData.heroId,
                quality = data.cardUnitData.heroBaseData.quality
            });
        }
        RaiseEvent(HeroDataEvent.CallHeroResponse.ToString(), new object[0]);
        RaiseEvent(TaskEvent.TaskChange.ToString(), new object[0]);
    }
}
