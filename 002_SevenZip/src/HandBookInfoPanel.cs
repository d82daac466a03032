/*
 * Shows one hero's handbook page: name, description, rarity, a display model, four skill icons,
 * tip markers, four quality icons, and the cost of composing the hero at a chosen color. OnOpen
 * takes a HandBookInfoUIData from args[0], and refreshAll rebuilds everything for its
 * CurrentShowHeroId. refreshAll ends with RefreshComposeInfo for the remembered tab, which checks
 * fragments, item and gold and lets JudgeButton pick the visible button or condition label.
 * Switching tabs reruns only RefreshComposeInfo, while the compose button sends a request whose
 * CallHeroResponse shows rewards and reopens the page. RefreshAttribute configures the model that
 * ShowModelCard creates, so the model must exist before compose info is computed.
 */
using System.Collections.Generic;
using UnityEngine;

public class HandBookInfoPanel : UIWindow {

	public UILabel NameLabel;
	public UILabel DescribleLabel;
	public UILabel ComposeTitleLabel;
	public UILabel BottomLabel;
	public UISprite RaritySprite;
	public UILabel RarityTypeLabel;
	public UISprite TypeSprite;
	public UIButton ComposeButton;
	public UIButton ViewButton;
	public UILabel AttributeLabel;
	public ModelDynamicCard ModelCard;
	public ItemIconNormal HeroStone;
	public UILabel HeroStoneCount;
	public ItemIconNormal UniverDebris;
	public UILabel UniverCount;
	public ItemIconNormal itemIcon;
	public UILabel itemCount;
	public TabView HeroIconTable;
	public UILabel NeedMoney;
	public GameObject TipsButtons;
	public UIPanel SkillDescribleGroup;
	public UIPanel AttributePanel;
	


	public List<HandBookSkillIcon> SkillGroup;
	public List<HandBookHeroIcon> HeroIconGroup;
	public List<UISprite> ColorTips;

    private HeroMetadata mHeroMetadata;
	private HandBookData mHandBookData;
    private GameObject mHeroModel;//展示模型

    public GameObject CardCameraPrefab;

	/// <summary>
	/// Set from args[0] in OnOpen; the left and right buttons change its CurrentShowHeroId in place
	/// and reopen with the same object.
	/// </summary>
	private HandBookInfoUIData mUIData;

	/// <summary>
	/// Selected color tab, 0 white to 3 purple; it starts at 0 and survives hero switches because
	/// refreshAll re-selects it.
	/// </summary>
	private int currentChoosedIndex;

	public override void Init()
	{
        base.Init();
        // A tab change recomputes only the compose section, not the whole page.
        HeroIconTable.chooseEvent +=  ChooseHeroIcon;
        // CallHeroHandle runs when a compose request made by OnComposeButton is answered.
        AddEventHandler(HeroDataEvent.CallHeroResponse.ToString(), CallHeroHandle);
    }

    protected override void OnOpen(params object[] args)
    {
        // Sets the world UI resource bar to ResourceType.None while this window is open; OnClose
        // restores it with RecoveryResourceBar.
        Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(ResourceType.None);
        // args must hold a HandBookInfoUIData at index 0, or the cast or the index fails.
        mUIData = (HandBookInfoUIData)args[0];
		refreshAll();
    }

    /// <summary>
    /// Regaining focus rebuilds the page so it reflects anything changed while another window was
    /// on top.
    /// </summary>
    protected override void OnFocusIn()
    {
        Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(ResourceType.None);
        refreshAll();
    }

    protected override void OnClose()
    {
        base.OnClose();
        Singleton<UIWindowManager>.Instance.worldUIInstance.RecoveryResourceBar();
    }

