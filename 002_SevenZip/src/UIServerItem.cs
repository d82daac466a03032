/*
 * Shows one server in the login lists: SetGameServer writes the zone number, zone word and
 * state-coloured name, sets status text, colour and sprite from the server type, and keeps id and
 * accessibility; click raises clickEvent with the id only for accessible servers.
 */
using UnityEngine;

public class UIServerItem : MonoBehaviour
{
    public UILabel nameLabel;

    public UILabel statusLabel;

    public UISprite StatuSprite;

    int mServerId;

    bool accessible = true;

    public event EventWithOneArg<int> clickEvent;

    public void SetGameServer(GameServer server)
    {
        // Pads the zone number to three digits: 7 becomes "007", 1234 stays "1234".
        string tIndex = string.Format("{0:D" + 3 + "}", server.zoneID);
        string name = tIndex + " " + Localization.Get("Zone") + "  ";
        name += Tools.ChangeColor(server.servername, NounMapper.GetServerStateTextColor(server.type));
        nameLabel.text = name;
        statusLabel.text = Localization.Get(server.type.ToString());
        statusLabel.color = NounMapper.GetServerStateColor(server.type);

        StatuSprite.gameObject.SetActive(true);
        StatuSprite.spriteName = NounMapper.GetServerStateSprite(server.type);

        accessible = server.accessible;
        mServerId = server.serverID;
    }

    public void click()
    {
        if (!accessible)
        {
            return;
        }

        if (clickEvent != null)
        {
            clickEvent(mServerId);
        }
    }

}
