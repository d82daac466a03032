/*
 * A single row of the sociality list. Init fills its labels from a SocialityListItem, and each
 * call resets the button mode because rows are reused across pages. When needApply is positive,
 * the button toggles between applying and cancelling by this row's id. When it is not, a click
 * opens a yes/no dialog and sends an apply request only after result 1. SocialityList calls
 * SetBtnState to update the label once the server reports the apply result.
 */
using UnityEngine;


public class SocialityListItemPhototype : MonoBehaviour
{
    public UILabel rank;       //排名
    public UILabel name;       //名字
    public UILabel level;     //等级
    public UILabel member;
    public UILabel chief;   //会长
    public UISprite Back;
    public GameObject btn;
    public UILabel btnName;
    /// <summary>
    /// Id of the shown entry. OnClickApply and OnDlgResponse send it, and SocialityList matches it
    /// against allianceId.
    /// </summary>
    private long nSocialityID = 0;
    private bool applyState = false;       //是否已申请
    /// <summary>
    /// False only for entries whose needApply is not positive. Those go through the confirmation
    /// dialog instead of the apply/cancel toggle.
    /// </summary>
    private bool bNeedApplty = false;   //是否需要申请

    public void Init(SocialityListItem item, bool hasGroup)
    {
        // The button is hidden when the player already has a group, so the label logic below only
        // runs when it is shown.
        btn.SetActive(!hasGroup);

        rank.text = item.rank.ToString();
        name.text = item.name;
        level.text = item.lev.ToString();

        member.text = item.curMemberCnt.ToString() + "/" + item.maxMemberCnt.ToString();

        chief.text = item.presidentName;

        nSocialityID = item.id;
        Back.spriteName = item.isSelected ? "tongyong_touminghui02" : "tujian_background_kapai02";

        applyState = item.applyState;
        // Reset to true on every Init so that a reused row does not keep the direct-entry mode of
        // the entry it showed before.
        bNeedApplty = true;

        if (!hasGroup)
        {
            if (item.needApply > 0)
            {
                SetBtnState(applyState);
            }
            else
            {
                bNeedApplty = false;
                btnName.text = Localization.Get("EnterSociaty");
            }
        }
    }
    
    public long GetSociatyID()
    {
        return nSocialityID;
    }

    public void SetBtnState(bool isApply)
    {
        applyState = isApply;

        if (!applyState)
        {
            btnName.text = Localization.Get("SociatyApply");
        }
        else
        {
            btnName.text = Localization.Get("CancelApply");
        }
    }

    public void HideApply(bool isVisible)
    {
        btn.SetActive(isVisible);
    }

    public void OnClickApply()
    {
        // Direct-entry rows ask for confirmation first. OnDlgResponse then sends a normal apply
        // request.
        if(!bNeedApplty)
        {
            QueryForEnter();
            return;
        }

        // Sends the opposite of the current state: apply when not yet applied, cancel otherwise.
        if (!applyState)
        {
            SocialityApplyData.RequestApply(nSocialityID);
        }
        else
        {
            SocialityApplyData.RequestApplyCancel(nSocialityID);
        }

        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
    }

    //是否加入
    private void QueryForEnter()
    {
        var body = Localization.Get("SureEnterSociaty");

        var data = new DlgYesNoUIData(OnDlgResponse, null, body, DlgYesNoType.YesNo, string.Empty, string.Empty, true);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, data);
    }

    public void OnDlgResponse(int result)
    {
        if (result == 1)
        {
            SocialityApplyData.RequestApply(nSocialityID);
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        }
    }
}
