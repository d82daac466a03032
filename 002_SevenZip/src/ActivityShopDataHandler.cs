/*
 * Handlers for treasure-shop replies, each closing the wait dialog, calling base.handleCorrect,
 * parsing the reply into its own data type and storing it in DataManager before raising a
 * ShopEvent. Purchase and entry replies also overwrite the player's gold or diamond with the
 * server's totals and raise PlayerDetailEvent so currency displays refresh. The elf purchase adds
 * the bought item to the bag and shows it in the reward dialog. The elf entry removes consumed
 * cost items from the bag, taking the item id from table data.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;


public class TreasuresBuyTimeDataHandler : BaseDataHandler
{

    public TreasuresBuyTimeDataHandler()
        : base()
    {
    }

    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        // Closed before any parsing, so the wait dialog is gone even if later steps fail.
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);

        base.handleCorrect(pCodeState, pJsonNode);
        TreasuresBuyTimeData tTreasuresBuyTimeData = TreasuresBuyTimeData.ParseData(pJsonNode);
        Singleton<DataManager>.Instance.setData<TreasuresBuyTimeData>(tTreasuresBuyTimeData);

        // Absolute values from the reply replace the local counts; no delta is applied.
        PlayerDetailData.getCurrent().diamond = tTreasuresBuyTimeData.mDiamond;
        EnterTreasuresData.GetCurrent().mGameTimes = tTreasuresBuyTimeData.mGameTimes;
        EnterTreasuresData.GetCurrent().mBuyTimeCount = tTreasuresBuyTimeData.mBuyCount;

        // PlayerDetailEvent lets currency displays pick up the new diamond count.
        NotifyManager.RaiseEvent(PlayerDataEvent.PlayerDetailEvent.ToString());
        RaiseEvent(ShopEvent.TreasureBuyTime.ToString());
    }
}

public class TreasuresRewardDataHandler : BaseDataHandler
{

	public TreasuresRewardDataHandler()
        : base()
    {
    }

    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);

        base.handleCorrect(pCodeState, pJsonNode);
        TreasuresRewardData tTreasuresRewardData = TreasuresRewardData.ParseData(pJsonNode);
        Singleton<DataManager>.Instance.setData<TreasuresRewardData>(tTreasuresRewardData);

        RaiseEvent(ShopEvent.TreasureReward.ToString());
    }
}

public class BuyElfTreasuresDataHandle : BaseDataHandler
{

    public BuyElfTreasuresDataHandle()
        : base()
    {
    }

    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);

        base.handleCorrect(pCodeState, pJsonNode);
        BuyElfTreasuresData tBuyElfTreasuresData = BuyElfTreasuresData.ParseData(pJsonNode);
        Singleton<DataManager>.Instance.setData<BuyElfTreasuresData>(tBuyElfTreasuresData);
       // The bought item is converted to a bag entry and added locally, so the bag matches the
       // purchase without another request.
       BagItemData tItemData =  BagItemData.FromResourceData(tBuyElfTreasuresData.BuyItemData);
        BagData.AddItem(tItemData);

        // The reward dialog takes a list, so the single bought item is wrapped in a one-element
        // list.
        List<ResourceData> dataList = new List<ResourceData>();
        dataList.Add(tBuyElfTreasuresData.BuyItemData);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgGetReward, new object[] { RewardDataType.ResourceData, dataList });
        // Gold and diamond are set to the server's totals after the purchase, not reduced by a
        // local price.
        PlayerDetailData.getCurrent().gold = tBuyElfTreasuresData.mNowGold;
        PlayerDetailData.getCurrent().diamond = tBuyElfTreasuresData.mNowDiamond;

        RaiseEvent(PlayerDataEvent.PlayerDetailEvent.ToString());
        RaiseEvent(ShopEvent.BuyElfTreasures.ToString());
    }
}


public class ElfTreasuresMayDorpDataHandle : BaseDataHandler
{

    public ElfTreasuresMayDorpDataHandle()
        : base()
    {
    }

    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);

        base.handleCorrect(pCodeState, pJsonNode);
        ElfTreasuresMayDorpData tElfTreasuresMayDorpData = ElfTreasuresMayDorpData.ParseData(pJsonNode);
        Singleton<DataManager>.Instance.setData<ElfTreasuresMayDorpData>(tElfTreasuresMayDorpData);

        RaiseEvent(ShopEvent.ElfTreasuresMayDrop.ToString());
    }
}


public class EnterElfTreasuresDataHandle : BaseDataHandler
{

    public EnterElfTreasuresDataHandle()
        : base()
    {
    }

    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);

        base.handleCorrect(pCodeState, pJsonNode);
        EnterElfTreasuresData tEnterElfTreasuresData = EnterElfTreasuresData.ParseData(pJsonNode);
        Singleton<DataManager>.Instance.setData<EnterElfTreasuresData>(tEnterElfTreasuresData);
        PlayerDetailData.getCurrent().diamond = tEnterElfTreasuresData.mNowDiamond;
        
        NotifyManager.RaiseEvent(PlayerDataEvent.PlayerDetailEvent.ToString());
        // The bag is only touched when the reply reports a positive consumed count; zero skips the
        // removal.
        if (tEnterElfTreasuresData.mCostItemCount > 0)
        {
            BagItemData tItemData = new BagItemData();
            // The item id comes from the first elfCost entry of treasury shop row 1, parsed as a
            // resource string whose Value1 is the id. The removed count is the server's
            // mCostItemCount, not the table amount. For example, a count of 3 removes 3 of that
            // item.
            ResourceData tResourceData = ResourceData.FromString(TreasuryShopDataStore.getTreasuryShopMetadata(1).elfCost[0]);
            tItemData.itemId = tResourceData.Value1;
            tItemData.itemCount = tEnterElfTreasuresData.mCostItemCount;
            BagData.RemoveItem(tItemData);
        }

        RaiseEvent(ShopEvent.EnterElfTreasures.ToString());
    }
}

public class ResetElfTreasuresDataHandle : BaseDataHandler
{

    public ResetElfTreasuresDataHandle()
        : base()
    {
    }

    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);

        base.handleCorrect(pCodeState, pJsonNode);
        ResetElfTreasuresData tResetElfTreasuresData = ResetElfTreasuresData.ParseData(pJsonNode);
        Singleton<DataManager>.Instance.setData<ResetElfTreasuresData>(tResetElfTreasuresData);

        RaiseEvent(ShopEvent.ResetElfTreasures.ToString());
    }
}
