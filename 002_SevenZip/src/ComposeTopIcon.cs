/*
 * Breadcrumb icon for one level of the composition chain: InitIcon stores the item id and its
 * depth, and a click sends both through EventIconClick so the panel can cut the chain back to that
 * depth.
 */
using UnityEngine;
public class ComposeTopIcon : MonoBehaviour
{
    public UISprite PointSprite;
    public ItemIconNormal mItemIcon;
    private int m_depth;
    private int m_equipId;

    public EventWithTwoArgs<int, int> EventIconClick;


    void Awake()
    {
        mItemIcon = ResourceLoader.AddNormalItem(transform,0.7f);
    }

    public void InitIcon(int equipId, int depth)
    {
        m_depth = depth;
        m_equipId = equipId;
        mItemIcon.InitItemIcon(equipId, false);
    }

    public void InitPoint(bool bPoint)
    {
        PointSprite.gameObject.SetActive(bPoint);
    }

    public void OnIconButton()
    {
        if (EventIconClick != null)
        {
            EventIconClick(m_equipId, m_depth);
        }
    }
}
