/*
 * Applies an equip response. It closes the wait dialog, removes each worn item from the bag,
 * updates the hero card and raises the wear event.
 */
using SimpleJSON;

public class HeroWearEquipmentDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
        var data = HeroWearEquipmentData.parseWearEquipmentData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);

        foreach (var item in data.ItemDataList)
        {
            // Items go to RemoveItem as the parser returns them, without the ToBagItemData
            // conversion the other handlers use.
            BagData.RemoveItem(item);
        }

        HeroCardData.UpdateHeroCard(data.CardUnitData);

        // The hero id is passed as the event argument.
        RaiseEvent(HeroDataEvent.WearEqipmentSuccess.ToString(), new object[] { data.CardUnitData.heroBaseData.heroId });
    }
}
