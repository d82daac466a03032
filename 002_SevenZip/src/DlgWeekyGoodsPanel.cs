/*
 * Weekly goods offer. It listens to Payment.buySucceedEvent from open until close. It shows a
 * cached ad image, a price in the current currency, and reward items rebuilt from
 * WeekGoodsData.EarnItemList. Buy starts a recharge for the deal, and a successful purchase closes
 * the panel. Close asks for confirmation through DlgTipYesNo and closes only on a result of 1.
 */
using UnityEngine;

public class DlgWeekyGoodsPanel : UIWindow
{
    public TweenScale mTweenScale;
    public UILabel PriceLabel;

    public UITexture BackADTexture;

    public GameObject mRewardItemPrefab;
    public UIGrid mGrid;

    private WeekGoodsData uiData;

    protected override void OnOpen(params object[] args)
    {
        // Subscribed before the null check, so the handler stays attached until OnClose even when
        // the method returns early.
        Singleton<Payment>.Instance.buySucceedEvent += OnBuySuccessEventHandle;

        uiData = WeekGoodsData.GetCurrent();

        // The ad image uses metadata id 1 and changes only when its texture is already cached in
        // adPicDic.
        WeekGoodsMetadata metadata = WeekGoodsDataStore.getMetadata(1);
        if (metadata != null && Singleton<DataManager>.Instance.adPicDic.ContainsKey(metadata.imagesId))
        {
            BackADTexture.mainTexture = Singleton<DataManager>.Instance.adPicDic[metadata.imagesId];
        }

        if(uiData != null)
        {
            // Currency types other than RMB and Dollar leave PriceLabel unchanged.
            if (GameCore.singleTon().mCurrencyType == CurrencyType.RMB)
            {
                PriceLabel.text = uiData.Money.ToString() + Localization.Get("MoneyText");
            }
            else if (GameCore.singleTon().mCurrencyType == CurrencyType.Dollar)
            {
                PriceLabel.text = Localization.Get("Dollor") + uiData.Money.ToString();
            }

            // Goes backwards because detaching shifts child indices. Children are detached before
            // Destroy, which Unity defers to the end of the frame, so Reposition sees only the new
            // items.
            for (int i = mGrid.transform.childCount - 1; i >= 0; --i)
            {
                Transform oldChild = mGrid.transform.GetChild(i);
                oldChild.parent = null;
                GameObject.Destroy(oldChild.gameObject);
            }
            foreach (ResourceData oneResouce in uiData.EarnItemList)
            {
                GameObject go = NGUITools.AddChild(mGrid.gameObject, mRewardItemPrefab);
                ResourceItem item = go.GetComponent<ResourceItem>();
                item.InitItem(oneResouce);
            }
            mGrid.Reposition();
        }
        else
        {
            // With no current data the panel returns without playing its opening tween.
            return;
        }
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();


    }

    protected override void OnClose()
    {
        Singleton<Payment>.Instance.buySucceedEvent -= OnBuySuccessEventHandle;
    }

    public void OnCloseButton()
    {
        string tContent = Localization.Get("Tip_QuitSpecialGift");

        // An empty title makes DlgTipsYesNo use its default title.
        DlgYesNoUIData tData = new DlgYesNoUIData(OnQuitDlg, string.Empty, tContent);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, tData);
    }

    public void OnQuitDlg(int pResult)
    {
        if (pResult == 1)
        {
            mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
            mTweenScale.PlayReverse();
        }
    }

    public void OnBuyButton()
    {
        // A recharge starts only if VIPData has a recharge item for this deal id.
        RechargeItem tRechargeItemData = VIPData.GetRechargeItemDataByDealId(uiData.mDealId);
        if (tRechargeItemData != null)
        {
            Singleton<Payment>.Instance.rechargeStart(tRechargeItemData);
        }
    }

    private void OnBuySuccessEventHandle()
    {
        mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();
    }
}
