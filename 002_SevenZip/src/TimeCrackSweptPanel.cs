/*
 * Shows the result of a sweep. The data class copies the earned resources into its own list.
 * OnOpen adds up gold and diamonds for the two labels and queues the items, and a coroutine then
 * adds one grid cell per item every 0.2 seconds. The close button destroys the spawned cells and
 * hides the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeCrackSweptUIData
{
    public List<ResourceData> EarnResourceList;
    
    public TimeCrackSweptUIData(List<ResourceData> tResourceList)
    {
        
        // A new list is filled, so later changes to the caller's list do not alter this data.
        EarnResourceList = new List<ResourceData>();
        EarnResourceList.AddRange(tResourceList);
        
    }
}

public class TimeCrackSweptPanel : MonoBehaviour
{

    /// <summary>
    /// 颗粒
    /// </summary>
    public GameObject ItemPrefab;
    public UIPanel mPanel;
    public UIPanel mScrollPanel;
    public UIScrollView mScrollView;
    public UIGrid mGrid;
    /// <summary>
    /// 显示
    /// </summary>
    public UILabel CoinNumLabel;
    public UILabel DiamondNumLabel;



    /// <summary>
    /// 数据
    /// </summary>
    TimeCrackSweptUIData tUIData;

    /// <summary>
    /// 显示获得的货币
    /// </summary>
    private int GainCoinNum;
    private int GainDiamondNum;
    private List<ResourceData> GainItemList;
    private List<GameObject> mInstanceList;

    

    /// <summary>
    /// Totals and lists are rebuilt on every opening. Gold and diamond Value1 amounts are summed,
    /// item entries are queued for the animation, and any other resource type is dropped.
    /// </summary>
    public void OnOpen(TimeCrackSweptUIData pUIData)
    {

        this.gameObject.SetActive(true);

        tUIData = pUIData;
        mInstanceList = new List<GameObject>();
        GainItemList = new List<ResourceData>();

        GainCoinNum = 0;
        GainDiamondNum = 0;

        //分析获得的资源
        foreach (var data in tUIData.EarnResourceList)
        {
            if (data.Type == ResourceType.Gold)
            {
                GainCoinNum += data.Value1;
            }
            else if (data.Type == ResourceType.Diamond)
            {
                GainDiamondNum += data.Value1;
            }
            else if (data.Type == ResourceType.Item)
            {
                GainItemList.Add(data);
            }
        }

        //显示
        CoinNumLabel.text = GainCoinNum.ToString();
        DiamondNumLabel.text = GainDiamondNum.ToString();
        // The scroll view and grid are reset before any cell is added, so the new cells start from
        // the top.
        mScrollView.ResetPosition();
        mGrid.Reposition();
        StartCoroutine("PlayItemAnimation");        
    }

    /// <summary>
    /// Started by name, so it can be found by that string. Three items appear at about 0, 0.2 and
    /// 0.4 seconds, and the grid is repositioned after each one.
    /// </summary>
    private IEnumerator PlayItemAnimation()
    {
        foreach (var tData in GainItemList)
        {
            GameObject tObject = NGUITools.AddChild(mGrid.gameObject, ItemPrefab);
            UISweptItem tItem = tObject.GetComponent<UISweptItem>();
            tItem.SetItem(tData.Value1, tData.Value2);
            mGrid.Reposition();
            mInstanceList.Add(tObject);
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// Only cells recorded in mInstanceList are destroyed; the list is then emptied and the panel
    /// hidden.
    /// </summary>
    public void OnCloseButton()
    {
        foreach (var tObject in mInstanceList)
        {
            GameObject.Destroy(tObject);
        }
        mInstanceList.Clear();

        this.gameObject.SetActive(false);
    }
}
