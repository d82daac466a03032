/*
 * Lets the player pick an arena attack team of up to five owned heroes, shows it in a preview
 * model and stores it per player in PlayerPrefs. OnOpen builds the roster filtered by the game's
 * formation mask, restores the saved team and reloads the list; the list then calls numberOfCells
 * and configCellWithIndex, whose cells report taps to chooseHero. choosedIDs, the preview slots
 * and the saved slots share one order, so chooseHero and removeHero update all three and then
 * refresh the power label. sure checks the team size before reallyFight hands the ids to
 * sureDelegate.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FormationPanel_ArenaAttack : FormationPanelBase, ListViewDelegate
{
	//==============================
	[SerializeField]
	private TabView tabView;
	[SerializeField]
	private ListView HeroList;

	[SerializeField]
	private Transform previewTopLeft;
	[SerializeField]
	private Transform previewBottomRight;
	/// <summary>
	/// Built from previewPrefab on the first open and only hidden on close, so later opens reuse
	/// the same preview.
	/// </summary>
	private FormationPreview preview;
	[SerializeField]
	private UILabel labelPower;
	[SerializeField]
	private GameObject cellPrefab;
	[SerializeField]
	private GameObject previewPrefab;

	/// <summary>
	/// Sum of CombatValue over the preview heroes, rebuilt from zero by resetPower.
	/// </summary>
	private float totalPower = 0;

	/////////////////////////////////
	protected List<int> allHeroIDs = new List<int>(){1, 2, 3, 4, 5, 6, 7};

	

	/// <summary>
	/// Ids shown in the list in cell order, so cell index pIndex stands for heroIDs[pIndex]; either
	/// the same list object as allHeroIDs (tab 0) or a filtered copy.
	/// </summary>
	protected List<int> heroIDs = new List<int>();
	/// <summary>
	/// Chosen team of at most five ids in ascending heroNumber order; position i is also preview
	/// slot i and saved slot i.
	/// </summary>
	protected List<int> choosedIDs = new List<int>();

	//===============================
	protected override void OnOpen (params System.Object[] args)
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
		foreach (var heroCardUnitData in HeroCardData.GetAllHeroList())
		{
			HeroMetadata dataByHeroID = HeroDataStore.getDataByHeroID(heroCardUnitData.heroBaseData.heroId);
			// With mask None, Physical or Magical every owned hero is listed; any other mask keeps
			// only heroes whose mainAttribute equals the mask's integer value.
			if (GameCore.singleTon().maskFormationHero == HeroMainAttribute.None || GameCore.singleTon().maskFormationHero == HeroMainAttribute.Physical || GameCore.singleTon().maskFormationHero == HeroMainAttribute.Magical)
			{
				allHeroIDs.Add(heroCardUnitData.heroBaseData.heroId);
			}
			else if (dataByHeroID.mainAttribute == (int)GameCore.singleTon().maskFormationHero)
			{
				allHeroIDs.Add(heroCardUnitData.heroBaseData.heroId);
			}
		}
		// heroIDs shares this list, so loadFormation checks saved ids against the whole masked
		// roster rather than one tab.
		heroIDs = allHeroIDs;

		//引导战斗检测
		if(GameCore.singleTon().gameMode == GameMode.Normal)
		{
			// While the fight-screen guide runs in normal play the saved formation is not restored.
			if (!GuideManager.Instance.CheckGuide(GuideTirggerType.FightScreen))
			{
				loadFormation();
			}
		}
		else
		{
			// Outside normal mode the saved team is always restored.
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

	private void resetPower()
	{
		totalPower = 0;
		// Reads the heroes the preview holds, so it must run after addOne or removeOne.
		foreach(var hero in preview.heroes)
		{
			totalPower += hero.property.getProperty(HeroAttributeType.CombatValue);
		}
		
		labelPower.text = string.Format(Localization.Get("CombatValue"), totalPower );
	}
	//===============================================
	private void chooseType(int pIndex)
	{
		HeroList.backToTop();
		// Tab 0 shows everyone; tab n keeps heroes whose heroPosition is n - 1, so tab 2 lists
		// position 1.
		if(pIndex == 0)
		{
			heroIDs = allHeroIDs;
		}
		else
		{
			heroIDs = new List<int>();
			foreach(var id in allHeroIDs)
			{
				if(HeroDataStore.getDataByHeroID(id).heroPosition == (pIndex - 1))
				{
					heroIDs.Add(id);
				}
			}
		}

		HeroList.reloadData();
	}

	//=================================================

	private void chooseHero(int pIndex)
	{
		// Taps with an index past the cells the list holds are ignored.
		if(pIndex >= HeroList.getCells().Count)
		{
			return ;
		}

		FormationCell cell = (FormationCell)HeroList.getCellByIndex(pIndex);
		if(cell.isChoosed)
		{
			cell.setChoosed(false);
			// The preview slot is looked up while the id is still in choosedIDs; after Remove,
			// IndexOf would give -1.
			preview.removeOne(choosedIDs.IndexOf(heroIDs[pIndex]));
			choosedIDs.Remove(heroIDs[pIndex]);
		}
		else
		{
			// A sixth pick is ignored and the cell stays unchosen.
			if(choosedIDs.Count < 5)
			{
				if(choosedIDs.Count == 0)
				{
					choosedIDs.Add(heroIDs[pIndex]);
				}
				else
				{
					// index counts chosen heroes with a smaller heroNumber, giving a sorted
					// insert: with 2, 5 and 9 chosen, picking 6 gives 2 and yields 2, 5, 6, 9;
					// picking 10 gives 3 and is appended; an equal number lands before its equals.
					int index = 0;
					float number = HeroDataStore.getDataByHeroID(heroIDs[pIndex]).heroNumber;
					for(int i = 0 ; i < choosedIDs.Count ; i++)
					{
						float number1 = HeroDataStore.getDataByHeroID(choosedIDs[i]).heroNumber;
						if(number > number1)
						{
							index++;
						}
					}

					if(index >= choosedIDs.Count)
					{
						choosedIDs.Add(heroIDs[pIndex]);
					}
					else
					{
						choosedIDs.Insert(index, heroIDs[pIndex]);
					}
				}
				cell.setChoosed(true);

				HeroCardUnitData data = HeroCardData.getHeroCardUnitData(heroIDs[pIndex]);
				// The preview slot is the new hero's place in choosedIDs; heroes without card data
				// use avatar 0.
				preview.addOne(choosedIDs.IndexOf(heroIDs[pIndex]), heroIDs[pIndex], data == null ? 0 : data.heroBaseData.avatarIndex);
				SoundManager.Instance.playHeroSayingSound(HeroDataStore.getModelIdOfAvatarIndex(HeroDataStore.getDataByHeroID(heroIDs[pIndex]), 0));
			}
		}
		// Runs after both branches, even an ignored pick, so the label and saved slots are
		// rewritten on every tap.
		resetPower();
		saveFormation();
	}

	/// <summary>
	/// pIndexStr is a team slot, parsed with int.Parse, which throws on text that is not a number.
	/// </summary>
	public void removeHero(string pIndexStr)
	{
		int pIndex = int.Parse(pIndexStr);
		if(pIndex >= choosedIDs.Count)
		{
			return ;
		}

		// Clears the highlight on the cell showing that hero; if the current tab hides it, no cell
		// matches.
		foreach(FormationCell cell in HeroList.getCells())
		{
			if(heroIDs[cell.index] == choosedIDs[pIndex])
			{
				cell.setChoosed(false);
			}
		}

		// The preview slot goes before the list entry so both keep the same indices.
		preview.removeOne(pIndex);
		choosedIDs.RemoveAt(pIndex);

		resetPower();
		saveFormation();
	}

	private void saveFormation()
	{

		for(int i = 0 ; i < choosedIDs.Count ; i++)
		{
			PlayerPrefs.SetInt(getFormationName(i), choosedIDs[i]);
		}

		// Unused slots get -1 so a smaller team overwrites a larger saved one: with three heroes,
		// slots 0-2 hold ids and 3-4 hold -1.
		for(int i = choosedIDs.Count ; i < 5 ; i++)
		{
			PlayerPrefs.SetInt(getFormationName(i), -1);
		}
	}

	private void loadFormation()
	{
		for(int i = 0 ; i < 5 ; i++)
		{
			// Missing keys read as -1; ids not in heroIDs, such as heroes the mask now excludes,
			// are skipped and later ones move up.
			int id = PlayerPrefs.GetInt(getFormationName(i), -1);
			if(heroIDs.Contains(id))
			{
				HeroCardUnitData data = HeroCardData.getHeroCardUnitData(id);
				choosedIDs.Add(id);
				preview.addOne(choosedIDs.IndexOf(id), id, data == null ? 0 : data.heroBaseData.avatarIndex);
			}
		}
		resetPower();
	}

	public int numberOfCells (UIGrid pContainer)
	{
		return heroIDs.Count;
	}

	public ListCell configCellWithIndex (UIGrid pContainer, int pIndex)
	{
		// Heroes without card data show level, quality, star and avatar 0.
		HeroMetadata data = HeroDataStore.getDataByHeroID(heroIDs[pIndex]);
		HeroCardUnitData cardUnitData = HeroCardData.getHeroCardUnitData(heroIDs[pIndex]);
		int level = 0;
		int quality = 0;
		int star = 0;
		int avatarIndex = 0;
		if(HeroCardData.getHeroCardUnitData(heroIDs[pIndex]) != null)
        {
            level = cardUnitData.heroBaseData.heroLevel;
            quality = cardUnitData.heroBaseData.quality;
            star = cardUnitData.heroBaseData.star;
            avatarIndex = cardUnitData.heroBaseData.avatarIndex;
        }

		FormationCell cell = NGUITools.AddChild(pContainer.gameObject, cellPrefab).GetComponent<FormationCell>();
		cell.configFormationCell(HeroDataStore.getNameOfAvatarIndex(data, avatarIndex), HeroDataStore.getIconOfAvatarIndex(data, avatarIndex), star, quality, level);
		cell.chooseEvent += chooseHero;
		
		// Keeps chosen heroes highlighted after reloads and tab switches.
		if(choosedIDs.Contains(heroIDs[pIndex]))
		{
			cell.setChoosed(true);
		}

		return cell;
	}

	public void finishLoading (UIGrid pContainer)
	{
		
	}

	public void sure()
	{
        if (choosedIDs.Count > 0)
        {
            // The team must be five, or the whole roster if smaller: with three heroes owned,
            // choosing two passes 2 and 3 to JudgeChoosedCount, choosing three goes to
            // reallyFight; with none chosen nothing happens.
            int formationReqSize = Mathf.Min(allHeroIDs.Count, 5);
            if(choosedIDs.Count < formationReqSize)
            {
                JudgeChoosedCount(choosedIDs.Count, formationReqSize);//五戦力上阵检测
            }
            else
            {
                reallyFight();
            }
        }
    }



	public void exit()
	{
		SoundManager.Instance.playerUISound(UISoundType.BackHome);

		// Only plays the sound and notifies exitDelegate; the window is not closed here.
		if (exitDelegate != null)
			{
				exitDelegate();
			}
	}

	/// <summary>
	/// Runs the base step first, then plays the battle sound and hands the live choosedIDs list to
	/// sureDelegate.
	/// </summary>
	protected override void reallyFight()
	{
		base.reallyFight();
		SoundManager.Instance.playerUISound(UISoundType.BeginBattle);
		if (sureDelegate != null)
		{
			sureDelegate(choosedIDs);
		}
	}

	private string getFormationName(int pIndex)
	{
		// Key joins the player identity key, mode, mask and slot, e.g. identity key +
		// "Formation_ArenaAttack_Physical2" for slot 2 under mask Physical, so each player, mode
		// and mask keeps its own team.
		string name = DataManager.Instance.getIdentityKey() + "Formation_" + BattleFormationType.ArenaAttack.ToString() + "_" + GameCore.singleTon().maskFormationHero.ToString() + pIndex;
		return name;
	}
}
