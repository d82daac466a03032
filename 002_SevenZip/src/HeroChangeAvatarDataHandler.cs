/*
 * Applies an avatar change. It copies the returned base data onto the stored hero card, pushes
 * that card through UpdateHeroCard and then raises the change-avatar event.
 */
using SimpleJSON;

public class HeroChangeAvatarDataHandler : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        var data = HeroChangeAvatarData.parseHeroChangeAvatarData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);
        var heroUnitData = HeroCardData.getHeroCardUnitData(data.heroBaseData.heroId);
        heroUnitData.heroBaseData = data.heroBaseData;
        HeroCardData.UpdateHeroCard(heroUnitData);

        RaiseEvent(HeroDataEvent.HeroChangeAvatar.ToString(), new object[0]);
    }
}
