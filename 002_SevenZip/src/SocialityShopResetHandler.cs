/*
 * Applies a guild shop reset: stores the new shop data and deducts its cost from the player's
 * local currencies. It then raises PlayerDetailEvent and the reset event and closes the wait
 * dialog.
 */
using SimpleJSON;
using UnityEngine;
using System;

public class SocialityShopResetHandler : BaseDataHandler
{
	public SocialityShopResetHandler()
        : base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        SocialityShopData tSocialityShopData = SocialityShopData.parseData(pJsonNode);
        Singleton<DataManager>.Instance.setData<SocialityShopData>(tSocialityShopData);

        PlayerDetailData tPlayerDetailData = PlayerDetailData.getCurrent();

        // Each cost entry subtracts Value1 from the matching currency; entries of any other type
        // are skipped. For example, a Diamond entry with Value1 50 takes a player from 300 to 250
        // diamonds.
        foreach(ResourceData tResourceData in tSocialityShopData.costResource)
        {
            if (tResourceData.Type == ResourceType.Diamond)
            {
                tPlayerDetailData.diamond -= tResourceData.Value1;
            }
            else if (tResourceData.Type == ResourceType.Gold)
            {
                tPlayerDetailData.gold -= tResourceData.Value1;
            }
            else if (tResourceData.Type == ResourceType.Honour)
            {
                tPlayerDetailData.honour -= tResourceData.Value1;
            }
        }

        // Raised after every deduction, so currency displays refresh once with the final values.
        NotifyManager.RaiseEvent(PlayerDataEvent.PlayerDetailEvent.ToString());

        RaiseEvent(SocialityEvent.SocialityShopResetRequest.ToString());

        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
    }
}
