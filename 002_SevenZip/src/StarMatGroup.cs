/*
 * Star-up material panel for one hero. OpenGroup slides the panel in, turns the shard toggle on,
 * fills the panel through RefreshGroup and adds a player detail handler; CloseGroup slides it out
 * and removes that same handler. RefreshGroup reads the cost row for the hero's quality and star,
 * shows the gold cost and enables the button through bAllMatOK. It also fills a pool of slots:
 * slot 0 for hero shards, slot 1 for item 20000207, and later slots for the row's items.
 * OnUpdateStar checks the star cap and gold, then a yes/no dialog leads to the request, which
 * carries the toggle as 1 or 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StarMatGroup : MonoNotifier
{
    public HeroStarUpCostMetadata mCostMetadata;
    public UIGrid mGrid;
    public GameObject mUpdateStarItemPref;
    public UIButton mUpdateStarButton;
    public UILabel NeedMonetLabel;
    public TweenPosition mTweenPosition;

    /// <summary>
    /// Set only by OpenGroup, CloseGroup and SetOpen; IsOpen reports it.
    /// </summary>
    private bool bOpen;
    private int mHeroId = 0;
    List<GameObject> mInstanceList = new List<GameObject>();
    private HeroCardUnitData mHeroCardUnitData;
    [SerializeField]
    private float playSpeed = 0.3f;

    public UIToggle DebrisSelectToggle;
    public HeroIconView Before;
    public HeroIconView After;
    public GameObject FlagObject;

    public void OpenGroup(int pHeroId)
    {
        mTweenPosition.duration = playSpeed;
        gameObject.SetActive(true);
        mHeroId = pHeroId;
        bOpen = true;
        mTweenPosition.PlayForward();
        DebrisSelectToggle.gameObject.SetActive(true);
        DebrisSelectToggle.value = true;
        // The flag sits at x -50 when the toggle is on and at x 50 when it is off; RefreshGroup
        // and OnToggleChange repeat this rule.
        FlagObject.transform.localPosition = DebrisSelectToggle.value ? new Vector3(-50, 133, 0) : new Vector3(50, 133, 0);
        RefreshGroup(mHeroId);
        AddEventHandler(PlayerDataEvent.PlayerDetailEvent.ToString(), PlayerDetailHandle);
    }

    public void CloseGroup()
    {
        bOpen = false;
        mTweenPosition.PlayReverse();
        DebrisSelectToggle.gameObject.SetActive(false);
        RemoveEventHandler(PlayerDataEvent.PlayerDetailEvent.ToString(), PlayerDetailHandle);
    }

    public void SetOpen(bool pOpen)
    {
        bOpen = pOpen;
    }

    public bool IsOpen()
    {
        return bOpen;
    }

    public void RefreshGroup(int heroId)
    {
        mHeroId = heroId;
        mHeroCardUnitData = HeroCardData.getHeroCardUnitData(mHeroId);
        int iColor = 0;
        int border = 0;
        // The first out value, kept in border, keys the cost table together with the current star.
        Tools.getColorAndBorder((int)mHeroCardUnitData.heroBaseData.quality,out border,out iColor);
        mCostMetadata = HeroStarUpCostDataStore.getMetadata(border, mHeroCardUnitData.heroBaseData.star);
        HeroMetadata heroMeta = HeroDataStore.getDataByHeroID(mHeroCardUnitData.heroBaseData.heroId);
        // Without a cost row the method stops here, so the gold label, button, slots and hero
        // icons keep their previous values.
        if (mCostMetadata == null)
            return;
        HeroStarUpCostMetadata costMate = HeroStarUpCostDataStore.getMetadata(border,
                                                                              mHeroCardUnitData.heroBaseData.star);
        // Gold shows green when the player holds at least the cost and red otherwise.
        NeedMonetLabel.text = (PlayerDetailData.getCurrent().gold >= costMate.goldCost ? Tools.ChangeColor(costMate.goldCost.ToString(),TextColor.Green) : Tools.ChangeColor(costMate.goldCost.ToString(), TextColor.Red));
        mUpdateStarButton.isEnabled = bAllMatOK();
        // Two fixed slots come before the table items; for example, three item ids need five
        // slots.
        int needItemCount = mCostMetadata.itemIDs.Length + 2;//添加一个 Soul + 万能碎片
        // The pool only grows. Missing slots are instantiated under the grid, and surplus ones are
        // hidden and kept for later refreshes.
        if (mInstanceList.Count < needItemCount)
        {
            for (int i = mInstanceList.Count; i < needItemCount; i++)
            {
                GameObject ins = NGUITools.AddChild(mGrid.gameObject, mUpdateStarItemPref);
                mInstanceList.Add(ins);
            }          
        }
        else
        {
            for (int i = needItemCount; i < mInstanceList.Count; i++)
            {   //减去多出来的父框
                mInstanceList[i].gameObject.SetActive(false);
            }  
        }
        for (int i = 0; i < needItemCount; i++)
        {
            if (mInstanceList.Count < i)
                break;
            mInstanceList[i].gameObject.SetActive(true);
            // Slot 0 shows the hero's own shards against debrisCost.
            if (i == 0)//第一添加碎片
            {
                UpdateStarMatItem item = mInstanceList[i].gameObject.GetComponent<UpdateStarMatItem>();
                item.InitDebris(mHeroId, mCostMetadata.debrisCost);
                item.ClickEvent = OnClickMatButton;
            }
            else if (i == 1)
            {
                int heroDebrisId = HeroDataStore.getDataByHeroID(heroId).heroDebrisID;
                int ownHeroDebrisCount = BagData.GetItemCount(heroDebrisId);
                
                UpdateStarMatItem item2 = mInstanceList[i].gameObject.GetComponent<UpdateStarMatItem>();
                item2.InitUniverDebris(ownHeroDebrisCount, mCostMetadata.debrisCost,DebrisSelectToggle.value);
                item2.ClickEvent = OnClickMatButton;
            }
            else
            {
                UpdateStarMatItem item2 = mInstanceList[i].gameObject.GetComponent<UpdateStarMatItem>();
                item2.Init(mCostMetadata.itemIDs[i - 2], mCostMetadata.itemNumber[i - 2]);
                item2.ClickEvent = OnClickMatButton;
            }
        }
        FlagObject.transform.localPosition = DebrisSelectToggle.value ? new Vector3(-50, 133, 0) : new Vector3(50, 133, 0);
        // Reposition after showing and hiding slots so the grid lays them out again.
        mGrid.Reposition();
        Before.configHeroIconItem(HeroDataStore.getIconOfAvatarIndex(heroMeta, mHeroCardUnitData.heroBaseData.avatarIndex), mHeroCardUnitData.heroBaseData.star, mHeroCardUnitData.heroBaseData.quality, mHeroCardUnitData.heroBaseData.heroLevel);
        // The preview differs from the before icon only by one extra star.
        After.configHeroIconItem(HeroDataStore.getIconOfAvatarIndex(heroMeta, mHeroCardUnitData.heroBaseData.avatarIndex), mHeroCardUnitData.heroBaseData.star + 1, mHeroCardUnitData.heroBaseData.quality, mHeroCardUnitData.heroBaseData.heroLevel);
    }

    public void OnUpdateStar()
    {
        int border, iColor;
        Tools.getColorAndBorder((int)mHeroCardUnitData.heroBaseData.quality, out border, out iColor);
        HeroStarUpCostMetadata costMate = HeroStarUpCostDataStore.getMetadata(border,
                                                                              mHeroCardUnitData.heroBaseData.star);
        // Quality 0 or star 3 is treated as the star cap and only shows the StarFull tip.
        if (mHeroCardUnitData.heroBaseData.quality == 0 || mHeroCardUnitData.heroBaseData.star == 3)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { Localization.Get("StarFull") });
        }
        else if (costMate.goldCost > Singleton<DataManager>.Instance.getData<PlayerDetailData>().gold)
        {
            string contemt = string.Format(Localization.Get("TotalNeedMoney"), Tools.ChangeColor(costMate.goldCost.ToString(), TextColor.Red));
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { contemt });
        }
        else
        {
            DlgYesNoUIData param = new DlgYesNoUIData(OnDialogClick, Localization.Get("UpdateStarTitle"), Localization.Get("UpdateStarContent"), DlgYesNoType.YesNo, string.Empty, string.Empty);
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, new object[] { param });
        }
    }

    public void OnDialogClick(int result)
    {
        // 1 is the yes answer; the toggle is sent as 1 when on and 0 when off.
        if (result == 1)
        {
            int isOptimalSelected = DebrisSelectToggle.value ? 1 : 0;
            UpdateHeroStarData.requestUpdateHeroStarData(mHeroId, isOptimalSelected);
        }    
    }
    //打增强界面
    public void OnClickMatButton(int ItemId)
    {
        // The chosen item id is stored on the shared gain mark before the equipment panel opens in
        // star-up mode for this hero.
        HeroInfoGainMark.GetInstance().UpStarItemId = ItemId;
        HeroInfoPanel heroPanel =(Singleton<UIWindowManager>.Instance.GetWindow(WindowID.HeroInfoPanel)) as HeroInfoPanel;
        heroPanel.HighRighGroupDepth();
        heroPanel.EquipPanelInstance.showPanel(EquipmentOpenType.UpdateStarGrop, ItemId, mHeroId);
    }
    /// <summary>
    /// 在打开界面的同时需要做一走标记
    /// </summary>
    public void OpenWithFlag(int pItemId)
    { 
        HeroInfoGainMark.GetInstance().UpStarItemId = pItemId;
        HeroInfoPanel heroPanel = (Singleton<UIWindowManager>.Instance.GetWindow(WindowID.HeroInfoPanel)) as HeroInfoPanel;
        heroPanel.HighRighGroupDepth();
        // Same as OnClickMatButton, except that the panel opens through ShowWithFlag.
        heroPanel.EquipPanelInstance.ShowWithFlag(EquipmentOpenType.UpdateStarGrop, pItemId, mHeroId);
    }
    

    public void OnToggleChange()
    {
        // Only slot 1 is redrawn, and only once more than two slots exist.
        if (mInstanceList.Count > 2)
        {
            int heroDebrisId = HeroDataStore.getDataByHeroID(mHeroId).heroDebrisID;
            int ownHeroDebrisCount = BagData.GetItemCount(heroDebrisId);

            UpdateStarMatItem item2 = mInstanceList[1].gameObject.GetComponent<UpdateStarMatItem>();
            item2.InitUniverDebris(ownHeroDebrisCount,mCostMetadata.debrisCost, DebrisSelectToggle.value);
            FlagObject.transform.localPosition = DebrisSelectToggle.value ? new Vector3(-50, 133, 0) : new Vector3(50, 133, 0);       
        }  
    }


    private bool bAllMatOK()
    {
        bool headerCheck = true;
        for (int i = 0; i < mCostMetadata.itemIDs.Length;i++)
        {
            // Every table item must be held in at least its listed number; with no items this
            // stays true.
            headerCheck = headerCheck && (BagData.GetItemCount(mCostMetadata.itemIDs[i]) >= mCostMetadata.itemNumber[i]);
        }
        int needCount = mCostMetadata.debrisCost;
        int ownUniversalCount = BagData.GetItemCount(20000207);
        int ownCourrentHeroCount = BagData.GetItemCount(HeroDataStore.getDataByHeroID(mHeroId).heroDebrisID);
        // Item 20000207 can cover at most half the shard cost, rounded down. For example, with
        // debrisCost 10, 6 own shards and 8 of item 20000207: 6 + min(8, 5) = 11, which is enough.
        // With 4 own shards the total is 9, which is not.
        int NowDebrisCount = ownCourrentHeroCount + Mathf.Min(ownUniversalCount, needCount / 2);
        bool bDebrisOk = NowDebrisCount >= needCount;
        return headerCheck  && bDebrisOk;
    }

    void PlayerDetailHandle(params object[] args)
    {
        // Any player detail change redraws the panel, so the gold colour and the button follow the
        // new data.
        RefreshGroup(mHeroCardUnitData.heroBaseData.heroId);
    }
}