	/// <summary>
	/// Rebuilds the whole page for the current hero. Order matters: the old model is destroyed and
	/// a new one made before RefreshComposeInfo, because RefreshAttribute reads the Hero component
	/// of mHeroModel.
	/// </summary>
	private void refreshAll()
	{
		
		//---------拿数据-----------
		mHeroMetadata = HeroDataStore.getDataByHeroID(mUIData.CurrentShowHeroId);
		// mHandBookData is read only in the tips branch, where the handbook already contains the
		// hero.
		mHandBookData = ViewHandBookData.GetHandBookData(mUIData.CurrentShowHeroId);
		//--------基础数据-----------
		NameLabel.text = HeroDataStore.getNameOfAvatarIndex(mHeroMetadata,0);
		DescribleLabel.text = Localization.Get(mHeroMetadata.heroDescriptionID.ToString());
		RaritySprite.spriteName = NounMapper.GetRarity1SpriteName(mHeroMetadata.heroRarity);
		RarityTypeLabel.text =  NounMapper.GetAllRarityText(mHeroMetadata.heroRarity);
        RarityTypeLabel.color = NounMapper.GetRarityTextColor(mHeroMetadata.heroRarity);
		// Resizes the sprite to the rarity sprite that was just assigned.
		RaritySprite.MakePixelPerfect();
		TypeSprite.spriteName = NounMapper.GetAttrIconSpriteName((HeroMainAttribute)mHeroMetadata.mainAttribute);
		//-------展示模型-------------
		if(mHeroModel != null)
			Destroy(mHeroModel);

		// The previous model was destroyed just above, so each refresh leaves one display model.
		ShowModelCard();

		//-------技能-----------------
		HeroMetadata hero = HeroDataStore.getDataByHeroID(mUIData.CurrentShowHeroId);
		// The four skill slots are fixed, so SkillGroup needs at least four entries, all filled
		// from avatar index 0.
		SkillGroup[0].InitIcon(HeroDataStore.getUniqueSkillIdOfAvatarIndex(hero,0));
		SkillGroup[1].InitIcon(HeroDataStore.getSecondSkillIdOfAvatarIndex(hero, 0));
		SkillGroup[2].InitIcon(HeroDataStore.getThirdSkillIdOfAvatarIndex(hero, 0));
		SkillGroup[3].InitIcon(HeroDataStore.getForthSkillIdOfAvatarIndex(hero, 0));

		//---------tips-----------------
		for(int i = 0; i < ColorTips.Count; i++)
		{
			if(HeroCardData.BContainsHero(mUIData.CurrentShowHeroId))//拥有英雄，不显示tips
			{
				ColorTips[i].gameObject.SetActive(false);
			}
			else
			{
				if(!ViewHandBookData.BContainHero(mUIData.CurrentShowHeroId))//图鉴没有英雄
				{
					if (i == 0)
					{
						ColorTips[i].gameObject.SetActive(ViewHandBookData.BSatifyFirstCall(mUIData.CurrentShowHeroId));//满足首次召唤，显示第一个tips
					}
					else
					{
						ColorTips[i].gameObject.SetActive(false);
					}

				}
				else//图鉴有英雄，满足合成条件或图鉴召唤条件，显示
				{
					ColorTips[i].gameObject.SetActive(mHandBookData.BShowTips().Contains(i));
				}
			}
		}

		//--------图标--------
		if (ViewHandBookData.BContainHero(mHeroMetadata.heroID))
		{
			// num is overwritten by the out call. max, the first out value, gates icons 1 to 3:
			// max 2 unlocks icons 1 and 2 but leaves 3 masked.
			int num = 0, max;
			Tools.getColorAndBorder(ViewHandBookData.GetHandBookData(mHeroMetadata.heroID).quality, out max, out num);
			// Icon 0 always gets bLock true, which in HandBookHeroIcon hides its mask and makes it
			// clickable.
			HeroIconGroup[0].InitIcon(HeroDataStore.getIconOfAvatarIndex(mHeroMetadata,0),true,true);
			HeroIconGroup[1].InitIcon(HeroDataStore.getIconOfAvatarIndex(mHeroMetadata, 0), false, max >=1);
			HeroIconGroup[2].InitIcon(HeroDataStore.getIconOfAvatarIndex(mHeroMetadata, 0), false, max >= 2);
			HeroIconGroup[3].InitIcon(HeroDataStore.getIconOfAvatarIndex(mHeroMetadata, 0), false, max >= 3);
		}
		else
		{
            // A hero missing from the handbook has only its white icon unlocked.
            HeroIconGroup[0].InitIcon(HeroDataStore.getIconOfAvatarIndex(mHeroMetadata, 0), true, true);
			HeroIconGroup[1].InitIcon(HeroDataStore.getIconOfAvatarIndex(mHeroMetadata, 0), false, false);
			HeroIconGroup[2].InitIcon(HeroDataStore.getIconOfAvatarIndex(mHeroMetadata, 0), false, false);
			HeroIconGroup[3].InitIcon(HeroDataStore.getIconOfAvatarIndex(mHeroMetadata, 0), false, false);
		}

        //转换碎片
        HeroStone.InitItemIcon(mHeroMetadata.heroDebrisID, true);
        // The same item id is counted as the universal fragment (flyNum) in RefreshComposeInfo.
        UniverDebris.InitItemIcon(20000207,true);
        // The same item id is the extra cost item whose bag count RefreshComposeInfo shows.
        itemIcon.InitItemIcon(20000211, true);
		//-------控制按钮------------
		TipsButtons.gameObject.SetActive(mUIData.HeroMetadataList.Count > 1);
        // Both child panels sit above this window's panel, with the skill description group one
        // step higher still.
        AttributePanel.depth = myPanel.depth + 1;
        SkillDescribleGroup.depth = myPanel.depth + 2;//防止挡住属性panel
        // Re-selects the remembered tab so the highlight matches the color passed to
        // RefreshComposeInfo.
        HeroIconTable.setChoosedTab(currentChoosedIndex);
		RefreshComposeInfo(currentChoosedIndex);
	}

