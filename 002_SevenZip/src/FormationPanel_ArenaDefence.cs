/*
 * Lets the player set an arena defence team of up to five owned heroes, shown in a preview model
 * and saved per player in PlayerPrefs. OnOpen lists owned heroes allowed by the formation mask,
 * restores the saved team and reloads the list, whose cells send taps to chooseHero. choosedIDs,
 * preview slots and saved slots stay in one order, kept by chooseHero and removeHero, which also
 * refresh the power label. sure and exit notify their delegates and close the formation window;
 * the preview is destroyed on close.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FormationPanel_ArenaDefence : FormationPanelBase, ListViewDelegate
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
	/// Destroyed on close; Unity's null check then fails, so the next OnOpen instantiates a fresh
	/// preview.
	/// </summary>
	private FormationPreview preview;
	[SerializeField]
	private UILabel labelPower;
	[SerializeField]
	private GameObject cellPrefab;
	[SerializeField]
	private GameObject previewPrefab;

	/// <summary>
	/// Combat value total of the preview heroes, recomputed by resetPower.
	/// </summary>
	private float totalPower = 0;

	/////////////////////////////////
	protected List<int> allHeroIDs = new List<int>(){1, 2, 3, 4, 5, 6, 7};

	/// <summary>
	/// Ids in list order; a cell's index is its position here. Tab 0 makes it the same object as
	/// allHeroIDs.
	/// </summary>
	protected List<int> heroIDs = new List<int>();
	/// <summary>
	/// At most five ids sorted by heroNumber; index i matches preview slot i and saved slot i.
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
		foreach(var heroCardUnitData in HeroCardData.GetAllHeroList())
        {
			HeroMetadata dataByHeroID = HeroDataStore.getDataByHeroID(heroCardUnitData.heroBaseData.heroId);
            // Masks None, Physical and Magical list every owned hero; other masks require
            // mainAttribute to equal the mask as an int.
            if (GameCore.singleTon().maskFormationHero == HeroMainAttribute.None || GameCore.singleTon().maskFormationHero == HeroMainAttribute.Physical || GameCore.singleTon().maskFormationHero == HeroMainAttribute.Magical)
            {
				allHeroIDs.Add(heroCardUnitData.heroBaseData.heroId);
            }
			else if (dataByHeroID.mainAttribute == (int)GameCore.singleTon().maskFormationHero)
            {
				allHeroIDs.Add(heroCardUnitData.heroBaseData.heroId);
			}
		}
		// Saved ids are later matched against this full list, not a tab.
		heroIDs = allHeroIDs;

		//引导战斗检测
		if(GameCore.singleTon().gameMode == GameMode.Normal)
		{
			// While the fight-screen guide runs in normal play the saved formation is not restored, so the
			// guide starts from an empty team.
			if (!GuideManager.Instance.CheckGuide(GuideTirggerType.FightScreen))
			{
				loadFormation();
			}
		}
		else
		{
			// In any other game mode the saved team is restored.
			loadFormation();
		}

		HeroList.reloadData();
		HeroList.backToTop();
	}


	protected override void OnClose()
	{
		if(preview != null)
		{
			Destroy(preview.gameObject);
		}
	}

	private void resetPower()
	{
		totalPower = 0;
		// Depends on the preview's hero set, so call it after the preview changes.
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
		// Tab n above 0 lists heroes with heroPosition n - 1, e.g. tab 1 shows position 0.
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
		// Out-of-range taps do nothing.
		if(pIndex >= HeroList.getCells().Count)
		{
			return ;
		}

		FormationCell cell = (FormationCell)HeroList.getCellByIndex(pIndex);
		if(cell.isChoosed)
		{
			cell.setChoosed(false);
			// IndexOf must run before Remove, or it returns -1 for the preview slot.
			preview.removeOne(choosedIDs.IndexOf(heroIDs[pIndex]));
			choosedIDs.Remove(heroIDs[pIndex]);
		}
		else
		{
			// With five chosen, further picks are ignored.
			if(choosedIDs.Count < 5)
			{
				if(choosedIDs.Count == 0)
				{
					choosedIDs.Add(heroIDs[pIndex]);
				}
				else
				{
					// The new hero goes after every chosen hero with a smaller heroNumber: chosen
					// 3, 7 and picking 5 gives index 1, so 3, 5, 7; picking 8 gives 2 and appends.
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
				// Avatar 0 is used when the hero has no card data.
				preview.addOne(choosedIDs.IndexOf(heroIDs[pIndex]), heroIDs[pIndex], data == null ? 0 : data.heroBaseData.avatarIndex);
				SoundManager.Instance.playHeroSayingSound(HeroDataStore.getModelIdOfAvatarIndex(HeroDataStore.getDataByHeroID(heroIDs[pIndex]), 0));
			}
		}
		// Label and saved slots are refreshed on every tap, whether or not the team changed.
		resetPower();
		saveFormation();
	}

	public void removeHero(string pIndexStr)
	{
		// Slot number in the team, not a list cell; int.Parse throws on text that is not a number.
		int pIndex = int.Parse(pIndexStr);
		if(pIndex >= choosedIDs.Count)
		{
			return ;
		}

		// Only a visible cell for that hero is un-highlighted.
		foreach(FormationCell cell in HeroList.getCells())
		{
			if(heroIDs[cell.index] == choosedIDs[pIndex])
			{
				cell.setChoosed(false);
			}
		}

		// Remove from the preview first so slot indices still match choosedIDs.
		preview.removeOne(pIndex);
		choosedIDs.RemoveAt(pIndex);

		resetPower();
		saveFormation();
	}

	private void saveFormation()
	{

        for (int i = 0; i < choosedIDs.Count; i++)
        {
            PlayerPrefs.SetInt(getFormationName(i), choosedIDs[i]);
        }
        // Slots beyond the team are written as -1: two heroes leave slots 2, 3 and 4 at -1.
        for (int i = choosedIDs.Count; i < 5; i++)
        {
            PlayerPrefs.SetInt(getFormationName(i), -1);
        }
    }

    private void loadFormation()
	{
        for (int i = 0; i < 5; i++)
        {
            // -1 when unsaved; ids outside heroIDs are dropped and later ids shift forward.
            int id = PlayerPrefs.GetInt(getFormationName(i), -1);
            if (heroIDs.Contains(id))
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
		HeroMetadata data = HeroDataStore.getDataByHeroID(heroIDs[pIndex]);
		HeroCardUnitData cardUnitData = HeroCardData.getHeroCardUnitData(heroIDs[pIndex]);
		int level = 0;
		int quality = 0;
		int star = 0;
		int avatarIndex = 0;
		// Unowned heroes fall back to zeros for level, quality, star and avatar.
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
		
		// Re-highlights chosen heroes when cells are rebuilt.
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
        // Any team of one or more is accepted; nothing happens with an empty team.
        if (choosedIDs.Count > 0)
        {
            if (sureDelegate != null)
            {
                // Hands the live choosedIDs list to the caller, then closes the window.
                sureDelegate(choosedIDs);
            }
            UIWindowManager.Instance.CloseWindow(WindowID.FormationPanel, true);
        }
    }

	public void exit()
	{
		SoundManager.Instance.playerUISound(UISoundType.BackHome);

		if (exitDelegate != null)
			{
				exitDelegate();
			}
		// Closes the window after notifying exitDelegate.
		UIWindowManager.Instance.CloseWindow(WindowID.FormationPanel, true);
	}

	public string getFormationName(int pIndex)
	{
		// Key is identity key + "Formation_ArenaDefence_" + mask + slot, e.g. identity key +
		// "Formation_ArenaDefence_None0", kept apart from the attack team's keys.
		string name = DataManager.Instance.getIdentityKey() + "Formation_" + BattleFormationType.ArenaDefence.ToString() + "_" + GameCore.singleTon().maskFormationHero.ToString() + pIndex;
		return name;
	}
}
