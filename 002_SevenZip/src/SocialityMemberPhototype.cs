/*
 * One row of the member list. Init stores the member data, picks the frame sprite by whether the
 * row is the current player, and fills the labels and icon. SetJob writes the job both into the
 * stored data and into the career label, so appoint results can update a row in place. Clicking
 * another member's row opens SocialityMemberTipsWnd with that player's ID and job.
 */
using UnityEngine;

public class SocialityMemberPhototype : MonoBehaviour
{
    public UILabel mLevel;
    public UILabel mName;
    public UILabel mContribute;
    public UILabel mPower;
    public UILabel mTime;
    public UILabel mCareer;
    public UITexture mIcon;
    public UISprite mFrame;

    private event EventWithNoArgs mNotifyEvent;
    private SocialityMemberInfoData mData;
    private bool mbIsSelf;

    public void Init(SocialityMemberInfoData info)
    {
        mData = info;
        if (PlayerDetailData.getCurrent().playerID == mData.playerID)
        {
            mFrame.spriteName = "tongyong_touminghui02";
            mbIsSelf = true;
        }
        else
        {
            mFrame.spriteName = "tujian_background_kapai02";
            mbIsSelf = false;
        }

        SetJob(info.jobID);

        mLevel.text = Tools.ToLevelString(mData.lev);
        mName.text = mData.name;
        mContribute.text = mData.historyContribute.ToString();
        mPower.text = mData.battlePower.ToString();
        mTime.text = Tools.GetOnlineTime(mData.time);
        mIcon.mainTexture = ResourceLoader.loadHeroIcon(mData.playerAvatar);

    }

    /// <summary>
    /// Returns 0 before Init, so an uninitialised row matches only a member ID of 0.
    /// </summary>
    public long GetID()
    {
        if (mData != null)
        {
            return mData.playerID;
        }

        return 0;
    }

    /// <summary>
    /// Needs Init to have run, because it writes into mData. Job 0 shows the member text, 1 shows
    /// the elder text, and any other value shows the chief text.
    /// </summary>
    public void SetJob(int jobID)
    {
        mData.jobID = jobID;
        if (mData.jobID == 0)
        {
            mCareer.text = Localization.Get("CareerMember");
        }
        else if (mData.jobID == 1)
        {
            mCareer.text = Localization.Get("CareerElder");
        }
        else
        {
            mCareer.text = Localization.Get("CareerChief");
        }
    }
    /// <summary>
    /// The viewer's own row opens nothing.
    /// </summary>
    public void OnClick()
    {
        if (!mbIsSelf&&mData != null)
              UIWindowManager.Instance.OpenWindow(WindowID.SocialityMemberTipsWnd, mData.playerID, mData.jobID);
    }
}
