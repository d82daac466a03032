/*
 * Drives one experience-item button. A tap spends one item, while a long press previews the gain
 * locally and then sends a single use request. Awake hooks the press event's tick and end
 * callbacks. Each tick grows the step size, checks the bag and the level cap, adds experience to a
 * private copy of the hero card and refreshes the owning UpExpGroup. bSendFlag records whether the
 * release should still send the selected count, and bAllSentFlag limits the send-whole-bag request
 * to one per press.
 */
using UnityEngine;

public class MatExpItem : MonoBehaviour {
    public UILabel Name;
    public UILabel Count;
    public UILabel Limit;
    public UILabel AddExp;
    public UITexture Icon;
    public UISprite Frame;
    public UISprite Mask;
    public PressEvent mPressEvent;

    private int mItemId;
    private int mHeroId;
    private UpExpGroup mExpGroup;
    /// <summary>
    /// True while ticks are previewing gains that still need a request on release; cleared whenever
    /// a tick has already sent one or stopped the press.
    /// </summary>
    private bool bSendFlag = false;
    /// <summary>
    /// Set once the whole bag stack has been requested during a press, and reset on release.
    /// </summary>
    private bool bAllSentFlag = false;
    private HeroCardUnitData mHeroCardUnitData;
    /// <summary>
    /// Preview card that receives the tentative experience during a press, while mHeroCardUnitData
    /// stays as read from HeroCardData.
    /// </summary>
    private HeroCardUnitData pCurrentUnitData;

    private GameObject mPushIconEffPref;
    private GameObject mPushIconEffInstance;

    private ItemMetadata mMetadata;

    private void Awake()
    {
        // Effect attached to the icon on each accepted tick.
        mPushIconEffPref = (GameObject)Resources.Load("UIs/Effect/UIeff/Experience_eff");
        mPressEvent.endEvent = OnEndHandle;
        mPressEvent.tickEvent = OnTickHandle;
    }

    public void OnDisable()
    {
        if(mPushIconEffInstance != null)
        {
            GameObject.Destroy(mPushIconEffInstance);
        }
    }

    public void Init(int itemId, int heroId, UpExpGroup pExpGrop)
    {
        mItemId = itemId;
        mHeroId = heroId;
        mExpGroup = pExpGrop;
        mHeroCardUnitData = HeroCardData.getHeroCardUnitData(heroId);
        CreateTempUnitCard(mHeroCardUnitData);

        mMetadata = ItemDataStore.getItemData(itemId);

        Name.text = Localization.Get(mMetadata.itemNameID.ToString());
        Count.text = "x" + BagData.GetItemCount(itemId);
		// Green when the player's level meets the item's level requirement, red otherwise.
		Limit.text = PlayerDetailData.getCurrent().level >= mMetadata.level ? Tools.ChangeColor("Lv." + mMetadata.level + "+" + Localization.Get("UseAble"), TextColor.Green) : Tools.ChangeColor("Lv." + mMetadata.level + "+" + Localization.Get("UseAble"), TextColor.Red);
		AddExp.text = "+" + mMetadata.useResourceNumberf + "Exp";
        Icon.mainTexture = ResourceLoader.loadItemIcon(mMetadata.itemIcon);
		Frame.spriteName = NounMapper.GetIconFrameSpriteName(mMetadata.colour);
        // The mask covers the item when the bag holds none.
        Mask.gameObject.SetActive(BagData.GetItemCount(itemId) <= 0);
    }

    public void useOne()
    {
        UseHeroItemData.RequestUseBagItemForHero(mItemId, mHeroId, 1);
    }


    private void CreateTempUnitCard(HeroCardUnitData pData)
    {
        // Fields are copied onto a newly constructed card, so preview edits go to that object and
        // not to the card returned by HeroCardData.
        pCurrentUnitData = new HeroCardUnitData(pData.heroBaseData.heroId, false);
        pCurrentUnitData.heroBaseData.heroExp = pData.heroBaseData.heroExp;
        pCurrentUnitData.heroBaseData.heroLevel = pData.heroBaseData.heroLevel;
        pCurrentUnitData.heroBaseData.quality = pData.heroBaseData.quality;
        pCurrentUnitData.heroBaseData.star = pData.heroBaseData.star;
        pCurrentUnitData.heroBaseData.avatarIndex = pData.heroBaseData.avatarIndex;

        pCurrentUnitData.skillLevelData.skill1Level = pData.skillLevelData.skill1Level;
        pCurrentUnitData.skillLevelData.skill2Level = pData.skillLevelData.skill2Level;
        pCurrentUnitData.skillLevelData.skill3Level = pData.skillLevelData.skill3Level;
        pCurrentUnitData.skillLevelData.skill4Level = pData.skillLevelData.skill4Level;
    }

