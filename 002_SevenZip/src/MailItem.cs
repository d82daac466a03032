/*
 * Displays one mail entry's title, sender, read state and a marker for pending attachments, and
 * raises ClickItemEvent with the mail id when pressed. Init must run first, since the click reads
 * the stored mail data.
 */
using UnityEngine;

public class MailItem : MonoBehaviour
{
    public UISprite BGSprite;
    public UISprite IconSprite;
    public UILabel NameLabel;
    public UILabel SenderLabel;
    public UILabel UnReadLabel;
    public UISprite AttachmentSprite;

    [HideInInspector]
    public EventWithOneArg<long> ClickItemEvent;
    private MailData mMailData;

    public void Init(MailData tMailData)
    {
        mMailData = tMailData;

        NameLabel.text = tMailData.Title;
        SenderLabel.text = Localization.Get("Sender") + ": " + tMailData.SenderName;
        // The attachment marker shows only when the mail has attachments that are still
        // unreceived. The enum values are compared as ints.
        bool tAttactive = tMailData.Attachments.Count != 0 && (int)tMailData.Received == (int)MailReceiveState.UnReceived;
        AttachmentSprite.gameObject.SetActive(tAttactive);
        // A mail in the Readed state gets a brown label and the faded background and icon; every
        // other state is shown as unread in green.
        UnReadLabel.text = ((int)tMailData.Readed == (int)MailReadState.Readed) ? Tools.ChangeColor(Localization.Get("Readed"), TextColor.Brown) : Tools.ChangeColor(Localization.Get("UnRead"), TextColor.Green);
        BGSprite.spriteName = (int)tMailData.Readed == (int)MailReadState.Readed ? "tongyong_touminghui02" : "tujian_background_kapai02";
        IconSprite.spriteName = (int)tMailData.Readed == (int)MailReadState.Readed ? "youjian_icon02" : "youjian_icon01";
    }

    public void OnItemButton()
    {
        if (ClickItemEvent != null)
        {
            // Passes only the mail id; the listener has to look the mail up again.
            ClickItemEvent(mMailData.MailId);
        }
    }
}
