/*
 * Shows one guild join application and sends an agree or reject request for the applicant's player
 * ID saved by Init. The request can come from the direct buttons or from a yes/no dialog opened by
 * OnClickBtn.
 */
using UnityEngine;

public class SocialityApplyItemPhototype : MonoBehaviour
{

    public UILabel mName;
    public UILabel mPower;
    public UILabel mLev;
    public UILabel mTime;

    /// <summary>
    /// Set by Init. Every request uses it, so Init must run before any button is pressed.
    /// </summary>
    private long mID;
    // Use this for initialization
    public void Init(SocialityApplyItem data)
    {
        mName.text = data.name;
        mPower.text = data.battlePower.ToString();
        mLev.text = data.lev.ToString();
        mID = data.playerID;
        mTime.text = Tools.GetOnlineTime(data.time);
    }

    public void OnClickBtn()
    {

        string text = string.Format(Localization.Get("ApplyContent"), mName.text);
        string title = Localization.Get("ApplyTitle");
        string buttonYesLabel = Localization.Get("Agree");
        string buttonNoLabel = Localization.Get("Refuse");
        // The yes button is labelled agree and the no button refuse, so the dialog's result maps
        // to the two requests in OnDlgResponse.
        DlgYesNoUIData input = new DlgYesNoUIData(OnDlgResponse, title, text, DlgYesNoType.YesNo, buttonYesLabel, buttonNoLabel,true);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, new object[] { input });
    }

    public void OnAgreeBtn()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        SocialityApplyData.RequestApplyAgree(mID);
    }

    public void OnRefuseBtn()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        SocialityApplyData.RequestApplyReject(mID);
    }

    public void OnDlgResponse(int result)
    {
        // 1 agrees and 0 rejects; any other result sends nothing.
        if (result == 1)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
            SocialityApplyData.RequestApplyAgree(mID);
        }
        else if (result == 0)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
            SocialityApplyData.RequestApplyReject(mID);
        }
    }

}