    void OnEndHandle(int mSelectCount)
    {
        bAllSentFlag = false;
        // Sends only when ticks left a pending selection and the count is positive and no more
        // than the bag holds. Ticks that already sent a request have cleared bSendFlag.
        if(bSendFlag && mSelectCount <= BagData.GetItemCount(mMetadata.itemID) && mSelectCount>0)
        {
            UseHeroItemData.RequestUseBagItemForHero(mItemId, mHeroId, mSelectCount);
        }
    }

    void OnTickHandle(int mSelectCount)
    {
        // The step grows with the selected count: 1 below 10, 2 below 30, 5 below 80, then 10.
        if(mSelectCount < 10)
        {
            mPressEvent.SetAddDelta(1);
        }
        else if(mSelectCount < 30)
        {
            mPressEvent.SetAddDelta(2);
        }
        else if(mSelectCount < 80)
        {
            mPressEvent.SetAddDelta(5);
        }
        else
        {
            mPressEvent.SetAddDelta(10);
        }

        int Limitlvl = HeroLevelUpgradeDataStore.getLevelLimit(mHeroCardUnitData.heroBaseData.quality, mHeroCardUnitData.heroBaseData.star);
        // The cap is the lower of the quality-and-star limit and the player level plus 10; a limit
        // of 60 with player level 35 gives 45.
        Limitlvl = Mathf.Min(Limitlvl, PlayerDetailData.getCurrent().level + 10);

        if(BagData.GetItemCount(mItemId) == 0)
        {
            bSendFlag = false;
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("NotEnoughItem"));
            return;
        }

