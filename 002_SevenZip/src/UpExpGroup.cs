/*
 * Panel that shows a hero's level, experience bar and four experience-item buttons, slides in and
 * out with a tween, and applies the server's answer to item use. RefreshGroup reads the hero card
 * and initialises each MatExpItem with this panel, and those items call RefreshLevel while
 * previewing gains. When the use-response event arrives, the handler removes spent items from the
 * bag and takes the server's experience. It then recomputes the level and hands the card to
 * HeroCardData.UpdateHeroCard.
 */
using UnityEngine;

public class UpExpGroup : MonoNotifier
{
	public UILabel				LevelLabel;
	public UILabel				ExpLabel;
	public UISlider				ExpBarSlider;
	public UISprite				MaxSpriteTips;
	public TweenPosition		mTweenPosition;
    public ProgressBarController mProgressController;
    public MatExpItem           Mat1;
    public MatExpItem           Mat2;
    public MatExpItem           Mat3;
    public MatExpItem           Mat4;

    [SerializeField]
    private float playSpeed = 0.3f;
    /// <summary>
    /// Only tracks the open or closed state for callers of IsOpen; the tween and GameObject state
    /// are handled separately.
    /// </summary>
    private bool    bOpen = false;
    private HeroCardUnitData    mUnitData;                      //都是代表当前数据，未炼化

    void Awake()
    {
        // Registered once in Awake, so every use response, whether from a tap or a long press,
        // updates this panel.
        AddEventHandler(BagDataEvent.UseHeroItemResponse.ToString(), UseHeroItemHandle);
    }

    public void OpenGroup(int pHeroId)
    {
        // The duration is applied before the forward tween so the serialized playSpeed takes
        // effect.
        mTweenPosition.duration = playSpeed;

        gameObject.SetActive(true);
        bOpen = true;
        {
            int heroId = pHeroId;
            RefreshGroup(heroId);
        }
        mTweenPosition.PlayForward();
    }

    public void CloseGroup()
    {
        bOpen = false;

        // Only the tween is reversed; the GameObject stays active.
        mTweenPosition.PlayReverse();
    }

    //外部调用
    //Low方法，不要设置成false的时候调用，容易出Bug
    public void SetOpen(bool pOpen)
    {
        bOpen = pOpen;
    }

    public bool IsOpen()
    {
        return bOpen;
    }

    public void RefreshGroup(int heroId, bool updateBar = true)
    {
        mUnitData = HeroCardData.getHeroCardUnitData(heroId);
        //各种限制计算
        int Limitlvl = HeroLevelUpgradeDataStore.getLevelLimit(mUnitData.heroBaseData.quality, mUnitData.heroBaseData.star);
        Limitlvl = Mathf.Min(Limitlvl, PlayerDetailData.getCurrent().level + 10);

        // The label shows the quality-and-star limit, while the max marker below compares against
        // the lower, player-capped limit.
        LevelLabel.text = Tools.ToLevelString(mUnitData.heroBaseData.heroLevel) + "/" + HeroLevelUpgradeDataStore.getLevelLimit(mUnitData.heroBaseData.quality, mUnitData.heroBaseData.star).ToString();
        int allLevelProgressMax = HeroLevelUpgradeDataStore.getRequiredExpOfLevel(mUnitData.heroBaseData.heroLevel);
        int curLevelProgress = 0;
        HeroLevelUpgradeDataStore.getLevelAndLeftExpByExp(mUnitData.heroBaseData.heroExp, mUnitData.heroBaseData.quality, mUnitData.heroBaseData.star, out curLevelProgress);
        if (updateBar)
        {
            // The fill is progress within the current level, so 150 of 600 exp gives 0.25; passing
            // updateBar false leaves the bar as it is.
            ExpBarSlider.value = ((float)curLevelProgress) / allLevelProgressMax;
        }
        MaxSpriteTips.gameObject.SetActive(mUnitData.heroBaseData.heroLevel == Limitlvl ? true : false);
        ExpLabel.text = curLevelProgress.ToString() + "/" + allLevelProgressMax.ToString();

        // Each button is reinitialised with this panel so its preview can call RefreshLevel.
        Mat1.Init(20000212, heroId, this);
        Mat2.Init(20000268, heroId, this);
        Mat3.Init(20000269, heroId, this);
        Mat4.Init(20000270, heroId, this);
    }

    public void useOneBook(string pIndexStr)
    {
        // The index arrives as text. Values other than 0 to 3 use no item but still play the model
        // effect.
        int pIndex = int.Parse(pIndexStr);

        if(pIndex == 0)
        {
            Mat1.useOne();
        }
        else if(pIndex == 1)
        {
            Mat2.useOne();
        }
        else if(pIndex == 2)
        {
            Mat3.useOne();
        }
        else if(pIndex == 3)
        {
            Mat4.useOne();
        }

        Singleton<ModelInstanceMgr>.Instance.PlayUpLevelEffect(mUnitData.heroBaseData.heroId);
    }


    void UseHeroItemHandle(params object[] args)
    {
        UseHeroItemData receiveData = Singleton<DataManager>.Instance.getData<UseHeroItemData>();
        // Spent items from the response's cost list are removed from the bag before the hero data
        // is updated.
        foreach(ItemData item in receiveData.costItemList)
        {
            BagData.RemoveItem(item.ToBagItemData());
        }
        //更新经验以后，自动计算一次等级
        mUnitData.heroBaseData.heroExp = receiveData.heroExp;
        {//算一次等级
            int curLevelLeftExpNow;
            mUnitData.heroBaseData.heroLevel = HeroLevelUpgradeDataStore.getLevelAndLeftExpByExp(mUnitData.heroBaseData.heroExp, mUnitData.heroBaseData.quality, mUnitData.heroBaseData.star, out curLevelLeftExpNow);
        }
        RefreshLevel(mUnitData);

        // The updated card is handed to HeroCardData.UpdateHeroCard, whose result decides whether
        // the skill unlock dialog opens.
        SkillOpenUIData _open = HeroCardData.UpdateHeroCard(mUnitData);
        if(_open.bSkillOpen)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgSkillOpen, _open);
        }
    }

    //低等级刷新
    public void RefreshLevel(HeroCardUnitData pData)
    {
        //各种限制计算
        int Limitlvl = HeroLevelUpgradeDataStore.getLevelLimit(pData.heroBaseData.quality, pData.heroBaseData.star);
        LevelLabel.text = Tools.ToLevelString(pData.heroBaseData.heroLevel) + "/" + Limitlvl.ToString();
        // Here the marker uses the quality-and-star limit with >=, unlike RefreshGroup.
        MaxSpriteTips.gameObject.SetActive(pData.heroBaseData.heroLevel >= Limitlvl);

        int allLevelProgressMax = HeroLevelUpgradeDataStore.getRequiredExpOfLevel(pData.heroBaseData.heroLevel);
        int curLevelProgress = 0;
        HeroLevelUpgradeDataStore.getLevelAndLeftExpByExp(pData.heroBaseData.heroExp, pData.heroBaseData.quality, pData.heroBaseData.star, out curLevelProgress);
        ExpLabel.text = curLevelProgress.ToString() + "/" + allLevelProgressMax.ToString();
        ExpBarSlider.value = ((float)curLevelProgress) / allLevelProgressMax;

        // Listeners receive the new level and this limit.
        NotifyManager.RaiseEvent(HeroDataEvent.HeroLevelChange.ToString(), pData.heroBaseData.heroLevel, Limitlvl);
    }
}
