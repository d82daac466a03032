/*
 * Fills one reward slot of an NGUI widget from a ResourceData entry. By the entry's type it picks
 * the icon, the count text, the frame grade and whether an effect overlay shows. Amount-type
 * entries get a fixed texture and use Value1 as the count. Heroes, items and packages hand icon
 * setup to ItemIconNormal. SetDragScrollView lets the slot pass drags to a scroll view. The item
 * and lottery panels create these slots from a prefab and call InitGiftByResourceData again
 * whenever the data changes, so each case re-sets the widgets it touches on every call.
 */
using System;
using UnityEngine;

public class RechargeActivitiesGift : MonoBehaviour {
    //Icon
    public ItemIconNormal mIcon;
    public UITexture IconSprite;
    //数量
    public UILabel CountLabel;
    //边框
    public UISprite BorderSprite;
    //道具背景框
    public UISprite FrameSprite;
    //Icon特效
    public UISprite EffSprite;

    /// <summary>
    /// Assigned by SetDragScrollView, so that dragging on this slot scrolls that view.
    /// </summary>
    public UIDragScrollView mDragScrollView;

    /// <summary>
    /// 刷新道具数据
    /// </summary>
    /// <param name="pData">道具资源数据</param>
    public void InitGiftByResourceData(ResourceData pData) {
        // Value1 and Value2 mean different things in each case. For Gold, Diamond, Energy, HeroExp
        // and VIPExp, Value1 is the amount. For Hero they are the hero id and the color/frame
        // value. For Item they are the item id and the count. For Package, Value1 is the package
        // id. In the default case, Value2 is the count.
        switch (pData.Type) {
            case ResourceType.Gold:
                IconSprite.mainTexture = ResourceLoader.loadTaskIcon("icon_90100006");
                CountLabel.text = pData.Value1.ToString();
                BorderSprite.gameObject.SetActive(false);
                FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(1);
                // These five amount types all hide the border and the effect and turn off clicking
                // and the mask. They differ only in the texture and in the grade passed to
                // GetIconFrameSpriteName.
                mIcon.SetCanClick(false);
                mIcon.SetMaskSprite(false);
                EffSprite.gameObject.SetActive(false);
                break;
            case ResourceType.Diamond:
                IconSprite.mainTexture = ResourceLoader.loadTaskIcon("icon_90100007");
                CountLabel.text = pData.Value1.ToString();
                BorderSprite.gameObject.SetActive(false);
                FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(3);
                mIcon.SetCanClick(false);
                mIcon.SetMaskSprite(false);
                EffSprite.gameObject.SetActive(false);
                break;
            case ResourceType.Energy:
                IconSprite.mainTexture = ResourceLoader.loadTaskIcon("icon_90100008");
                CountLabel.text = pData.Value1.ToString();
                BorderSprite.gameObject.SetActive(false);
                FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(2);
                mIcon.SetCanClick(false);
                mIcon.SetMaskSprite(false);
                EffSprite.gameObject.SetActive(false);
                break;
            case ResourceType.HeroExp:
                IconSprite.mainTexture = ResourceLoader.loadTaskIcon("icon_90100003");
                CountLabel.text = pData.Value1.ToString();
                BorderSprite.gameObject.SetActive(false);
                FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(2);
                mIcon.SetCanClick(false);
                mIcon.SetMaskSprite(false);
                EffSprite.gameObject.SetActive(false);
                break;
            case ResourceType.VIPExp:
                IconSprite.mainTexture = ResourceLoader.loadTaskIcon("icon_90100010");
                CountLabel.text = pData.Value1.ToString();
                BorderSprite.gameObject.SetActive(false);
                FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(2);
                mIcon.SetCanClick(false);
                mIcon.SetMaskSprite(false);
                EffSprite.gameObject.SetActive(false);
                break;
            case ResourceType.Hero:
                // Value2 drives both the icon color and the frame grade, and the count shown is
                // always 1. This case does not call SetCanClick.
                mIcon.InitHeroIconWithColor(pData.Value1, 1, pData.Value2, true);
                CountLabel.text = 1.ToString();
                BorderSprite.gameObject.SetActive(false);
                FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(pData.Value2);
                mIcon.SetMaskSprite(false);
                EffSprite.gameObject.SetActive(true);
                break;
            case ResourceType.Item:
                // This case sets neither BorderSprite nor FrameSprite and does not call
                // SetCanClick. They stay as InitItemIcon or an earlier call left them.
                mIcon.InitItemIcon(pData.Value1, true);
                CountLabel.text = pData.Value2.ToString();
                // The effect overlay shows only for these five item ids; any other item id hides
                // it.
                bool bHaveScrollBg = pData.Value1 == 20000388 || pData.Value1 == 20000390 ||
                                           pData.Value1 == 20000391 || pData.Value1 == 20000392 ||
                                           pData.Value1 == 20000393;
                EffSprite.gameObject.SetActive(bHaveScrollBg);
                break;
            case ResourceType.Package:
                mIcon.InitPackage(pData.Value1, true);
                FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(3);
                // Assigned after InitPackage, so in this case this texture is the last one written
                // to IconSprite.
                IconSprite.mainTexture = ResourceLoader.loadTaskIcon("icon_ActivitiesPackage");
                CountLabel.text = 1.ToString();
                mIcon.SetMaskSprite(false);
                EffSprite.gameObject.SetActive(true);
                break;
            // Any type not listed above only hides the effect and shows Value2 as the count. Icon,
            // frame and border stay as they were.
            default:
                EffSprite.gameObject.SetActive(false);
                CountLabel.text = pData.Value2.ToString();
                break;
        }
    }

    /// <summary>
    /// Called by the owner after it creates the slot inside a scrolling list.
    /// </summary>
    public void SetDragScrollView(UIScrollView pScrollView) {
        mDragScrollView.scrollView = pScrollView;
    }
}
