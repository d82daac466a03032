/*
 * One row of a friend request. InitItem shows the applicant's name, VIP level, level, combat value
 * and hero icon. Each button passes the stored FriendId to the callback the owning group assigned,
 * and does nothing when no callback is set.
 */
using UnityEngine;
public class FriendApplyItem : MonoBehaviour
{
    public UITexture Icon;
    public UILabel NameLabel;
    public UILabel VIPLabel;
    public UILabel LevelLabel;
    public UILabel CombatLabel;

    public EventWithOneArg<long> AgreeEvent;
    public EventWithOneArg<long> RefuseEvent;
    public EventWithOneArg<long> ViewEvent;

    public BaseFriendData mDate;

    void Awake()
    {
        // Gives mDate a value before InitItem runs.
        mDate = new BaseFriendData();
    }

    public void InitItem(BaseFriendData tData)
    {
        mDate = tData;
        NameLabel.text = mDate.Name;
        VIPLabel.text = "VIP" + mDate.VIPLevel;
        LevelLabel.text = Tools.ToLevelString(mDate.Level);
        CombatLabel.text = mDate.Combat.ToString();
        Icon.mainTexture = ResourceLoader.loadHeroIcon(tData.Avatar);
    }

    public void OnAgreeButton()
    {
        if(AgreeEvent != null)
        {
            AgreeEvent(mDate.FriendId);
        }
    }

    public void OnRefuseButton()
    {
        if(RefuseEvent != null)
        {
            RefuseEvent(mDate.FriendId);
        }
    }

    public void OnViewButton()
    {
        if(ViewEvent != null)
        {
            ViewEvent(mDate.FriendId);
        }
    }
}
