/*
 * Builds one icon in the recharge-activities list from an activity id and reports the id through
 * chooseEvent when its toggle is switched on. InitActivityIcon reads the activity record from one
 * of two data stores, chosen by the id. It then shows either a hero avatar with a glow or a
 * type-based sprite with its glow, sets the localized title, and prefixes the GameObject name with
 * a letter taken from the record's sort index. Start must have run for toggle changes to reach
 * chooseEvent.
 */
using UnityEngine;
using System;

public class ActivitiesIcon : MonoBehaviour
{
    public UILabel ActivitiesName;
    public UISprite RedPoint;
    public UISprite HighMask;
    public UISprite NormalSprite;
    public UISprite HeroMask;
    public UITexture HeroIcon;
    public UIToggle mToggle;

    /// <summary>
    /// Raised with mActivityId when this icon's toggle becomes checked.
    /// </summary>
    public event EventWithOneArg<int> chooseEvent;
    void Start()
    {
        // Registers the handler on the NGUI toggle, so choice events only flow after Start has
        // run.
        mToggle.onChange.Add(new EventDelegate(OnToggleValueChange));
    }

    void OnToggleValueChange()
    {
        // UIToggle.current is the toggle whose change is being dispatched. The handler fires only
        // when that toggle is this icon's own toggle and it has just turned on, not when it turns
        // off.
        if (UIToggle.current.value && chooseEvent != null && mToggle == UIToggle.current)
        {
            chooseEvent(mActivityId);
        }
    }

    /// <summary>
    /// Stays -1 until InitActivityIcon is called, so a choice before initialisation reports -1.
    /// </summary>
    private int mActivityId = -1;
    public void InitActivityIcon(int pActivityIdD)
    {
        mActivityId = pActivityIdD;

        // Ids below 20 are read from RechargeActivitiesDataStore and all others from
        // RechargeActivitiesNewDataStore. Only the second lookup is checked for null.
        if (pActivityIdD < 20)
        {
            RechargeActivitiesMetadata tData = RechargeActivitiesDataStore.getDataByID(pActivityIdD);

            // A positive heroId selects the avatar look, and the type sprite is hidden. Otherwise
            // the giftType sprite is shown and the hero mask is hidden.
            bool IsHero = tData.heroId > 0;
            if (IsHero)
            {
                SetAvatarIcon(tData.heroId, tData.avatarIndex);
            }
            else
            {
                SetNormalSprite((RechargeActivitiesType)tData.giftType);
            }


            NormalSprite.gameObject.SetActive(!IsHero);
            HeroMask.gameObject.SetActive(IsHero);
            NormalSprite.MakePixelPerfect();
            HighMask.MakePixelPerfect();
            ActivitiesName.text = Localization.Get(tData.activitiesNameID.ToString());

            // The sort index is turned into a character code offset by 64, so 1 gives 'A', 2 gives
            // 'B' and 3 gives 'C'. That letter is then put in front of the existing object name,
            // and each call adds another letter.
            char tSortIndex = System.Convert.ToChar(tData.sortIndex + 64);
            gameObject.name = tSortIndex.ToString() + gameObject.name;
        }
        else
        {
            RechargeActivitiesNewMetadata tData = RechargeActivitiesNewDataStore.getDataByID(pActivityIdD);
            if (tData != null)
            {
                bool IsHero = tData.heroId > 0;
                if (IsHero)
                {
                    SetAvatarIcon(tData.heroId, tData.avatarIndex);
                }
                else
                {
                    SetNormalSprite((RechargeActivitiesType)tData.giftType);
                }


                NormalSprite.gameObject.SetActive(!IsHero);
                HeroMask.gameObject.SetActive(IsHero);
                NormalSprite.MakePixelPerfect();
                HighMask.MakePixelPerfect();
                ActivitiesName.text = Localization.Get(tData.activitiesNameID.ToString());

                char tSortIndex = System.Convert.ToChar(tData.sortIndex + 64);
                gameObject.name = tSortIndex.ToString() + gameObject.name;
            }

        }
    }

    public void ShowRedPoint(bool bShow)
    {
        RedPoint.gameObject.SetActive(bShow);
    }

    private void SetNormalSprite(RechargeActivitiesType pType) 
    {
        NormalSprite.spriteName = GetActivitiesIconByType(pType);
        // The glow sprite name is the icon name plus the "_faguang" suffix. It is drawn one depth
        // below the icon so it sits behind it.
        HighMask.spriteName = GetActivitiesIconByType(pType) + "_faguang";
        HighMask.depth = NormalSprite.depth - 1;
    }

    private void SetAvatarIcon(int pHeroId, int pAvatarIndex) 
    {
        HeroMetadata tHData = HeroDataStore.getDataByHeroID(pHeroId);

        string tStrIcon = string.Empty;

        // pAvatarIndex is 1-based. With an avatarList of 3 entries, index 3 reads avatarList[2],
        // while 0 or 4 falls back to the icon for avatar index 0.
        if (pAvatarIndex > tHData.avatarList.Length || pAvatarIndex <= 0)
        {
            tStrIcon = HeroDataStore.getIconOfAvatarIndex(tHData, 0);
        }
        else
        {
            HeroAvatarMetadata tAvatarData = HeroAvatarDataStore.getDataByAvatarID(tHData.avatarList[pAvatarIndex - 1]);
            if (tAvatarData != null)
            {
                tStrIcon = tAvatarData.heroIcon;
            }
        }

        HeroIcon.mainTexture = ResourceLoader.loadHeroIcon(tStrIcon);

        // For heroes the glow is drawn one depth above the hero mask and uses a fixed sprite,
        // unlike the type glow in SetNormalSprite.
        HighMask.depth = HeroMask.depth +  1;
        HighMask.spriteName = "libao_aersasifaguang";
        HighMask.MakePixelPerfect();
    }

    private string GetActivitiesIconByType(RechargeActivitiesType pType)
    {
        string pStrIcon = string.Empty;
        switch (pType)
        {
            case RechargeActivitiesType.FirstRecharge:
                pStrIcon = string.Empty;
                break;
            case RechargeActivitiesType.Level:
                pStrIcon = string.Empty;
                break;
            case RechargeActivitiesType.Weekly:
                pStrIcon = string.Empty;
                break;
            case RechargeActivitiesType.Vip:
                pStrIcon = "libao_vip";
                break;
            case RechargeActivitiesType.RechargeLimit:
                pStrIcon = "libao_chongzhixianshi";
                break;
            case RechargeActivitiesType.ConsumeLimit:
                pStrIcon = "libao_xiaofeixianshi";
                break;
            case RechargeActivitiesType.Lottery:
                pStrIcon = "libao_choujiang";
                break;
            case RechargeActivitiesType.AmountLimit:
                pStrIcon = "libao_xianliang";
                break;
            case RechargeActivitiesType.Arthas:
                pStrIcon = string.Empty;
                break;
            case RechargeActivitiesType.VipBuy:
                pStrIcon = "libao_vipgift";
                break;
            case RechargeActivitiesType.LevelUpdate:
                pStrIcon = "libao_dengji";
                break;
            case RechargeActivitiesType.DailyRecharge:
                pStrIcon = string.Empty;
                break;
            case RechargeActivitiesType.InviteCode:
                pStrIcon = "libao_dengji";
                break;

            default:
                pStrIcon = "libao_dengji";
                break;
        }

        return pStrIcon;
    }
}
