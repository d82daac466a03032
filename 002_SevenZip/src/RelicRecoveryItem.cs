/*
 * Shows one hero cell in the recovery view: icon, HP and MP bars, and dead or chess markers
 * derived from the given ratios. It can spawn a rebirth effect, and it forwards shield and chess
 * button presses, with the stored hero ID, to whoever subscribed.
 */
using UnityEngine;

public class RelicRecoveryItem : MonoBehaviour
{
    [SerializeField]
    protected  UIProgressBar hpBar;
    [SerializeField]
    protected  UIProgressBar mpBar;
    [SerializeField]
    protected  GameObject    deadSign;
    [SerializeField]
    protected  GameObject    ChessSign;
    [SerializeField]
    private GameObject       RebirthEffPrefab;
    public     HeroIconItem  heroIcon;

    [HideInInspector]
    public int mHeroId;
    public EventWithOneArg<int> OnUseShieldEvent;
    public EventWithOneArg<int> OnUseChessEvent;

    public void configFormationAdvancedCell(HeroCardUnitData pHeroCardUnitData, float pHpRatio, float pMpRatio)
    {
        mHeroId = pHeroCardUnitData.heroBaseData.heroId;
        HeroMetadata heroMetaData = HeroDataStore.getDataByHeroID(pHeroCardUnitData.heroBaseData.heroId);
        string iconPath = HeroDataStore.getIconOfAvatarIndex(heroMetaData, pHeroCardUnitData.heroBaseData.avatarIndex);
        int star = pHeroCardUnitData.heroBaseData.star;
        int quality = pHeroCardUnitData.heroBaseData.quality;
        int level = pHeroCardUnitData.heroBaseData.heroLevel;
        heroIcon.configHeroIconItem(iconPath, star, quality, level);
        mHeroId = pHeroCardUnitData.heroBaseData.heroId;
        hpBar.value = pHpRatio;
        mpBar.value = pMpRatio;
        // Example: an HP ratio of 0.5 shows only the chess sign, 1 shows neither sign, and 0 or
        // less shows only the dead sign.
        ChessSign.SetActive(pHpRatio > 0f && pHpRatio < 1f);
        deadSign.SetActive(pHpRatio <= 0f);
    }

    public void playRebirthEff()
    {
        if(RebirthEffPrefab != null)
        {
            // Each call adds a new effect instance as a child of this cell.
            NGUITools.AddChild(gameObject, RebirthEffPrefab);
        }
    }

    public void OnUseShieldButton()
    {
        if(OnUseShieldEvent != null)
        {
            // mHeroId is the value set by the last configFormationAdvancedCell. With no
            // subscriber, the press is ignored.
            OnUseShieldEvent(mHeroId);
        }
    }

    public void OnUseChessButton()
    {
        if(OnUseChessEvent != null)
        {
            OnUseChessEvent(mHeroId);
        }
    }
}