        // Compared against the preview card, so ticks stop having effect once the previewed level
        // reaches the cap.
        if(Limitlvl <= pCurrentUnitData.heroBaseData.heroLevel)
        {
            bSendFlag = false;
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("HeroLevelLimit"));
            return;
        }

        // Selecting the whole stack sends it at once, and bAllSentFlag keeps later ticks of the
        // same press from sending again.
        if(mSelectCount >= BagData.GetItemCount(mItemId))
        {
            bSendFlag = false;
            if(!bAllSentFlag)
            {
                bAllSentFlag = true;
                UseHeroItemData.RequestUseBagItemForHero(mItemId, mHeroId, BagData.GetItemCount(mItemId));
            }
        }
        else
        {
            bSendFlag = true;
            if(mPushIconEffInstance != null)
            {
                Destroy(mPushIconEffInstance);
            }

            mPushIconEffInstance = NGUITools.AddChild(Icon.gameObject, mPushIconEffPref);

            // Shows what would remain; 20 in the bag with 7 selected gives x13.
            Count.text = "x" + (BagData.GetItemCount(mMetadata.itemID) - mSelectCount);

            int tempAdd = 0;
            // Exp per tick follows the same tiers as the step, but with boundaries at <=. Ten
            // selected adds one item's exp, and 15 adds twice that.
            if(mSelectCount <=10)
            {
                tempAdd = mMetadata.useResourceNumberf;
            }
            else if(mSelectCount <= 30)
            {
                tempAdd = 2 * mMetadata.useResourceNumberf;
            }
            else if(mSelectCount <= 80)
            {
                tempAdd = 5 * mMetadata.useResourceNumberf;
            }
            else
            {
                tempAdd = 10 * mMetadata.useResourceNumberf;
            }
            TryAddExp(tempAdd, mSelectCount);
        }
    }

    //预加经验
    void TryAddExp(int addExp, int pSelectCount)
    {
        //增加当前经验
        int curLevelLeftExpBegin;
        // The level before adding is kept so PlayLevelUp can tell whether a level was gained.
        int curLevelBegin = HeroLevelUpgradeDataStore.getLevelAndLeftExpByExp(pCurrentUnitData.heroBaseData.heroExp, pCurrentUnitData.heroBaseData.quality, pCurrentUnitData.heroBaseData.star, out curLevelLeftExpBegin);
        int curLevelLeftRequireExpBegin = HeroLevelUpgradeDataStore.getRequiredExpOfLevel(curLevelBegin);
        pCurrentUnitData.heroBaseData.heroExp += addExp;

        int curLevelLeftExpNow;
        pCurrentUnitData.heroBaseData.heroLevel = HeroLevelUpgradeDataStore.getLevelAndLeftExpByExp(pCurrentUnitData.heroBaseData.heroExp, pCurrentUnitData.heroBaseData.quality, pCurrentUnitData.heroBaseData.star, out curLevelLeftExpNow);
        int curLevelNow = pCurrentUnitData.heroBaseData.heroLevel;
        int curLevelLeftRequireExpNow = HeroLevelUpgradeDataStore.getRequiredExpOfLevel(curLevelNow);

        int levelCap = HeroLevelUpgradeDataStore.getLevelLimit(pCurrentUnitData.heroBaseData.quality, pCurrentUnitData.heroBaseData.star);
        // Reaching the capped level sends the request right away with the current count. bSendFlag
        // is cleared so the release does not send it a second time.
        if(curLevelNow >= Mathf.Min(levelCap, (PlayerDetailData.getCurrent().level + 10)))
        {
            bSendFlag = false;
            UseHeroItemData.RequestUseBagItemForHero(mItemId, mHeroId, pSelectCount);
        }

        PlayLevelUp(curLevelBegin, curLevelNow);
    }

    protected void PlayLevelUp(int beforeLevel, int nowLevel)
    {
        // The group's labels and bar are refreshed from the preview card; the sound and model
        // effect play only when the level changed.
        mExpGroup.RefreshLevel(pCurrentUnitData);

        if (nowLevel != beforeLevel)
        {
            Singleton<SoundManager>.Instance.playEffectSound(EffectSoundType.HeroUpgrade);
            Singleton<ModelInstanceMgr>.Instance.PlayUpLevelEffect(pCurrentUnitData.heroBaseData.heroId);
        }

        // Unlocks are judged on the preview card, whose skill levels get set, so each skill's
        // dialog opens at most once per Init.
        SkillOpenUIData _open = JudegeSkillOpen(pCurrentUnitData);
        if(_open.bSkillOpen)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgSkillOpen, _open);
        }
    }

    /// <summary>
    /// Checks level thresholds 10, 20 and 30 for skills 2, 3 and 4, sets any still-unopened skill
    /// to level 1 on the passed card, and flags that something opened. For example, level 22 with
    /// skills 2 and 3 at 0 sets both to 1 and returns bSkillOpen true.
    /// </summary>
    public static SkillOpenUIData JudegeSkillOpen(HeroCardUnitData pData)
    {
        SkillOpenUIData _mask = new SkillOpenUIData();
        _mask.heroId = pData.heroBaseData.heroId;
        _mask.heroQuality = pData.heroBaseData.quality;
        _mask.heroLevel = pData.heroBaseData.heroLevel;
        _mask.heroStar = pData.heroBaseData.star;
        _mask.heroAvatarIndex = pData.heroBaseData.avatarIndex;
        _mask.bSkillOpen = false;
        if (pData.heroBaseData.heroLevel >= 10 && pData.skillLevelData.skill2Level <= 0)
        {
            pData.skillLevelData.skill2Level = 1;
            _mask.bSkillOpen = true;
        }
        if (pData.heroBaseData.heroLevel >= 20 && pData.skillLevelData.skill3Level <= 0)
        {
            pData.skillLevelData.skill3Level = 1;
            _mask.bSkillOpen = true;
        }
        if (pData.heroBaseData.heroLevel >= 30 && pData.skillLevelData.skill4Level <= 0)
        {
            pData.skillLevelData.skill4Level = 1;
            _mask.bSkillOpen = true;
        }
        return _mask;
    }
}
