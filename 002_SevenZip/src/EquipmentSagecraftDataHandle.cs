/*
 * Applies an equipment-crafting response. It closes the wait dialog, stores the parsed data,
 * removes each consumed item from the bag, updates the hero card and raises the response event.
 */
using SimpleJSON;

public class EquipmentSagecraftDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
        var data = EquipmentSagecraftData.parseEquipmentSagecraftData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);

        foreach (var item in data.ItemDataList)
        {
            BagData.RemoveItem(item.ToBagItemData());
        }
        HeroCardData.UpdateHeroCard(data.CardUnitData);

        RaiseEvent(HeroDataEvent.EquipmentSagecraftResponse.ToString(), new object[0]);
        // Gold is set after the event, so listeners run before the new gold value is stored.
        ResourceData.UpdatePlayerResource(PlayerAttributeType.Gold, data.Gold);
    }
}
