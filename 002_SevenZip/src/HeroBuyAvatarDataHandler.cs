/*
 * Applies an avatar purchase. It replaces the hero's base data, updates its card and marks the
 * avatar as owned. It then syncs each spent resource and raises the buy-avatar event. Error code
 * 45 closes the wait dialog and shows a yes/no dialog whose yes answer opens the VIP window; every
 * other code goes to the base error handler.
 */
using System;
using SimpleJSON;

public class HeroBuyAvatarDataHandler : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        var data = HeroBuyAvatarData.parseHeroBuyAvatarData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);

        // The stored card is fetched, given the returned base data and passed back through
        // UpdateHeroCard, so the card and its update path both see the new data.
        var heroUnitData = HeroCardData.getHeroCardUnitData(data.heroBaseData.heroId);
        heroUnitData.heroBaseData = data.heroBaseData;

        HeroCardData.UpdateHeroCard(heroUnitData);
        HeroCardData.addOwnedAvatar(data.heroBaseData.heroId, data.avatarIndex);

        foreach (var v in data.costResourceList)
        {
            var type = v.Type;
            // Only gold, diamond and energy costs refresh the player detail; experience, honour,
            // contribution and battlefield costs do nothing. Item costs remove the item whose id
            // is Value1 and count is Value2 from the bag, and hero costs re-request the hero list.
            switch (type)
            {
                case ResourceType.Gold:
                case ResourceType.Diamond:
                case ResourceType.Energy:
                    PlayerDetailData.refreshPlayerDetailData();
                    break;
                case ResourceType.PlayerExp:
                case ResourceType.HeroExp:
                case ResourceType.Honour:
                case ResourceType.Contribution:
                case ResourceType.BattleFieldFeat:
                    break;
                case ResourceType.Item:
                    BagData.RemoveItem(new ItemData() { itemId = v.Value1, itemCount = v.Value2 }.ToBagItemData());
                    break;
                case ResourceType.Hero:
                    HeroCardData.requestHeroListData();
                    break;
            }
        }

        RaiseEvent(HeroDataEvent.HeroBuyAvatar.ToString(), new object[0]);
    }

    protected override void handlerError(int pCodeState, JSONNode pJsonNode)
    {
        if (pCodeState == 45)
        {
            Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
            var data = new DlgYesNoUIData(
            new EventWithOneArg<int>(OnNotEnoughDiamondDlg),
            Localization.Get("NotEnoughDiamond"),
            Localization.Get("NotEnoughDiamondTips"),
            DlgYesNoType.YesNo);
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, data);
        }
        else
            base.handlerError(pCodeState, pJsonNode);
    }

    private void OnNotEnoughDiamondDlg(int result)
    {
        // Only result 1 opens the VIP window, with 1 as its argument; any other result does
        // nothing here.
        if (result == 1)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.VipSystem, 1);
        }
    }
}
