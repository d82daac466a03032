/*
 * Shows a friend's profile panel: avatar, VIP, name, level, guild, online time, combat power,
 * defending lineup, and the same item-sending block as the claim group. InitGroup must store the
 * FriendViewData before OpenGroup, which fills every label from it, sets the button states and
 * plays the scale tween forward. From here the player can delete the friend, open a private chat,
 * apply to the friend's guild, start a friend battle, or send an item through a yes/no dialog.
 * Server replies arrive as FriendSendItem and SocialityApplyRequest events, which are handled only
 * while the panel is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendInfoGroup : MonoNotifier
{
    public TweenScale mTweenScale;
    public UIPanel mPanel;
    public UITexture IconTexture;
    public UILabel VIPLabel;
    public UILabel NameLabel;
    public UILabel LevelLabel;
    public UILabel SocietyNameLabel;
    public UILabel OnLineLabel;
    public UILabel CombatLabel;
    public List<CompeteHeroIcon> DefendHeros;

    public EventWithNoArgs ExitEvent;
    public EventWithOneArg<long> ChatEvent;

    /// <summary>
    /// Set by InitGroup; OpenGroup and the delete, chat, join and fight handlers read it without a
    /// null check, so InitGroup must be called first.
    /// </summary>
    FriendViewData mFriendData;

    public UILabel CountLabel;
    public List<CountItemIcon> ItemList;
    public List<UILabel> ItemNameList;

    public UIButton FightButton;
    public UIButton ChatButton;
    public UIButton ApplyGroupButton;

    /// <summary>
    /// Item id kept between OnClickItem and the dialog callback OnSendItemDlg.
    /// </summary>
    int mSelectedItemId = -1;


    public void InitGroup(FriendViewData pFriendData)
    {
        mFriendData = pFriendData;
    }

    public void OpenGroup()
    {
        // Activating first also registers the event handlers through OnEnable before the labels
        // are filled and the tween plays.
        gameObject.SetActive(true);
        IconTexture.mainTexture = ResourceLoader.loadHeroIcon(mFriendData.FriendInfoData.Avatar);
        VIPLabel.text = "VIP" + mFriendData.VIPLevel.ToString();
        NameLabel.text = mFriendData.FriendInfoData.PlayerName.ToString();
        LevelLabel.text = Tools.ToLevelString(mFriendData.FriendInfoData.Level);
        SocietyNameLabel.text = mFriendData.SocietyName;
        OnLineLabel.text = Tools.GetOnlineTime(mFriendData.OnlineTime);
        CombatLabel.text = mFriendData.Combat.ToString();

        // Hero slots show the lineup by index; for example, with 5 slots and 3 lineup entries,
        // slots 3 and 4 are hidden.
        for (int i = 0; i < DefendHeros.Count; i++)
        {
            if (i < mFriendData.LineUpData.Count)
            {
                DefendHeros[i].gameObject.SetActive(true);
                DefendHeros[i].InitIcon(mFriendData.LineUpData[i]);
            }
            else
            {
                DefendHeros[i].gameObject.SetActive(false);
            }
        }

        RefreshClaimGroup();


        // Fighting needs at least one lineup hero; applying needs the friend to be in a guild
        // (SocietyID > 0) while the player is in none (guildID <= 0).
        FightButton.isEnabled = mFriendData.LineUpData.Count > 0;
        ApplyGroupButton.isEnabled = (mFriendData.SocietyID > 0 && PlayerDetailData.getCurrent().guildID <= 0);

        // Clears any close callback left by OnCloseButton so the forward tween does not hide the
        // panel when it finishes.
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
    }

    /// <summary>
    /// Same logic as the claim group's RefreshPanel: returns early without claim data, shows
    /// remaining over limit sends, and binds claim items to slots by index.
    /// </summary>
    void RefreshClaimGroup()
    {
        FriendViewFriendClaimData tData = Singleton<DataManager>.Instance.getData<FriendViewFriendClaimData>();
        if (tData == null)
        {
            return;
        }
        int limitCount = VIPDataStore.getVIPMetadata(VIPDetail.getCurrent().vipLevel).sendItemLimit;
        // With limit 4 and 4 already sent this shows "0/4" in red; with 1 sent it shows "3/4" in
        // green.
        string countStr = tData.PresentCount < limitCount ? Tools.ChangeColor((limitCount - tData.PresentCount).ToString() + "/" + limitCount.ToString(), TextColor.Green)
                                                          : Tools.ChangeColor((limitCount - tData.PresentCount).ToString() + "/" + limitCount.ToString(), TextColor.Red);
        CountLabel.text = string.Format(Localization.Get("Friend_LeftTime"), countStr);

        for (int i = 0; i < ItemList.Count && i < ItemNameList.Count; i++)
        {
            if (i < tData.ClaimList.Count)
            {
                ItemList[i].gameObject.SetActive(true);
                ItemNameList[i].gameObject.SetActive(true);
                
                FriendItemClaimMetadata tMetadata = FriendItemClaimDataStore.getDataById(tData.ClaimList[i]);
                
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

    /// <summary>
    /// Plays the tween in reverse and hides the panel only when it finishes, through OnCloseEvent.
    /// </summary>
    public void OnCloseButton()
    {
        mTweenScale.onFinished.Clear();
        mTweenScale.onFinished.Add(new EventDelegate(OnCloseEvent));
        mTweenScale.PlayReverse();
    }

    /// <summary>
    /// Notifies the listener before deactivating; deactivating also removes the event handlers
    /// through OnDisable.
    /// </summary>
    public void OnCloseEvent()
    {
        if (ExitEvent != null)
        {
            ExitEvent();
        }
        gameObject.SetActive(false);
    }

    public void OnDeleteButton()
    {
        // The friend's name is coloured yellow and inserted into the localized body text.
        string bodyStr = string.Format(Localization.Get("DeleteFriendContent"), Tools.ChangeColor(mFriendData.FriendInfoData.PlayerName, TextColor.Yellow));

        DlgYesNoUIData tData = new DlgYesNoUIData(OnDelteDlg, Localization.Get("DeleteFriendTitle"), bodyStr, DlgYesNoType.YesNo);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, tData);
    }

    /// <summary>
    /// Only a result of 1 sends the delete request; any other result does nothing.
    /// </summary>
    public void OnDelteDlg(int tResult)
    {
        if (tResult == 1)
        {
            FriendDeleteData.RequestData(mFriendData.FriendInfoData.PlayerId);
        }
    }

    public void OnChatButton()
    {
        ChatPanel.OpenPrivateChat(mFriendData.FriendInfoData.PlayerId, mFriendData.FriendInfoData.PlayerName);
    }

    public void OnJoinButton()
    {
        // Repeats the condition used to enable ApplyGroupButton, so a click that does not meet it
        // sends nothing.
        if (mFriendData.SocietyID > 0 && PlayerDetailData.getCurrent().guildID <= 0)
        {
            SocialityApplyData.RequestApply(mFriendData.SocietyID);
        }
    }

    public void OnFighButton()
    {
        // Stores the friend's id on GameCore before switching to the friend fight map state, so
        // the value is already set when the state change runs.
        GameCore.singleTon().FriendTargetId = mFriendData.FriendInfoData.PlayerId;
        Singleton<GameStateManager>.Instance.changeState(GameStateType.FriendFightBattleMapState);
    }

    /// <summary>
    /// Same checks as the claim group: send limit first, then whether the bag holds stackNumber of
    /// the item; passing both stores the id and asks for confirmation.
    /// </summary>
    public void OnClickItem(int pItemId)
    {
        FriendItemClaimMetadata tMetadata = FriendItemClaimDataStore.getDataById(pItemId);
        FriendViewFriendClaimData tData = Singleton<DataManager>.Instance.getData<FriendViewFriendClaimData>();
        int limitCount = VIPDataStore.getVIPMetadata(VIPDetail.getCurrent().vipLevel).sendItemLimit;
        if(tData.PresentCount >= limitCount)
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
            // The friend id is read from DataManager's FriendViewData, not from mFriendData.
            long tFriendId = Singleton<DataManager>.Instance.getData<FriendViewData>().FriendInfoData.PlayerId;
            List<int> itemIdList = new List<int>();
            itemIdList.Add(mSelectedItemId);
            FriendSendItemData.RequestData(tFriendId, itemIdList);
        }
    }

    /// <summary>
    /// Redraws the send counter and slots from the updated claim data, then shows the success tip.
    /// </summary>
    void FriendSendItemHandle(params object[] args)
    {
        RefreshClaimGroup();

        string messageStr = Localization.Get("SendItemSuccee");
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, messageStr);

    }

    /// <summary>
    /// Disables the apply button after a successful apply, so the same request cannot be sent again
    /// from this panel.
    /// </summary>
    public void SocialityApplyHandle(params object[] args)
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, "Apply Successfull!");
        ApplyGroupButton.isEnabled = false;
    }

    /// <summary>
    /// Both handlers are added here and removed in OnDisable, so they only fire while the panel is
    /// active.
    /// </summary>
    public void OnEnable()
    {
        AddEventHandler(FriendEvent.FriendSendItem.ToString(), FriendSendItemHandle);
        AddEventHandler(SocialityEvent.SocialityApplyRequest.ToString(), SocialityApplyHandle);
    }

    public void OnDisable()
    {
        RemoveEventHandler(FriendEvent.FriendSendItem.ToString(), FriendSendItemHandle);
        RemoveEventHandler(SocialityEvent.SocialityApplyRequest.ToString(), SocialityApplyHandle);
    }
}
