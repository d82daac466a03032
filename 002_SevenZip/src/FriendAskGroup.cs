/*
 * Lets the player pick up to three items to ask friends for, then sends that list to the server.
 * Opening plays a scale tween, and only when it finishes does the group fill a pooled grid with
 * every claimable item. It also shows how many items were received against the VIP limit and seeds
 * the picks from the server's current claim list. mSelectedList is the shared state: clicks on
 * grid items or on the selected slots add or remove ids, and RefreshSelectItem redraws the slots
 * and markers from it. The OK button sends the picks, and the FriendSetClaim notification reloads
 * them from the server data.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendAskGroup : MonoNotifier
{
    public TweenScale mTweenScale;
    public UIPanel mPanel;
    public UIPanel mScrollPanel;
    public UIScrollView mScrollView;
    public UIGrid mGrid;

    public UILabel ReceiveCountLabel;
    public EventWithNoArgs ExitEvent;
    public GameObject ClaimItemPrefab;
    public List<CountItemIcon> SelectItemList;

    List<FriendClaimItem> mInstanceList = new List<FriendClaimItem>();
    List<int> mSelectedList = new List<int>();

    void OnEnable()
    {
        AddEventHandler(FriendEvent.FriendSetClaim.ToString(), SetClaimHandle);
    }

    void OnDisable()
    {
        RemoveEventHandler(FriendEvent.FriendSetClaim.ToString(), SetClaimHandle);
    }

    public void ShowGroup(bool bShow)
    {
        gameObject.SetActive(bShow);
    }

    public void OpenGroup()
    {
        mTweenScale.onFinished.Clear();
        // Filling the grid waits until the open tween has finished.
        mTweenScale.onFinished.Add(new EventDelegate(RefreshPanel));
        mTweenScale.PlayForward();
    }

    void RefreshPanel()
    {
        List<FriendItemClaimMetadata> tList = Singleton<DataManager>.Instance.getDataStore<FriendItemClaimDataStore>().getAll();
        for(int i = 0; i < tList.Count; ++i)
        {
            FriendClaimItem tSingleItem = null;
            if(i < mInstanceList.Count)
            {
                tSingleItem = mInstanceList[i];
            }
            else
            {
                GameObject tObj = NGUITools.AddChild(mGrid.gameObject, ClaimItemPrefab);
                tSingleItem = tObj.GetComponent<FriendClaimItem>();
                mInstanceList.Add(tSingleItem);
            }
            tSingleItem.SelectEvent = OnSelectItemClick;
            // InitItemIcon clears each item's claimed marker; RefreshSelectItem below marks the
            // picked items again.
            tSingleItem.InitItemIcon(tList[i].itemID, tList[i].stackNumber);
        }

        FriendViewClaimData tData = Singleton<DataManager>.Instance.getData<FriendViewClaimData>();
        int receiveLimit = VIPDataStore.getVIPMetadata(VIPDetail.getCurrent().vipLevel).sendItemLimit;
        // Green while below the limit, red once it is reached: ReceiveTime 3 with a limit of 5
        // shows 3/5 in green, while 5/5 shows in red.
        string receiveCount = tData.ReceiveTime < receiveLimit ? Tools.ChangeColor(tData.ReceiveTime + "/" + receiveLimit, TextColor.Green) : Tools.ChangeColor(tData.ReceiveTime + "/" + receiveLimit, TextColor.Red);
        ReceiveCountLabel.text = string.Format(Localization.Get("Friend_ReceiveTime"), receiveCount);

        mSelectedList.Clear();
        mSelectedList.AddRange(tData.ClaimList);
        RefreshSelectItem();

        mGrid.Reposition();
        mScrollView.ResetPosition();
    }

    //关闭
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

    public void OnSelectItemClick(int pItemId)
    {
        if(mSelectedList.Contains(pItemId))
        {
            OnDisSelectItem(pItemId);
        }
        else
        {
            //添加
            if(mSelectedList.Count >= 3)
            {
                // A fourth pick is refused with a tip, and the list stays unchanged.
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { Localization.Get("MaxAskItem") });
            }
            else
            {
                mSelectedList.Add(pItemId);
                RefreshSelectItem();
            }
        }
    }

    void RefreshSelectItem()
    {
        // Sorting by id keeps the slot order the same whatever order the items were clicked in.
        mSelectedList.Sort();
        for(int i = 0; i < SelectItemList.Count; ++i)
        {
            if(i < mSelectedList.Count)
            {
                int tItemId = mSelectedList[i];
                int tItemCount = FriendItemClaimDataStore.getDataById(tItemId).stackNumber;
                SelectItemList[i].InitItem(tItemId, tItemCount, false);
                SelectItemList[i].ClickEvent = OnDisSelectItem;
                SelectItemList[i].gameObject.SetActive(true);
            }
            else
            {
                SelectItemList[i].gameObject.SetActive(false);
            }
        }

        // This pass only turns markers on; OnDisSelectItem turns off the marker of a removed item.
        foreach(var tDate in mInstanceList)
        {
            if(mSelectedList.Contains(tDate.mItemId))
            {
                tDate.SetBeClaimed(true);
            }
        }
    }

    void OnDisSelectItem(int pItemId)
    {
        mSelectedList.Remove(pItemId);

        RefreshSelectItem();

        foreach(var tDate in mInstanceList)
        {
            if(tDate.mItemId == pItemId)
            {
                tDate.SetBeClaimed(false);
                // Stops at the first grid item with that id.
                break;
            }
        }
    }

    public void OnOKButton()
    {
        // Closes at once without waiting for the reply; the success tip comes from SetClaimHandle.
        FriendSetClaimData.RequestData(mSelectedList);
        OnCloseButton();
    }

    void SetClaimHandle(params object[] args)
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { Localization.Get("ClaimSuccee") });
        // Rebuilds the picks from the server's claim list so the local selection matches what was
        // saved.
        FriendViewClaimData tData = Singleton<DataManager>.Instance.getData<FriendViewClaimData>();
        mSelectedList.Clear();
        mSelectedList.AddRange(tData.ClaimList);
        RefreshSelectItem();
    }
}
