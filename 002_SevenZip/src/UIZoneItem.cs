/*
 * Keeps an area id with its display name from Init and passes that id to clickEvent subscribers on
 * Click, doing nothing when there are none.
 */
using UnityEngine;

public class UIZoneItem : MonoBehaviour
{

    public UILabel ZoneLabel;

    int mZoneId;

    public event EventWithOneArg<int> clickEvent;

    public void Init(int pAeraId)
    {
        mZoneId = pAeraId;
        ZoneLabel.text = ServerDataParser.getAeraString(pAeraId);
    }

    public void Click()
    {
        if (clickEvent != null)
        {
            clickEvent(mZoneId);
        }
    }
}
