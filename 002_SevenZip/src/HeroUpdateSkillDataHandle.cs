/*
 * Applies a skill upgrade. It closes the wait dialog, stores the data, removes consumed items,
 * sets gold and updates the hero card. It then raises the upgrade event and plays the
 * skill-upgrade sound.
 */
using SimpleJSON;

public class HeroUpdateSkillDataHandle:BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
        var data = HeroUpdateSkillData.parseHeroUpdateSkillData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);
        foreach (var item in data.ItemDataList)
        {
            BagData.RemoveItem(item.ToBagItemData());
        }

        ResourceData.UpdatePlayerResource(PlayerAttributeType.Gold, data.Gold);

        HeroCardData.UpdateHeroCard(data.CardUnitData);

        RaiseEvent(HeroDataEvent.UpdateHeroLevelResponse.ToString(), new object[0]);
        Singleton<SoundManager>.Instance.playEffectSound(EffectSoundType.SkillUpgrade);
	}
}
