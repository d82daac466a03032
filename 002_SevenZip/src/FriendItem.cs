/*
 * One row in the friend list: fills the avatar, name, VIP, level, combat and last-online labels
 * from a FriendData and shows whether energy was already given to, or can be received from, that
 * friend. Clicks on the row and on the give and get buttons are forwarded, with the friend's id,
 * to whatever handler the owning list assigned.
 */
using UnityEngine;

public class FriendItem : MonoBehaviour
{
    public UITexture Icon;
    public UILabel NameLabel;
    public UILabel VIPLabel;
    public UILabel LevelLabel;
    public UILabel CombatLabel;
    public UILabel OnlineLabel;

    public EventWithOneArg<long> MoreEvent;
    public EventWithOneArg<long> GiveEvent;
    public EventWithOneArg<long> GetEvent;

    public UIButton GiveEneryButton;
    public UILabel GiveEnergyLable;
    public UIButton GetEnergyButton;
    public UILabel GetEnergyLabel;

    /// <summary>
    /// Kept so the click handlers and the list's event handlers can look up FriendId and Name.
    /// </summary>
    public FriendData mDate;

    public void InitItem(FriendData tData)
    {
        mDate = tData;

        Icon.mainTexture = ResourceLoader.loadHeroIcon(mDate.BaseData.Avatar);
        NameLabel.text = mDate.BaseData.Name;
        VIPLabel.text = "VIP" + mDate.BaseData.VIPLevel.ToString();
        LevelLabel.text = Tools.ToLevelString(mDate.BaseData.Level);
        CombatLabel.text = mDate.BaseData.Combat.ToString();
        OnlineLabel.text = Tools.GetOnlineTime(mDate.LastOnlineTime);
        LevelLabel.text = Tools.ToLevelString(mDate.BaseData.Level);

        // A flag counts as set only when it equals 1; a set Present disables the give button, and
        // a set BePresent enables the get button.
        SetGiveEnergyState(mDate.Present == 1);
        SetGetEnergyState(mDate.BePresent == 1);

    }

    /// <summary>
    /// Once given, the button is disabled and its label turns grey; otherwise it is enabled with a
    /// yellow label.
    /// </summary>
    public void SetGiveEnergyState(bool bGave)
    {
        GiveEneryButton.isEnabled = !bGave;
        GiveEnergyLable.text = bGave ? Localization.Get("SentEnergy") : Localization.Get("SendEnergy");
        GiveEnergyLable.color = bGave ? new Color(0.7490196f, 0.7490196f, 0.7490196f) : Color.yellow;
    }

    /// <summary>
    /// Inverse of the give state: the button is enabled and yellow only while bGot is true, and the
    /// label text never changes.
    /// </summary>
    public void SetGetEnergyState(bool bGot)
    {
        GetEnergyButton.isEnabled = bGot;
        GetEnergyLabel.text = Localization.Get("ReceiveEnergy");
        GetEnergyLabel.color = bGot ? Color.yellow : new Color(0.7490196f, 0.7490196f, 0.7490196f);
    }

    /// <summary>
    /// Does nothing if no handler has been assigned.
    /// </summary>
    public void OnClickItem()
    {
        if (MoreEvent != null)
        {
            MoreEvent(mDate.BaseData.FriendId);
        }
    }

    public void OnGiveButton()
    {
        if (GiveEvent != null)
        {
            GiveEvent(mDate.BaseData.FriendId);
        }
    }
    
    public void OnGetButton()
    {
        if (GetEvent != null)
        {
            GetEvent(mDate.BaseData.FriendId);
        }
    }
}
