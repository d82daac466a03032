using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Treasure shop sheet listing what may drop, one TreasuryItem (item id and count) per entry.
/// </summary>
public class TreasuryMayEarnGroup : MonoBehaviour
{
    public UIGrid mGrid;
    public GameObject mItemPref;

    private List<GameObject> mInstanceList = new List<GameObject>();

    /// <summary>
    /// Item objects are reused between calls; the ones left over are hidden.
    /// </summary>
    public void ShowResultGroup(List<ResourceData> pDropList)
    {
        gameObject.SetActive(true);
        for (int i = mInstanceList.Count; i < pDropList.Count; i++)
        {
            mInstanceList.Add(NGUITools.AddChild(mGrid.gameObject, mItemPref));
        }
        for (int i = 0; i < mInstanceList.Count; i++)
        {
            mInstanceList[i].SetActive(i < pDropList.Count);
            if (i < pDropList.Count)
            {
                // Drops are items: Value1 is the item id and Value2 the count.
                mInstanceList[i].GetComponent<TreasuryItem>().InitItem(pDropList[i].Value1, pDropList[i].Value2);
            }
        }
        mGrid.Reposition();
    }

    public void OnCloseBtn()
    {
        gameObject.SetActive(false);
    }
}
