/*
 * Runs the all-heroes formation picker. It lists heroes sorted by rarity, filters them by tab, and
 * lets the player pick up to five heroes into a formation shown in a 3D preview. OnOpen fills
 * allHeroIDs and restores the saved picks before the list reloads. The list view then calls
 * numberOfCells and configCellWithIndex to build cells, and a click on a cell reaches chooseHero.
 * choosedIDs is shared by the cells, the preview and PlayerPrefs: each pick or removal updates the
 * preview slot at the hero's position in choosedIDs and then rewrites all five saved slots.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FormationPanel_AllHeroes : FormationPanelBase, ListViewDelegate
{
	[SerializeField]		
    private TabView tabView;
    [SerializeField]
    private ListView HeroList;
	
	[SerializeField]
	private Transform previewTopLeft;
	[SerializeField]
	private Transform previewBottomRight;
	/// <summary>
	/// Created from previewPrefab on the first open, then only shown or hidden, so it keeps its
	/// heroes between opens.
	/// </summary>
	private FormationPreview preview;
	[SerializeField]
	private UILabel labelPower;
	[SerializeField]
	private GameObject cellPrefab;
	[SerializeField]
	private GameObject previewPrefab;
	
	
	private float totalPower;
    protected List<int> allHeroIDs = new List<int>() { 1, 2, 3, 4, 5, 6, 7 };
	/// <summary>
	/// The list the cells are indexed by; on tab 0 it is the same list object as allHeroIDs.
	/// </summary>
	protected List<int> heroIDs = new List<int>();
	/// <summary>
	/// Picked hero ids, at most five; chooseHero inserts each new pick so the list stays in
	/// ascending heroNumber order.
	/// </summary>
	protected List<int> choosedIDs = new List<int>();
	
	protected override void OnOpen(params object[] args)
	{
		if(preview != null)
		{
			preview.gameObject.SetActive(true);
		}
		else
		{
			preview = ((GameObject)Instantiate(previewPrefab)).GetComponent<FormationPreview>();
			preview.initFormationPreview(previewTopLeft, previewBottomRight);
		}
		
		allHeroIDs = new List<int>();
		HeroList.setDelegate(this);
		tabView.chooseEvent += chooseType;
		
		List<HeroMetadata> heroList = HeroDataStore.getAllSortByRartiy();
		foreach (HeroMetadata hero in heroList)
		{
			allHeroIDs.Add(hero.heroID);
		}
		// Must be set before loadFormation, which restores only ids found in heroIDs.
		heroIDs = allHeroIDs;
		// Normal play loads the saved formation only when the fight-screen guide is not
		// running.
		if(GameCore.singleTon().gameMode == GameMode.Normal)
		{
            //在关卡中就不加载英雄了，因为可能某个英雄在引导面板中已经加载在战斗阵型中了
            if(!Singleton<GuideManager>.Instance.CheckGuide(GuideTirggerType.FightScreen))
            {
				loadFormation();
            }
		}
		else
		{
			loadFormation();
		}
		
		HeroList.reloadData();
		HeroList.backToTop();
	}
	
	protected override void OnClose()
	{
		if(preview != null)
		{
			preview.gameObject.SetActive(false);
		}
	}
	
	public void reactive()
	{
		if(preview != null)
		{
			preview.gameObject.SetActive(true);
		}
	}
	
	public void resetPower()
	{
	}
	
    /// <summary>
	/// 英雄类型区分Tab
    /// </summary>
	/// <param name="pIndex">tab的类型0表示全部，1表示近战，2表示170，3表示辅助</param>
	private void chooseType(int pIndex)
	{
		HeroList.backToTop();
		if(pIndex == 0)
		{
			heroIDs = allHeroIDs;
		}
		else
		{
			heroIDs = new List<int>();
			foreach(int id in allHeroIDs)
			{
				// The tab index is one above heroPosition: tab 1 keeps heroes with heroPosition 0,
				// tab 2 those with 1, and so on.
				if(HeroDataStore.getDataByHeroID(id).heroPosition == pIndex - 1)
				{
					heroIDs.Add(id);
				}
			}
		}
		
		HeroList.reloadData();	
	}
	
	/// <summary>
	/// pIndex is a position in both heroIDs and the list's cells, so both must be built from the
	/// same list.
	/// </summary>
	private void chooseHero(int pIndex)
	{
		if(pIndex >= HeroList.getCells().Count)
		{
			return;
		}
		
		FormationCell cell = (FormationCell)HeroList.getCellByIndex(pIndex);
		if(cell.isChoosed)
		{
			cell.setChoosed(false);
			// The preview slot is looked up before the id leaves choosedIDs; removing it first
			// would make IndexOf return -1.
			preview.removeOne(choosedIDs.IndexOf(heroIDs[pIndex]));
			
			choosedIDs.Remove(heroIDs[pIndex]);
		}
		else
		{
			// A sixth pick is ignored without a message, and the cell stays unchosen.
			if(choosedIDs.Count < 5)
			{
				if(choosedIDs.Count == 0)
				{
					choosedIDs.Add(heroIDs[pIndex]);
				}
				else
				{
					// The new hero goes after every picked hero with a smaller heroNumber. With
					// picked numbers 2, 5 and 9 and a new 6, newHeroIndex ends at 2, so the new
					// hero is inserted between 5 and 9. Equal numbers are not counted, so a
					// newcomer goes before heroes with the same number.
					int newHeroIndex = 0;
					float newHeroNumber = HeroDataStore.getDataByHeroID(heroIDs[pIndex]).heroNumber;
					for(int i = 0; i < choosedIDs.Count; ++i)
					{
						float formationHeroNumber = HeroDataStore.getDataByHeroID(choosedIDs[i]).heroNumber;
						if(newHeroNumber > formationHeroNumber)
						{
							++newHeroIndex;
						}
					}
					
					if(newHeroIndex >= choosedIDs.Count)
					{
						choosedIDs.Add(heroIDs[pIndex]);
					}
					else
					{
						choosedIDs.Insert(newHeroIndex, heroIDs[pIndex]);
					}
				}
				
				cell.setChoosed(true);
				
				HeroCardUnitData data = HeroCardData.getHeroCardUnitData(heroIDs[pIndex]);
				// The preview slot matches the hero's index in choosedIDs; a hero with no card
				// data uses avatar index 0.
				preview.addOne(choosedIDs.IndexOf(heroIDs[pIndex]), heroIDs[pIndex], data == null ? 0 : data.heroBaseData.avatarIndex);
				
				Singleton<SoundManager>.Instance.playHeroSayingSound(HeroDataStore.getModelIdOfAvatarIndex(HeroDataStore.getDataByHeroID(heroIDs[pIndex]), 0));
			}
		}

		resetPower();
        // 存储阵型
        saveFormation();
		
	}
	
	/// <summary>
	/// pIndexStr is a formation slot, not a list index, and int.Parse throws on non-numeric text.
	/// Every cell showing that hero is unchosen, then the preview slot and the id are removed at
	/// the same index.
	/// </summary>
	public void removeHero(string pIndexStr)
	{
		int index = int.Parse(pIndexStr);
		if(index >= choosedIDs.Count)
		{
			return;
		}
		
		foreach(FormationCell cell in HeroList.getCells())
		{
			if(heroIDs[cell.index] == choosedIDs[index])
			{
				cell.setChoosed(false);
			}
		}
		
		preview.removeOne(index);
		choosedIDs.RemoveAt(index);
		
		resetPower();
        // 存储阵型
        saveFormation();
	}

    #region 存储阵型数据
    /// <summary>
    /// 本次所有的选择信息，保存到本地
    /// 此处用主角名标识存储信息，预防同一台设备登录多账号，把配置相互覆盖
    /// </summary>
    private void saveFormation()
    {
        // Slot i stores the id at position i, so the saved order is the heroNumber order.
        for (int i = 0; i < choosedIDs.Count; i++)
        {
            PlayerPrefs.SetInt(getFormationName(i), choosedIDs[i]);
        }

        // 把没用的位值（位值英雄没有选，但是策划要求添加空占位的配置数据清掉）
        for (int i = choosedIDs.Count; i < 5; i++)
        {
            // Slots past the last pick are set to -1 so that a longer, earlier formation does not
            // come back.
            PlayerPrefs.SetInt(getFormationName(i), -1);
        }
    }

    /// <summary>
    /// 从本地加载配置的阵型信息
    /// </summary>
    private void loadFormation()
    {
        for (int i = 0; i < 5; i++)
        {
            // A slot holding -1, or an id not in heroIDs, is skipped. The other slots are appended
            // in slot order, and choosedIDs is not cleared first.
            int heroId = PlayerPrefs.GetInt(getFormationName(i), -1); // 默认值设置为 -1

            // 如果 heroIDs 包含 heroId，dataManager里的数据有无更新
            if (heroIDs.Contains(heroId))
            {
                HeroCardUnitData data = HeroCardData.getHeroCardUnitData(heroId);
                choosedIDs.Add(heroId);
                preview.addOne(choosedIDs.IndexOf(heroId), heroId, data == null ? 0 : data.heroBaseData.avatarIndex);
            }
        }

        resetPower();
    } 
    #endregion

    #region 实现UITable相关方法
    public int numberOfCells(UIGrid pContainer)
	{
		return heroIDs.Count;
	}
	
	/// <summary>
	/// Each call adds a new cell under the grid and subscribes chooseHero to it. A hero with no
	/// card data shows level, quality and star as 0 and uses avatar index 0.
	/// </summary>
	public ListCell configCellWithIndex(UIGrid pContainer, int pIndex)
	{
		HeroMetadata data = HeroDataStore.getDataByHeroID(heroIDs[pIndex]);
		int level = 0;
		int quality = 0;
		int star = 0;
		int avatarIndex = 0;
		if(HeroCardData.getHeroCardUnitData(heroIDs[pIndex]) != null)
		{
			HeroCardUnitData cardData = HeroCardData.getHeroCardUnitData(heroIDs[pIndex]);
			level = cardData.heroBaseData.heroLevel;
			quality = cardData.heroBaseData.quality;
			star = cardData.heroBaseData.star;
			avatarIndex = cardData.heroBaseData.avatarIndex;
		}
		
		FormationCell cell = NGUITools.AddChild(pContainer.gameObject, cellPrefab).GetComponent<FormationCell>();
		cell.configFormationCell(HeroDataStore.getNameOfAvatarIndex(data, avatarIndex),HeroDataStore.getIconOfAvatarIndex(data, avatarIndex),star,quality,level);
		cell.chooseEvent += chooseHero;
		
		if(choosedIDs.Contains(heroIDs[pIndex]))
        {
            cell.setChoosed(true);
        }
		
		return cell;
	}
	
	public void finishLoading(UIGrid pContainer) {}
	#endregion
	
	#region 确认与退出

    /// <summary>
    /// Hands the live choosedIDs list to the owner.
    /// </summary>
    public void sure()
	{
		if(sureDelegate != null)
		{
			sureDelegate(choosedIDs);
		}
	}
	
	public void exit()
	{
		Singleton<SoundManager>.Instance.playerUISound(UISoundType.BackHome);
		if(exitDelegate != null)
		{
			exitDelegate();
		}
	}
	/// <summary>
	/// 获得阵型name
	/// </summary>
	/// <param name="pIndex">P index.</param>
    private string getFormationName(int pIndex)
    {
        // The key joins the identity key, "Formation_", the AllHeroes enum name, "_",
        // maskFormationHero and the slot index. There is no separator before the index, so slot
        // 3's key ends in maskFormationHero's text followed directly by 3.
        string name = Singleton<DataManager>.Instance.getIdentityKey()
            + "Formation_" + BattleFormationType.AllHeroes.ToString()
            + "_" + GameCore.singleTon().maskFormationHero.ToString() + pIndex;
        return name;
    }    
    #endregion
}
