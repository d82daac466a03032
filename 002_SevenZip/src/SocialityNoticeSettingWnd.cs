/*
 * Edits a notice text. Showing the window scales it in and fills the input from the stored data
 * when present. Confirming rejects empty text with a tip dialog; otherwise it sends the modify
 * request, opens a wait dialog and closes through the same reverse tween as the close button.
 */
using UnityEngine;

public class SocialityNoticeSettingWnd : MonoBehaviour {

    public TweenScale mTweenScale;
    public UIInput    mInput;

    public void OnShow()
    {
        // Cleared first, so when no data is found the input is empty rather than keeping text from
        // an earlier edit.
        mInput.value = string.Empty;
        gameObject.SetActive(true);
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();

        var data = Singleton<DataManager>.Instance.getData<SocialityInfoData>();
        if(data != null)
        {
            mInput.value = data.notice;
        }
    }

    public void OnClickClosePanel()
    {
        mTweenScale.onFinished.Clear();
        mTweenScale.AddOnFinished(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();
    }

    public void OnClickConfirm()
    {
        if (string.IsNullOrEmpty(mInput.value))
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("InputSociatyNotice"));
            return;
        }

        SocialityInfoData.RequestModifyNotice(mInput.value);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);

        OnClickClosePanel();
    }

    private void CloseWindow()
    {
        gameObject.SetActive(false);
    }
}