    /// <summary>
    /// Loads the avatar-0 model at HANDBOOK_MODEL_POS. Under each child named Camera_Point1 it adds
    /// a CardCameraPrefab instance, textures the instance's mesh with the hero background, and
    /// passes its camera to ModelCard.
    /// </summary>
    void ShowModelCard()
    {
        mHeroModel = ResourceLoader.loadHeroModelForShow(HeroDataStore.getModelIdOfAvatarIndex(mHeroMetadata,0), false);
        mHeroModel.transform.localPosition = ConstNum.HANDBOOK_MODEL_POS;

        //加载摄像机模型
        Transform[] tTransformList = mHeroModel.GetComponentsInChildren<Transform>();
        foreach (Transform tTransform in tTransformList)
        {
            if (tTransform.name.Equals("Camera_Point1"))
            {

                GameObject itemObj = NGUITools.AddChild(tTransform.gameObject, CardCameraPrefab);
                Camera tCamera = itemObj.GetComponent<Camera>();
                string tBgName =HeroDataStore.getBgNameOfAvatarIndex(mHeroMetadata,0);
                itemObj.GetComponentInChildren<MeshRenderer>().material.mainTexture = Singleton<ModelInstanceMgr>.Instance.getBackTexture(tBgName);
                // The aspect ratio is fixed here and does not follow the screen.
                tCamera.aspect = 0.569f;

                ModelCard.Init(tCamera);
            }
        }
    }
    //---------------合成事件-------------
    void CallHeroHandle(params object[] args)
    {
        //显示得到英雄框
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { Localization.Get("ComposeSuccess") });

