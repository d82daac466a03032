/*
 * Shows one page-indicator sprite per page under a UIGrid and highlights the current page. Sprites
 * are instantiated from a prefab loaded in Awake and kept in a dictionary keyed by page index.
 * SetPageTip only creates the missing sprites and hides the extra ones.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 页面提示
/// </summary>
public class PagePoint : MonoBehaviour
{
    public UIGrid PageGrid = null;
    private GameObject mPagePref = null;            //页面提示控件预设
    private Dictionary<int, UISprite > mPageInstanceList = null;

    void Awake()
    {
        mPagePref = (GameObject)Resources.Load("UIs/Others/PageTips");
        
        mPageInstanceList = new Dictionary<int, UISprite>();
    }

    public void SetPageTip(int currentPage, int totalPage)
    {
        int count = mPageInstanceList.Count;

        // Instances are only ever added. Going from 5 pages to 3 keeps all 5 sprites and hides
        // indices 3 and 4.
        if (count < totalPage)
        {
            for (int page = count; page < totalPage; page++)
            {
                GameObject pageGo = NGUITools.AddChild(PageGrid.gameObject, mPagePref);
                mPageInstanceList.Add(page, pageGo.GetComponent<UISprite>());
            }
        }

        for (int i = 0; i < mPageInstanceList.Count; i++)
        {
            if (i < totalPage)
            {
                mPageInstanceList[i].gameObject.SetActive(true);
                mPageInstanceList[i].spriteName = (i == currentPage) ? "tongyong_yemian02" : "tongyong_yemian01";
            }
            else
            {
                mPageInstanceList[i].gameObject.SetActive(false);
            }
        }
        PageGrid.Reposition();
    }
}
