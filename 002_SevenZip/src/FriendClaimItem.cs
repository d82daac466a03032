/*
 * One claimable item in the ask grid. InitItemIcon shows the icon and count and clears the claimed
 * marker, a click passes the stored item id to SelectEvent, and SetBeClaimed turns the marker on
 * or off.
 */
using UnityEngine;

public class FriendClaimItem : MonoBehaviour
{
    public ItemIconNormal mItemIcon;
    public UILabel mItemCount;
    public GameObject BeClaimedObj;
    public EventWithOneArg<int> SelectEvent;

    [HideInInspector]
    public int mItemId;

    public void InitItemIcon(int pItemId, int pItemCount)
    {
        mItemId = pItemId;
        mItemIcon.InitItemIcon(pItemId, false);
        mItemCount.text = pItemCount.ToString();
        BeClaimedObj.SetActive(false);
    }

    public void OnItemSelect()
    {
        if(SelectEvent != null)
        {
            SelectEvent(mItemId);
        }
    }

    public void SetBeClaimed(bool bClaimed)
    {
        BeClaimedObj.SetActive(bClaimed);
    }
}
