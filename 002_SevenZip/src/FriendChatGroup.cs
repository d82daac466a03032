/*
 * Composes a private message to the friend currently held in FriendViewData. Opening clears the
 * input and shows the full character budget. Sending opens a wait dialog and requests the send.
 * The FriendSendMsg notification then closes the group with its reverse tween and shows a success
 * tip.
 */
using UnityEngine;

public class FriendChatGroup : MonoNotifier
{
    public const int TotalLength = 140;
    public UIInput mInputContent;
    public TweenScale mTweenScale;
    public UIPanel mPanel;
    public UIPanel mScrollPanel;

    public UILabel LeftTextLength;

    public EventWithNoArgs ExitEvent;

    public void ShowGroup(bool bShow)
    {
        gameObject.SetActive(bShow);
    }

    public void OpenGroup()
    {
        mInputContent.value = string.Empty;
        mTweenScale.onFinished.Clear();
        OnCountLabel();
        mTweenScale.PlayForward();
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

    public void OnCountLabel()
    {
        // Remaining characters are TotalLength minus the input length, so 25 typed characters show
        // 115. The count goes below zero if the input is longer than 140.
        int leftText = TotalLength - mInputContent.value.Length;
        LeftTextLength.text = string.Format(Localization.Get("LeftContentLength"),leftText);
    }

    public void OnSendButton()
    {
        long tID = Singleton<DataManager>.Instance.getData<FriendViewData>().FriendInfoData.PlayerId;
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        FriendSendMsgData.RequestData(tID, mInputContent.value);
    }

    void OnEnable()
    {
        AddEventHandler(FriendEvent.FriendSendMsg.ToString(), SendMsgHandle);
    }

    void OnDisable()
    {
        RemoveEventHandler(FriendEvent.FriendSendMsg.ToString(), SendMsgHandle);
    }

    void SendMsgHandle(params object[] args)
    {
        OnCloseButton();
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { Localization.Get("SendMsgSuccee") });
    }
}
