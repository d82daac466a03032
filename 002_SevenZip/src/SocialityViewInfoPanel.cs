/*
 * Shows another guild's public details and lets the player apply to it or cancel an application.
 * OnOpen takes the guild id from args[0], subscribes to the view-info response, opens the wait
 * dialog and sends the request. The response handler closes the wait dialog and fills the panel
 * from the data cached in DataManager. The close, apply and cancel buttons all end by playing the
 * scale tween in reverse and closing the window when it finishes.
 */
using UnityEngine;

public class SocialityViewInfoPanel : UIWindow
{
    public TweenScale mTweenScale;
    public UILabel SocialityNameLable;
    public UILabel SocialityLevelLabel;
    public UILabel SocialityMemberCountLabel;
    public UILabel SocialityScoreLabel;
    public UILabel AnnounceLabel;

    public UITexture MasterIcon;
    public UILabel MasterVIPLabel;
    public UILabel MasterNameLabel;
    public UILabel MasterLevelLabel;
    public UIButton ApplyBtn;
    public UIButton CancelApplyBtn;

    private SocialityViewInfoData mInforData;
    private long mSocialityID;

    protected override void OnOpen(params object[] args)
    {
        // Unboxing needs a boxed long here; an int passed as the argument throws
        // InvalidCastException.
        mSocialityID = (long)args[0];
        // Paired with the removal in OnClose.
        AddEventHandler(SocialityEvent.SocialityViewInfoRequest.ToString(), SocialityViewInfoHandel);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        SocialityViewInfoData.RequestData(mSocialityID);
    }

    protected override void OnClose()
    {
        RemoveEventHandler(SocialityEvent.SocialityViewInfoRequest.ToString(), SocialityViewInfoHandel);
    }

    public void SocialityViewInfoHandel(params object[] args)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
        RefreshPanel();
    }

    public void RefreshPanel(params object[] args)
    {
        // Clears any CloseWindow callback left by OnCloseButton on an earlier showing, which would
        // otherwise close the panel as soon as the opening tween finished.
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
        mInforData = Singleton<DataManager>.Instance.getData<SocialityViewInfoData>();
        SocialityNameLable.text = mInforData.SocialityName;
        SocialityLevelLabel.text = Tools.ToLevelString(mInforData.SocialityLevel);
        // For example, 12 members with room for 30 shows "12/30".
        SocialityMemberCountLabel.text = mInforData.numberCount.ToString() + "/" + mInforData.maxNumberCount;
        SocialityScoreLabel.text = mInforData.SocialityScore.ToString();

        MasterIcon.mainTexture = ResourceLoader.loadHeroIcon(mInforData.masterAvatar);
        MasterVIPLabel.text = "VIP" + mInforData.masterVip;
        MasterNameLabel.text = mInforData.masterName.ToString();
        MasterLevelLabel.text = Tools.ToLevelString(mInforData.masterLevel);
        AnnounceLabel.text = mInforData.SocialityAnnouncement;
        // The id from the response replaces the one passed to OnOpen, and the apply and cancel
        // buttons use the response data.
        mSocialityID = mInforData.SocialityId;

        // applyState 0 shows the apply button, 1 shows the cancel button, and any other value
        // hides both.
        if (mInforData.applyState == 0)
        {
            ApplyBtn.gameObject.SetActive(true);
            CancelApplyBtn.gameObject.SetActive(false);
        }
        else if (mInforData.applyState == 1)
        {
            ApplyBtn.gameObject.SetActive(false);
            CancelApplyBtn.gameObject.SetActive(true);
        }
        else
        {
            ApplyBtn.gameObject.SetActive(false);
            CancelApplyBtn.gameObject.SetActive(false);
        }
    }
    public void OnCloseButton()
    {
        // The callback is added before reversing so CloseWindow runs when the shrink tween ends,
        // not at once.
        mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();
    }

    public void OnApplyBtn()
    {
        // The request is sent only for a positive id; otherwise the button does nothing and the
        // panel stays open.
        if (mInforData.SocialityId > 0)
        {
            SocialityApplyData.RequestApply(mInforData.SocialityId);
            OnCloseButton();
        }
    }

    public void CanceApplyBtn()
    {
        if (mInforData.SocialityId > 0)
        {
            SocialityApplyData.RequestApplyCancel(mInforData.SocialityId);
            OnCloseButton();
        }
    }
}
