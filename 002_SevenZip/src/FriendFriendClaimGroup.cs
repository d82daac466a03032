/*
 * Shows the claimable items and the player's remaining item sends for the current VIP level, and
 * lets the player send one item to a friend. Clicking an item checks the send limit and the bag
 * count, remembers the item id, and opens a yes/no dialog; a result of 1 sends the request. The
 * FriendSendItem event is listened for only while the object is enabled; it refreshes the panel
 * and shows a success tip. OpenGroup refreshes the panel before playing the scale tween forward,
 * and OnCloseButton plays the tween back before OnCloseEvent hides the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendFriendClaimGroup : MonoNotifier
{
    public TweenScale mTweenScale;
    public UIPanel mPanel;
    public UILabel CountLabel;

    public List<CountItemIcon> ItemList;
    public List<UILabel> ItemNameList;
    public EventWithNoArgs ExitEvent;

    /// <summary>
    /// Item id chosen in OnClickItem and read later by OnSendItemDlg when the dialog answers; it
    /// stays -1 until an item is clicked.
    /// </summary>
    int mSelectedItemId = -1;
    
    /// <summary>
    /// Registration is paired with OnDisable, so the handler only runs while this object is active.
    /// </summary>
    public void OnEnable()
    {
        AddEventHandler(FriendEvent.FriendSendItem.ToString(), FriendSendItemHandle);
    }

    public void OnDisable()
    {
        RemoveEventHandler(FriendEvent.FriendSendItem.ToString(), FriendSendItemHandle);
    }

    public void ShowGroup(bool bShow)
    {
        gameObject.SetActive(bShow);
    }

    public void OpenGroup()
    {
        RefreshPanel();

        // Clears the close callback that OnCloseButton may have added, so the forward tween does
        // not hide the group when it finishes.
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
    }

    void RefreshPanel()
    {
        FriendViewFriendClaimData tData = Singleton<DataManager>.Instance.getData<FriendViewFriendClaimData>();
        // Nothing is drawn until claim data has been loaded into DataManager.
        if (tData == null)
        {
            return;
        }
        int limitCount = VIPDataStore.getVIPMetadata(VIPDetail.getCurrent().vipLevel).sendItemLimit;
        // Shows remaining over limit: with limit 5 and 3 sent, "2/5" in green; once sends reach
        // the limit it turns red, e.g. "0/5".
        string countStr = tData.PresentCount < limitCount ? Tools.ChangeColor((limitCount - tData.PresentCount).ToString() + "/" + limitCount.ToString(), TextColor.Green)
                                                          : Tools.ChangeColor((limitCount - tData.PresentCount).ToString() + "/" + limitCount.ToString(), TextColor.Red);
        CountLabel.text = string.Format(Localization.Get("Friend_LeftTime"), countStr);

        // Slots are bound by index up to the shorter of the two UI lists; slots past the claim
        // list are hidden, and claims past the last slot are not shown.
        for (int i = 0; i < ItemList.Count && i < ItemNameList.Count; i++)
        {
            if (i < tData.ClaimList.Count)
            {
                ItemList[i].gameObject.SetActive(true);
                ItemNameList[i].gameObject.SetActive(true);

                FriendItemClaimMetadata tMetadata = FriendItemClaimDataStore.getDataById(tData.ClaimList[i]);

                // The icon gets the claim's stackNumber as its count, the same amount OnClickItem
                // requires the bag to hold.
                ItemList[i].InitItem(tData.ClaimList[i], tMetadata.stackNumber, true);
                ItemList[i].ClickEvent = OnClickItem;
                ItemNameList[i].text = Localization.Get(tMetadata.itemNameID.ToString());
            }
            else
            {
                ItemList[i].gameObject.SetActive(false);
                ItemNameList[i].gameObject.SetActive(false);
            }
        }
    }

    public void OnCloseButton()
    {
        mTweenScale.onFinished.Clear();
        mTweenScale.onFinished.Add(new EventDelegate(OnCloseEvent));
        mTweenScale.PlayReverse();
    }

    public void OnCloseEvent()
    {
        if(ExitEvent != null)
        {
            ExitEvent();
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Checks run in order: remaining sends first, then whether the bag holds at least stackNumber
    /// of the item; either failure shows a tip and stops before any dialog opens.
    /// </summary>
    public void OnClickItem(int pItemId)
    {
        FriendItemClaimMetadata tMetadata = FriendItemClaimDataStore.getDataById(pItemId);
        FriendViewFriendClaimData tData = Singleton<DataManager>.Instance.getData<FriendViewFriendClaimData>();
        int limitCount = VIPDataStore.getVIPMetadata(VIPDetail.getCurrent().vipLevel).sendItemLimit;
        if (tData.PresentCount >= limitCount)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("SendCountLimit"));
            return;
        }
        if (BagData.GetItemCount(pItemId) < tMetadata.stackNumber)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("NotEnoughItem"));
            return;
        }

        string titleStr = Localization.Get("SendItem");
        string contentStr = Localization.Get("SendItemContent");

        mSelectedItemId = pItemId;
        DlgYesNoUIData tData1 = new DlgYesNoUIData(OnSendItemDlg, titleStr, contentStr, DlgYesNoType.YesNo);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, tData1);
    }

    void OnSendItemDlg(int pResult)
    {
        if (pResult == 1)
        {
            // The friend id is read from FriendViewData in DataManager, and the request carries a
            // one-item list.
            long tFriendId = Singleton<DataManager>.Instance.getData<FriendViewData>().FriendInfoData.PlayerId;
            List<int> itemIdList = new List<int>();
            itemIdList.Add(mSelectedItemId);
            FriendSendItemData.RequestData(tFriendId, itemIdList);
        }
    }

    /// <summary>
    /// Rebuilds the counter and slots from the updated claim data before showing the success tip.
    /// </summary>
    void FriendSendItemHandle(params object[] args)
    {
        RefreshPanel();
        
        string messageStr = Localization.Get("SendItemSuccee");
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, messageStr);
    }
}
