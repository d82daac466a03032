/*
 * Drives one gift tab at the top of an activity page. InitItem stores the gift id, picks an icon
 * sprite and a glow background by activity type, fills the localized caption, and tunes the scale
 * and the pulse range of the background's TweenScale. The owner toggles the glow with SetSelected
 * and the red dot with ShowPoint. OnButtonEvent passes the stored gift id to whoever assigned
 * EventWithGiftID.
 */
using UnityEngine;

public class ActivitiesTopGiftItem : MonoBehaviour 
{
    public UISprite IconSprite;
    public UISprite IconBGSrpite;
    public UILabel TextLabel;
    public UISprite PointSprite;

    /// <summary>
    /// A plain delegate field, not an event, so the owner assigns it directly. Assigning it
    /// replaces any earlier handler.
    /// </summary>
    public EventWithOneArg<int> EventWithGiftID;

    /// <summary>
    /// Stays 0 until InitItem runs, so a click before that reports gift id 0.
    /// </summary>
    private int mGiftId = 0;
   

    public void InitItem(RechargeActivitiesType tTpye, RechargeActivitiesItemMetadata tMetadata) 
    {
        mGiftId = tMetadata.giftId;
        IconSprite.spriteName = GetIconSpriteByType(tTpye);
        IconBGSrpite.spriteName = GetBGIconSpriteByType(tTpye);
        IconSprite.MakePixelPerfect();
        IconBGSrpite.MakePixelPerfect();
        // For the two cumulative types the localized name is used as a format string, and
        // requireAttribute fills its {0} slot. Other types show the name unchanged.
        if (tTpye == RechargeActivitiesType.CommonTotalConsume || tTpye == RechargeActivitiesType.CommonTotalRecharge)
        {
            TextLabel.text = string.Format(Localization.Get(tMetadata.giftNameID.ToString()), tMetadata.requireAttribute);
        }
        else { TextLabel.text = Localization.Get(tMetadata.giftNameID.ToString()); }
        PointSprite.gameObject.SetActive(false);

        // Weekly items are drawn at 0.95 scale, and every other type at full scale.
        IconSprite.transform.localScale = tTpye == RechargeActivitiesType.Weekly ? new Vector3(0.95f, 0.95f, 0.95f) : Vector3.one;
        IconBGSrpite.transform.localScale = tTpye == RechargeActivitiesType.Weekly ? new Vector3(0.95f, 0.95f, 0.95f) : Vector3.one;

        // The background must carry a TweenScale component. The pulse runs from 0.95 to 0.97 for
        // Weekly, and from 1 to 1.02 for other types, so it starts from the scale set just above.
        TweenScale tTween = IconBGSrpite.GetComponent<TweenScale>();
        tTween.from = tTpye == RechargeActivitiesType.Weekly ? new Vector3(0.95f, 0.95f, 0.95f) : Vector3.one;
        tTween.to = tTpye == RechargeActivitiesType.Weekly ? new Vector3(0.97f, 0.97f, 0.97f) : new Vector3(1.02f, 1.02f, 1.02f);
    }

    public void SetSelected(bool bSelected)
    {
        // Selection is shown only by enabling or disabling the glow background.
        IconBGSrpite.gameObject.SetActive(bSelected);
    }

    public void SetOpen(bool bOpen) 
    {

    }

    public void ShowPoint(bool bShow) 
    {
        PointSprite.gameObject.SetActive(bShow);
    }

    public string GetIconSpriteByType(RechargeActivitiesType tTpye) 
    {
        string tIconStrinig = string.Empty;
        // Level and Weekly share a sprite with the default, so unlisted types look like Level
        // items.
        switch (tTpye)
        {
            
            case RechargeActivitiesType.Level:
                tIconStrinig = "libao_dengji";
                break;
            case RechargeActivitiesType.Weekly:
                tIconStrinig = "libao_dengji";
                break;
            case RechargeActivitiesType.ConsumeLimit:
                tIconStrinig = "libao_xiaofeixianshi";
                break;
            case RechargeActivitiesType.RechargeLimit:
                tIconStrinig = "libao_chongzhixianshi";
                break;
            case RechargeActivitiesType.Vip:
                tIconStrinig = "libao_vip";
                break;
            case RechargeActivitiesType.FirstRecharge:
                tIconStrinig = "libao_shouchong";
                break;

			case RechargeActivitiesType.AmountLimit:
                tIconStrinig = "libao_xianliang";
                break;
			case RechargeActivitiesType.Lottery:
                tIconStrinig = "libao_choujiang";
                break;


            default:
                tIconStrinig = "libao_dengji";
            break;            
        }
        return tIconStrinig;
    }

    public string GetBGIconSpriteByType(RechargeActivitiesType tTpye)
    {
        string tIconStrinig = string.Empty;
        // Covers the same types as GetIconSpriteByType, each with its "_faguang" glow variant.
        // Keep both switches in step when adding a type.
        switch (tTpye)
        {
           
            case RechargeActivitiesType.Level:
            case RechargeActivitiesType.Weekly:
                tIconStrinig = "libao_dengji_faguang";
                break;
            case RechargeActivitiesType.ConsumeLimit:
                tIconStrinig = "libao_xiaofeixianshi_faguang";
                break;
            case RechargeActivitiesType.RechargeLimit:
                tIconStrinig = "libao_chongzhixianshi_faguang";
                break;
            case RechargeActivitiesType.Vip:
                tIconStrinig = "libao_vip_faguang";
                break;
            case RechargeActivitiesType.FirstRecharge:
                tIconStrinig = "libao_shouchong_faguang";
                break;

			case RechargeActivitiesType.AmountLimit:
                tIconStrinig = "libao_xianliang_faguang";
                break;
			case RechargeActivitiesType.Lottery:
                tIconStrinig = "libao_choujiang_faguang";
                break;

            default:
                tIconStrinig = "libao_dengji_faguang";
                break;
        }
        return tIconStrinig;
    }

    #region 事件处理
    public void OnButtonEvent()
    {
        if (EventWithGiftID != null) { EventWithGiftID(mGiftId); }
    }
    #endregion
}
