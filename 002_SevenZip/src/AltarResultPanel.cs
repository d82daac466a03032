/*
 * Plays the reveal of an altar draw's results inside the scene effect that it receives. showResult
 * attaches to that scene's effect manager and calls RefreshPanel. RefreshPanel fills in the cost
 * and button text, clears earlier icons, resets the counters, and schedules the first InstanceNew
 * three seconds later. InstanceNew forms a chain of timed steps over altarResourceList. An item
 * adds an icon and schedules the next step, while a hero shows a model and waits for the OK
 * button. CloseHeroCard then removes the model, adds the hero's icon and continues the chain. At
 * the end the over button appears, and OnAgainButton repeats the altar screen's currency checks
 * before requesting another draw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AltarResultPanel : MonoNotifier
{
    [SerializeField]
    private GameObject shareButton;

    [SerializeField]
    private GameObject shareButtonEff;

    /// <summary>
    /// The reveal timings, all in seconds: mIntervalTime is the gap between steps,
    /// mNewItemAlphaTime is the fade time and also the delay before an icon moves,
    /// mNewItemPositionTime is the move time, and mModelShowTime is how long a hero model stays
    /// before OK appears.
    /// </summary>
    public float mIntervalTime = 0.5f;
    public float mNewItemAlphaTime = 0.5f;
    public float mNewItemPositionTime = 0.3f;
    public float mModelShowTime = 3f;

    public UIGrid mGrid;

    public UISprite MoneyType;
    public UILabel MoneyLabel;
    public UILabel ButtonLabel;

    public GameObject mTitleObj;
    public UISprite RewardSprite;

    public GameObject HeroOkButton;
    public UILabel HeroNameLabel;
    public UISprite RatrySprite;
    public UILabel RatryLabel;

    public TweenAlpha tCardTweenAlpha;

    public GameObject overButton;

    public AltarHeroCard mAltarHeroCard;

    private UseAltarData m_useAltarData;
    /// <summary>
    /// The result entry being revealed. ShowOKButton, ShowOwnCard and CloseHeroCard read it after a
    /// delay, so it must still match the hero shown at that point.
    /// </summary>
    private AltarResourceData mCurrentInstanceAltarData;

    /// <summary>
    /// The icons created for the current draw. ClearObj destroys them before each new reveal and on
    /// close.
    /// </summary>
    private List<GameObject> InstanceList;

    private AltarEffMgr mAltarEffMgr;

    private GameObject mScene;

    /// <summary>
    /// Called by OnOKButton. The altar screen subscribes to this event to bring its buttons back.
    /// </summary>
    public EventWithNoArgs OnOkButtonEvent;

    /// <summary>
    /// mNameIndex names the icons from 100 upwards, and these names stay three digits long for up
    /// to 900 icons. mInstanceIndex is the position of the next result in altarResourceList.
    /// </summary>
    private int mNameIndex;
    private int mInstanceIndex;

    private GameObject mItemPref;

    public void Init()
    {
        InstanceList = new List<GameObject>();
        mItemPref = Resources.Load("UIs/Altar/AltarItemIcon") as GameObject;

        // The share button appears when function 57 is open. Its highlight shows until the player
        // has shared, and ShareFinishHandler rechecks it on each player detail event while the
        // panel is enabled.
        shareButton.SetActive(FunctionDataStore.isFunctionOpen(57));
        shareButtonEff.SetActive(!PlayerDetailData.getCurrent().hasShared);

        RewardSprite.MakePixelPerfect();
    }

    private void OnEnable()
    {
        AddEventHandler(PlayerDataEvent.PlayerDetailEvent.ToString(), ShareFinishHandler);
    }
    private void OnDisable()
    {
        RemoveEventHandler(PlayerDataEvent.PlayerDetailEvent.ToString(), ShareFinishHandler);
    }

    private void ShareFinishHandler(params object[] args)
    {
        shareButtonEff.SetActive(!PlayerDetailData.getCurrent().hasShared);
    }

    //显示界面
    public void showResult(GameObject mScencePref)
    {
        mScene = mScencePref;
        // The scene passed in must carry an AltarEffMgr, because every effect, and every hero
        // model created or destroyed, goes through it.
        mAltarEffMgr = mScene.GetComponent<AltarEffMgr>();
        this.gameObject.SetActive(true);
        RefreshPanel();
    }

    public void RefreshPanel()
    {

        // The altar that was just used decides the cost icon, the amount and the "again" button
        // text. If no metadata is found, these keep their old values.
        AltarMetadata tAltarMetadtata = AltarDataStore.getAltarMetadata(UseAltarData.CurrentUseAltarId);
        m_useAltarData = Singleton<DataManager>.Instance.getData<UseAltarData>();
        if (tAltarMetadtata != null)
        {
            MoneyLabel.text = tAltarMetadtata.moneyNumber.ToString();
            MoneyType.spriteName = NounMapper.GetMoneyTypeName((ResourceType)tAltarMetadtata.moneyType);
            MoneyType.MakePixelPerfect();
            ButtonLabel.text = tAltarMetadtata.altarExplain;
        }

        // Removes the previous draw's icons and hides the buttons and the title, so a repeated
        // draw starts from an empty grid.
        ClearObj();

        HeroOkButton.gameObject.SetActive(false);
        HeroNameLabel.gameObject.SetActive(false);
        mTitleObj.SetActive(false);
        overButton.SetActive(false);

        mNameIndex = 100;
        mInstanceIndex = 0;

        mAltarEffMgr.PlayUseEffect();
        // The first result appears three seconds after the use effect starts. Every later step is
        // chained with Invoke.
        Invoke("InstanceNew", 3f);
    }

    private void InstanceNew()
    {
        SetTitle();
        if (mInstanceIndex < m_useAltarData.altarResourceList.Count)
        {
            Singleton<SoundManager>.Instance.playerUISound(UISoundType.OpenChest);
            mCurrentInstanceAltarData = m_useAltarData.altarResourceList[mInstanceIndex];
            // An entry whose transform is 1 is shown as a hero through PlayAnim, using heroId.
            // Other entries go through InstanceItem, which reads earnResoursList[0].
            if (mCurrentInstanceAltarData.transform != 1)
            {
                InstanceItem();
            }
            else
            {
                PlayAnim();
            }
        }
        else 
        {
            // All results have been shown, so the over button appears and the open-treasure guide
            // is checked.
            overButton.SetActive(true);
            Singleton<GuideManager>.Instance.CheckGuide(GuideTirggerType.OpenTreasure, true);
        }
    }

    private void InstanceItem()
    {
        if (mInstanceIndex < m_useAltarData.altarResourceList.Count)
        {
            // Only the first earned resource of an entry is revealed. An item adds an icon,
            // advances the index and schedules the next step. A hero does not advance the index
            // here; the chain pauses until CloseHeroCard calls InstanceHero.
            ResourceData tResourceData = mCurrentInstanceAltarData.earnResoursList[0];
            if (tResourceData.Type == ResourceType.Item)
            {
                mAltarEffMgr.PlayGetItemEff();
                GameObject mItemObj = NGUITools.AddChild(mGrid.gameObject, mItemPref);
                mItemObj.name = mNameIndex.ToString();
                InstanceList.Add(mItemObj);
                mItemObj.GetComponent<AltarItemIcon>().InitIcon(tResourceData, mInstanceIndex, mCurrentInstanceAltarData.transform);

                mItemObj.GetComponent<TweenAlpha>().duration = mNewItemAlphaTime;
                mItemObj.GetComponent<TweenPosition>().delay = mNewItemAlphaTime;
                mItemObj.GetComponent<TweenPosition>().duration = mNewItemPositionTime;
                mNameIndex++;
                mInstanceIndex++;
                Invoke("InstanceNew", mIntervalTime);
            }
            else if (tResourceData.Type == ResourceType.Hero)
            {
                //显示头像弹出文字
                mTitleObj.SetActive(false);
                mAltarEffMgr.PlayGetHeroEff();
                int tModelId = HeroDataStore.getModelIdOfAvatarIndex(HeroDataStore.getDataByHeroID(tResourceData.Value1), 0);
                mAltarEffMgr.CreateHeroModel(tModelId);
                Invoke("ShowOKButton", mModelShowTime);
            }

        }
    }
    /// <summary>
    /// Resumes the chain after a hero card closes. It adds the hero's icon, built from heroId and
    /// color when transform is 1 or else from the entry's first resource, then advances the index
    /// and schedules the next step.
    /// </summary>
    private void InstanceHero()
    {
        if (UseAltarData.CurrentUseAltarId == 1 || UseAltarData.CurrentUseAltarId == 3)
        {
            mTitleObj.SetActive(false);
        }

        if (mInstanceIndex < m_useAltarData.altarResourceList.Count)
        {
            GameObject mItemObj = NGUITools.AddChild(mGrid.gameObject, mItemPref);
            mItemObj.name = mNameIndex.ToString();
            InstanceList.Add(mItemObj);
            ResourceData tResourceData = new ResourceData();
            if (mCurrentInstanceAltarData.transform == 1)
            {
                tResourceData.Type = ResourceType.Hero;
                tResourceData.Value1 = mCurrentInstanceAltarData.heroId;
                tResourceData.Value2 = mCurrentInstanceAltarData.color;
            }
            else
            {
                tResourceData = mCurrentInstanceAltarData.earnResoursList[0];
            }
            mItemObj.GetComponent<AltarItemIcon>().InitIcon(tResourceData, mInstanceIndex, mCurrentInstanceAltarData.transform);
            mItemObj.GetComponent<TweenAlpha>().duration = mNewItemAlphaTime;
            mItemObj.GetComponent<TweenPosition>().delay = mNewItemAlphaTime;
            mItemObj.GetComponent<TweenPosition>().duration = mNewItemPositionTime;
            mNameIndex++;
            mInstanceIndex++;
            Invoke("InstanceNew", mIntervalTime);
        }
    }

    private void SetTitle()
    {
        mTitleObj.SetActive(true);
        // Altars 2 and 4 place the title at (-360, -130), while altars 1 and 3 place it at (0,
        // 200). Any other ID leaves the title where it was.
        if (UseAltarData.CurrentUseAltarId == 2 || UseAltarData.CurrentUseAltarId == 4)
        {
            mTitleObj.transform.localPosition = new Vector3(-360f, -130f, 0f);
        }
        else if (UseAltarData.CurrentUseAltarId == 1 || UseAltarData.CurrentUseAltarId == 3)
        {
            mTitleObj.transform.localPosition = new Vector3(0f, 200f, 0f);
        }
    }




    /// <summary>
    /// Used for entries whose transform is 1. It shows the hero model, and after mModelShowTime
    /// both the OK button and the owned-hero card appear.
    /// </summary>
    public void PlayAnim()
    {
        mAltarEffMgr.PlayGetHeroEff();
        int tModelId = HeroDataStore.getModelIdOfAvatarIndex(HeroDataStore.getDataByHeroID(mCurrentInstanceAltarData.heroId), 0);
        mAltarEffMgr.CreateHeroModel(tModelId);
        Invoke("ShowOKButton", mModelShowTime);

        if (mCurrentInstanceAltarData.transform == 1)
        {
            Invoke("ShowOwnCard", mModelShowTime);
        }

    }

    public void ShowOKButton()
    {
        Singleton<GuideManager>.Instance.CheckGuide(GuideTirggerType.OpenTreasureBefore, true);
        HeroOkButton.gameObject.SetActive(true);
        HeroNameLabel.gameObject.SetActive(true);

        HeroMetadata tHeroMetadata=null;
        // This picks the same hero source as InstanceItem and PlayAnim: heroId when transform is
        // 1, otherwise the first resource's Value1. If no metadata is found, the name and rarity
        // widgets keep their previous contents.
        if(mCurrentInstanceAltarData.transform == 1 )
        {
            tHeroMetadata = HeroDataStore.getDataByHeroID(mCurrentInstanceAltarData.heroId);
        }
        else
        {
            tHeroMetadata = HeroDataStore.getDataByHeroID(mCurrentInstanceAltarData.earnResoursList[0].Value1);
        }

        if (tHeroMetadata != null)
        {
            HeroNameLabel.text = HeroDataStore.getNameOfAvatarIndex(tHeroMetadata, 0);
            RatryLabel.text = NounMapper.GetAllRarityText(tHeroMetadata.heroRarity);
            RatryLabel.color = NounMapper.GetRarityTextColor(tHeroMetadata.heroRarity);
            RatrySprite.spriteName = NounMapper.GetRarity1SpriteName(tHeroMetadata.heroRarity);
        }

    }




    public void ShowOwnCard()
    {
        mAltarHeroCard.ShowCard(mCurrentInstanceAltarData);
    }

    public void CloseHeroCard()
    {
        HeroOkButton.gameObject.SetActive(false);
        HeroNameLabel.gameObject.SetActive(false);

        // Works out the hero ID the same way as ShowOKButton, so that DestroyHeroModel receives
        // the model ID (avatar index 0) that CreateHeroModel was given.
        int tInstanceHeroId = 0;
        if(mCurrentInstanceAltarData.transform == 1  )
        {
            tInstanceHeroId = mCurrentInstanceAltarData.heroId;
        }
        else
        {
            tInstanceHeroId = mCurrentInstanceAltarData.earnResoursList[0].Value1;
        }
        int tModelId = HeroDataStore.getModelIdOfAvatarIndex(HeroDataStore.getDataByHeroID(tInstanceHeroId), 0);
        mAltarEffMgr.DestroyHeroModel(tModelId);

        mAltarHeroCard.CloseCard();
        // Continues the reveal chain after the hero.
        InstanceHero();
        

    }

    private void ClearObj()
    {
        foreach (GameObject item in InstanceList)
        {
            Destroy(item);
        }
        // Clearing the list after destroying its objects keeps destroyed references out of the
        // next ClearObj.
        InstanceList.Clear();
    }

    public void OnClose()
    {
        ClearObj();
        // Called by the altar screen after the OK event, once it has restored its own buttons.
        this.gameObject.SetActive(false);
    }

    public void OnOKButton()
    {
        if (OnOkButtonEvent != null)
        {
            OnOkButtonEvent();
        }
    }

    public void OnAgainButton()
    {
        // Repeats the altar screen's click checks for the altar just used. On success the request
        // is sent, and the altar screen's use response handler calls showResult again, which
        // restarts the reveal.
        int altarId = UseAltarData.CurrentUseAltarId;
        AltarMetadata tAltarMetadata = AltarDataStore.getAltarMetadata(altarId);
        OpenAltarData pOpenAltarData = Singleton<DataManager>.Instance.getData<OpenAltarData>();

        switch (altarId)
        {
            case 1:
                {
                    if (pOpenAltarData.AltarData.goldFreeTime > 0)
                    {
                        if (PlayerDetailData.getCurrent().gold < tAltarMetadata.moneyNumber)
                        {
                            //条数不足
                            string tips = "";
                            bool b = FunctionDataStore.isFunctionOpen(23, PlayerDetailData.getCurrent().level, out tips);
                            if (!b)
                            {
                                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("NotEnoughMoney"));
                                return;
                            }
                            else
                            {
                                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.BuyCoinPanel);
                                return;
                            }

                        }
                    }
                    else if (pOpenAltarData.AltarData.goldFreeCount <= 0)
                    {
                        if (PlayerDetailData.getCurrent().gold < tAltarMetadata.moneyNumber)
                        {
                            //次数不足
                            string tips = "";
                            bool b = FunctionDataStore.isFunctionOpen(23, PlayerDetailData.getCurrent().level, out tips);
                            if (!b)
                            {
                                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("NotEnoughMoney"));
                                return;
                            }
                            else
                            {
                                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.BuyCoinPanel);
                                return;
                            }

                        }
                    }
                    break;
                }
            case 2:
                {
                    if (PlayerDetailData.getCurrent().gold < tAltarMetadata.moneyNumber)
                    {
                        //条数不足
                        string tips = "";
                        bool b = FunctionDataStore.isFunctionOpen(23, PlayerDetailData.getCurrent().level, out tips);
                        if (!b)
                        {
                            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("NotEnoughMoney"));
                            return;
                        }
                        else
                        {
                            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.BuyCoinPanel);
                            return;
                        }

                    }
                    break;
                }
            case 3:
                {
                    if (tAltarMetadata.altarID == 3)
                    {
                        if (pOpenAltarData.AltarData.diamondFreeTime > 0 && PlayerDetailData.getCurrent().diamond < tAltarMetadata.moneyNumber)
                        {
                            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.VipSystem, 1);
                            return;
                        }
                    }
                    break;
                }
            case 4:
                {
                    if (PlayerDetailData.getCurrent().diamond < tAltarMetadata.moneyNumber)
                    {
                        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.VipSystem, 1);
                        return;
                    }
                    break;
                }

        }

        Singleton<SoundManager>.Instance.playerUISound(UISoundType.Click);
        UseAltarData.RequestUseAltarData(altarId);

        //再次抽取请求
    }

    /// <summary>
    /// 分享请求
    /// </summary>
    public void OnShareButton()
    {
        // Opens the share dialog with the localized text whose key is share content 8's
        // shareTextID.
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipShare, Localization.Get(ShareContentDataStore.getDataByShareContentID(8).shareTextID.ToString()));
    }

}