        // The reward entry comes from the hero in CallHeroData: Value1 is the hero id and Value2
        // is its quality converted by Formulas.getColor.
        ResourceData data = new ResourceData();
		data.Type = ResourceType.Hero;
        data.Value1 = Singleton<DataManager>.Instance.getData<CallHeroData>().cardUnitData.heroBaseData.heroId;
        data.Value2 = Formulas.getColor(Singleton<DataManager>.Instance.getData<CallHeroData>().cardUnitData.heroBaseData.quality);
        List<ResourceData> datalst = new List<ResourceData>();
        datalst.Add(data);
		
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgGetReward, new object[] { RewardDataType.ResourceData, datalst });
		//------刷新ui-----------
		OnOpen(new object[]{mUIData});
        // Lets other UI listening for RefreshTips recompute its tip markers.
        RaiseEvent(MainCastleUIEvent.RefreshTips.ToString());
    }

	//------------刷新合成属性-------------
	public void RefreshComposeInfo(int color)
	{
        //颜色：0白，1绿，2蓝，3紫
		RefreshAttribute(color);

		// Hero, itemBool and the money flag are the three conditions that together enable
		// composing; bEnc's starting value is always overwritten.
		bool Hero = false;
		bool itemBool = false;
		bool bEnc = true;
		//1合成需要的英雄碎片
		CallHeroMetadata mCallHeroMetadata = CallHeroDataStore.getCallHeroMetadata(color);
		// debrisCost of the metadata for this color is the hero-fragment requirement.
		int HeroNumberNeed = mCallHeroMetadata.debrisCost;//需要英雄碎片
		int itemNum = BagData.GetItemCount(mHeroMetadata.heroDebrisID);//背包拥有英雄碎片
		int flyNum = BagData.GetItemCount(20000207);//背包拥有通用碎片
        // The hero-fragment shortfall is clamped at zero: needing 30 with 12 owned gives 18, and
        // 40 owned gives 0.
        int needFlyItem = HeroNumberNeed - itemNum > 0 ? HeroNumberNeed - itemNum  : 0;// 剩余需要的英雄碎片
        //1.1 详细数据tips
        switch (color)
        {
            // A color outside 0 to 3 leaves the title text unchanged.
            case 0:
                ComposeTitleLabel.text = string.Format(Localization.Get("ComposeTitle"), Localization.Get("Hero_White"));
                break;
            case 1:
                ComposeTitleLabel.text = string.Format(Localization.Get("ComposeTitle"), Localization.Get("Hero_Green"));
                break;
            case 2:
                ComposeTitleLabel.text = string.Format(Localization.Get("ComposeTitle"), Localization.Get("Hero_Blue"));
                break;
            case 3:
                ComposeTitleLabel.text = string.Format(Localization.Get("ComposeTitle"), Localization.Get("Hero_Purple"));
                break;
        }

		//2需要道具
		int itemCountNeed = 0;
		int itemCountHas = BagData.GetItemCount(20000211);
		// Only the first costItemNumber entry is used, and only when costItemIDs is non-empty;
		// with no item cost the check passes and the item icon is hidden.
		if(mCallHeroMetadata.costItemIDs.Length >0)
		{
			itemCountNeed = mCallHeroMetadata.costItemNumber[0];
			itemIcon.gameObject.SetActive(true);
			itemBool = itemCountHas >= itemCountNeed;
		}
		else
		{
			itemBool = true;
			itemIcon.gameObject.SetActive(false);
		}


		//3所需金钱
		long NeedMoneyCount = mCallHeroMetadata.goldCost;
		long HasMoneyCount = Singleton<DataManager>.Instance.getData<PlayerDetailData>().gold;




		//特殊需求，白卡不用通用碎片
		if(color > 0)
		{
			//3.1显示通用碎片
			string countStr = string.Empty;
			// The label shows how many universal fragments would be spent: all owned ones when
			// short, otherwise just the shortfall. With a shortfall of 18, owning 5 shows 5 and
			// owning 25 shows 18.
			if(flyNum < needFlyItem)
			{
				countStr = Tools.ChangeColor(Localization.Get("CanUse"), TextColor.Green) +
                           Tools.ChangeColor(flyNum.ToString(), TextColor.Yellow);
			}
			else
			{
                countStr = Tools.ChangeColor(Localization.Get("CanUse"), TextColor.Green) +
                          Tools.ChangeColor(needFlyItem.ToString(), TextColor.Yellow);
			}
			UniverCount.text = countStr;	
			// Universal fragments make up the difference: needing 30 with 12 hero fragments and 20
			// universal gives 32, which passes.
			Hero = HeroNumberNeed <=(itemNum + flyNum);
		}
		else
		{
			
			// White counts hero fragments alone.
			Hero = HeroNumberNeed <= itemNum;
		}
		//3.2显示碎片0隐藏
		UniverDebris.gameObject.SetActive(color > 0);
		//3.3钱是否足够
		bool mMoneyBool;
		// The label reads owned/needed, red when gold is short and green otherwise.
		if(NeedMoneyCount  > HasMoneyCount)
		{
			NeedMoney.text = Tools.ChangeColor(HasMoneyCount 
                + "/" + NeedMoneyCount , TextColor.Red);
			mMoneyBool = false;
		}
		else
		{
            NeedMoney.text = Tools.ChangeColor(HasMoneyCount
                + "/" + NeedMoneyCount , TextColor.Green);
			mMoneyBool = true;
		}

		//3.4英雄碎片是否足够
		string HeroCount = Hero ? 
                            Tools.ChangeColor(itemNum.ToString() + "/" + HeroNumberNeed.ToString(),TextColor.Green) :
                            Tools.ChangeColor(itemNum.ToString() + "/" + HeroNumberNeed.ToString(), TextColor.Red);
		// The label counts only hero fragments, so 12/30 can appear green when universal fragments
		// cover the rest.
		HeroStoneCount.text = HeroCount;
		//3.5道具足够
		string itemCountStr = itemBool ?
                            Tools.ChangeColor(itemCountHas.ToString() + "/" +itemCountNeed.ToString(),TextColor.Green) : 
                            Tools.ChangeColor(itemCountHas.ToString() + "/" + itemCountNeed.ToString(), TextColor.Red);
		itemCount.text = itemCountStr;
		
		//4合成按钮是否开启
		bEnc = itemBool && Hero && mMoneyBool;
		

        // JudgeButton decides what is visible; bEnc only decides whether a visible compose button
        // is clickable.
        JudgeButton(color, bEnc);

	}

    /// <summary>
    /// An owned hero gets only the view button. A hero in the handbook may compose any color up to
    /// its recorded color index: index 2 allows white, green and blue but shows ComposeCondition
    /// for purple. A hero not in the handbook may compose only white.
    /// </summary>
    void JudgeButton( int pColor ,bool pBCompose)
    {
        if (HeroCardData.BContainsHero(mHeroMetadata.heroID))//拥有英雄
        {
            ViewButton.gameObject.SetActive(true);
            BottomLabel.gameObject.SetActive(false);
            ComposeButton.gameObject.SetActive(false);
        }
        else
        {
            if (ViewHandBookData.BContainHero(mHeroMetadata.heroID))//图鉴有英雄
            {
                ViewButton.gameObject.SetActive(false);
                int modeindex = 0;
                int colorindex = 0;
                // colorindex is the same first out value refreshAll calls max, so the unlocked
                // icons and the composable colors agree.
                Tools.getColorAndBorder(ViewHandBookData.GetHandBookData(mHeroMetadata.heroID).quality, out colorindex, out modeindex);
				if(pColor <= colorindex)
				{

	                BottomLabel.gameObject.SetActive(false);
	                ComposeButton.gameObject.SetActive(true);
	                ComposeButton.isEnabled = pBCompose;
				}
				else
				{
					BottomLabel.text = Localization.Get("ComposeCondition");
					BottomLabel.gameObject.SetActive(true);
    	            ComposeButton.gameObject.SetActive(false);
				}
            }
            else //没有
            {
                if (pColor == 0)
                {
                    BottomLabel.gameObject.SetActive(false);
                    ComposeButton.gameObject.SetActive(true);
                    ComposeButton.isEnabled = pBCompose;
                }
                else
                {
                    BottomLabel.text = Localization.Get("ComposeCondition");
                    BottomLabel.gameObject.SetActive(true);
                    ComposeButton.gameObject.SetActive(false);
                }
                ViewButton.gameObject.SetActive(false);
            }
        }
    }

	//-----刷新合成的属性
	private void RefreshAttribute(int color)
	{

		//*********************展示模型改变属性**********************************

		Hero hero = mHeroModel.GetComponent<Hero>();
		// Re-initialises the display model's Hero component, so ShowModelCard must already have
		// created mHeroModel.
		hero.initHero(HeroGroup.None, HeroDataStore.getModelIdOfAvatarIndex(mHeroMetadata,0), mHeroMetadata.heroPosition);
		// A fresh card for this hero, so the attributes shown are those of a just-composed hero at
		// the chosen color.
		HeroCardUnitData mHeroCard = new HeroCardUnitData(mHeroMetadata.heroID,false);
		mHeroCard.heroBaseData.quality = GetMinQualityColor(color);//品质为合成最小品质
		//hero配置
		HeroPropertyConfig config = HeroPropertyConfig.configFromHeroCard(mHeroCard);
		hero.configHero(config,true);

		//英雄属性描述
		string Str = string.Empty;
		hero.property.initProperty(config);
		// Lists attribute types 1 to 22 as "name: value" lines, with types 1 to 3 named in red and
		// the rest in brown.
		for (int i = 1; i < 23; i++)
		{
            string name = NounMapper.GetAttributeName((HeroAttributeType)i);
            string colon = " "; 
			if(i < 4)
			{
                name = Tools.ChangeColor(name, TextColor.Red);
			}
			else
			{

                name = Tools.ChangeColor(name, TextColor.Brown);
			}
			float num = hero.property.getProperty((HeroAttributeType)i);
			Str += name + ":" + colon + num.ToString() + "\n";
		}
		// TrimEnd drops the newline after the last attribute.
		AttributeLabel.text = Str.TrimEnd();
	}

	/// <summary>
	/// Maps a color to its lowest quality: 0 to 0, 1 to 1, 2 to 4, 3 to 7; any other value gives 0.
	/// </summary>
	public int GetMinQualityColor(int color)
	{

		if(color == 0)
		{
			return 0;
		}	
        if (color == 1)
        {
            return 1;
        }
        if (color == 2)
        {
            return 4;
        }
        if (color == 3)
        {
            return 7;
        }

        return 0;

	}

	/// <summary>
	/// Calls ShowModelCardBase with false for the current hero, then closes the window.
	/// </summary>
	public void OnCloseButton()
	{
        Singleton<ModelInstanceMgr>.Instance.ShowModelCardBase(false, mHeroMetadata.heroID);
		CloseWindow();
	}

	public void OnTacitButton()
	{
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { Localization.Get("FunctionNotOpen") });
	}
	//--------------------切换节点------------

	public void ChooseHeroIcon(int index)
	{
		// Kept so that later full refreshes re-select this color.
		currentChoosedIndex  = index;
		RefreshComposeInfo(index);
	}

	/// <summary>
	/// Requests a call at the tab index currently chosen in HeroIconTable; the answer arrives in
	/// CallHeroHandle.
	/// </summary>
	public void OnComposeButton()
	{
		int nDex = HeroIconTable.GetCurrentIndex();
		CallHeroData.requestCallHeroData(mHeroMetadata.heroID, nDex);
	}

	//上一个英雄信息
	public void OnLeftButton()
	{
        Singleton<ModelInstanceMgr>.Instance.ShowModelCardBase(false, mHeroMetadata.heroID);
		OnChangeLastHeroInfo();
	}
	//下一个英雄信息
	public void OnRightButton()
	{
        Singleton<ModelInstanceMgr>.Instance.ShowModelCardBase(false, mHeroMetadata.heroID);
		OnChangeNextHeroInfo();
	}

	//预览
	public void OnViewButton()
	{
		HeroInfoPanel mHeroInfoPanel = (HeroInfoPanel)Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.HeroInfoPanel, new object[] { mHeroMetadata.heroID, false });
	}

	/// <summary>
	/// Finds the current hero in HeroMetadataList and moves to the previous one, wrapping from the
	/// first to the last (index 0 of 5 goes to 4), then reopens. Nothing happens if the current id
	/// is not in the list.
	/// </summary>
	public void OnChangeLastHeroInfo()
	{
		for( int i = 0;i< mUIData.HeroMetadataList.Count;i++)
		{	
			if(mUIData.CurrentShowHeroId == 	mUIData.HeroMetadataList[i].heroID)
			{
				
				if(i-1 >= 0)
				{
					mUIData.CurrentShowHeroId=mUIData.HeroMetadataList[i-1].heroID;
					OnOpen(new object[]{mUIData});
				}
				else
				{
					mUIData.CurrentShowHeroId = mUIData.HeroMetadataList[mUIData.HeroMetadataList.Count-1].heroID ;
					OnOpen(new object[]{mUIData});
				}
					
				return;
			}	
		}			
	}

	/// <summary>
	/// Same search as OnChangeLastHeroInfo, moving forward and wrapping from the last hero to index
	/// 0.
	/// </summary>
	public void OnChangeNextHeroInfo()
	{
		
		for( int i = 0;i< mUIData.HeroMetadataList.Count;i++)
		{
			if(mUIData.CurrentShowHeroId == 	mUIData.HeroMetadataList[i].heroID)
			{
				
				if(i+1 < mUIData.HeroMetadataList.Count)
				{
					mUIData.CurrentShowHeroId=mUIData.HeroMetadataList[i+1].heroID;
					OnOpen(new object[]{mUIData});
				}
				else
				{
					mUIData.CurrentShowHeroId = mUIData.HeroMetadataList[0].heroID;
					OnOpen(new object[]{mUIData});
				}
					
				return;
			}	
		}	
	}
}
