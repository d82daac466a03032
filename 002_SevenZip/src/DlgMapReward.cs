/*
 * Shows a map's reward: gold, diamonds and two items, with claim controls chosen from two flags.
 * OnOpen fills the labels and icons and then scales the dialog in. The gain button starts the
 * closing tween and sends a reward request for the stored MapId.
 */
using UnityEngine;

/// <summary>
/// Passed as args[0]. RewardItem1 and RewardItem2 are both read without checks, so both must be
/// set.
/// </summary>
public class DlgMapRewardUIData
{
    public int MapId;
    public bool BCanGain;
    public bool BGained;
    public int GoldCount;
    public int DiamondCount;
    public ItemData RewardItem1;
    public ItemData RewardItem2;
}

public class DlgMapReward : UIWindow 
{
    public TweenScale mTweenScale;

    public UILabel GainDiamond;
    public UILabel GainCoin;

    public UILabel GainItem1Count;
    public ItemIconNormal ItemIcon1;


    public UILabel GainItem2Count;
    public ItemIconNormal ItemIcon2;

    public UILabel GainedLabel;
    public UIButton GainButton;

    public UIButton CloseButton;

    private DlgMapRewardUIData uiData;
    protected override void OnOpen(params object[] args)
    {
        uiData = (DlgMapRewardUIData)args[0];
        GainCoin.text = "x" + uiData.GoldCount;
        GainDiamond.text = "x" + uiData.DiamondCount;

        // The icon uses the metadata's itemID, so the store must hold a record for this item id.
        ItemMetadata itemMetadata1 = ItemDataStore.getItemData(uiData.RewardItem1.itemId);
        GainItem1Count.text = "x" + uiData.RewardItem1.itemCount;
        ItemIcon1.InitItemIcon(itemMetadata1.itemID, true);

        ItemMetadata itemMetadata2 = ItemDataStore.getItemData(uiData.RewardItem2.itemId);
        GainItem2Count.text = "x" + uiData.RewardItem2.itemCount;
        ItemIcon2.InitItemIcon(itemMetadata2.itemID, true);

        // Three cases. Gained shows only the label. Not gained and BCanGain true shows only the
        // gain button, for example BGained=false and BCanGain=true. Otherwise only the close
        // button shows.
        if (uiData.BGained)
        {
            GainedLabel.gameObject.SetActive(true);
            GainButton.gameObject.SetActive(false);
            CloseButton.gameObject.SetActive(false);
        }
        else
        {
            GainedLabel.gameObject.SetActive(false);
            GainButton.gameObject.SetActive(uiData.BCanGain);
            CloseButton.gameObject.SetActive(!uiData.BCanGain);
        }

        // Removes the CloseWindow handler added by an earlier close, so opening does not end by
        // closing.
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
    }

    public void OnCloseButton()
    {
        mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();
    }

    public void OnGainButton()
    {
        mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();

        // The request goes out after the reverse tween starts, so the dialog closes without
        // waiting for any reply.
        GetMapRewardsData.RequestRewards(uiData.MapId);
    }
}
