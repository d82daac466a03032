/*
 * Lets the player pick up to five heroes for a main-line battle. OnOpen gathers the owned hero IDs
 * allowed by the formation mask, restores the saved lineup from PlayerPrefs, then reloads the list
 * view, which builds cells through the ListViewDelegate callbacks. choosedIDs is kept in
 * heroNumber order, and the FormationPreview holds one hero per position in it. Every add or
 * remove therefore touches both, then recomputes power and rewrites the saved keys. sure starts
 * the battle only with enough picks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FormationPanel_MainLine : FormationPanelBase , ListViewDelegate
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
	/// Created once on first open and only reactivated afterwards.
	/// </summary>
	private FormationPreview preview;

	[SerializeField]
	private UILabel labelPower;

	[SerializeField]
	private GameObject cellPrefab;

	[SerializeField]
	private GameObject previewPrefab;

	private float totalPower = 0;

	/// <summary>
	/// Replaced with the filtered owned heroes on every open.
	/// </summary>
	protected List<int> allHeroIDs = new List<int>{ 1, 2, 3, 4, 5 ,6 ,7 };

	protected List<int> heroIDs = new List<int>();

	protected List<int> choosedIDs = new List<int>();

	protected override void OnOpen (params object[] args)
	{
		if(preview != null){
			preview.gameObject.SetActive(true);
		}else{
			preview = ((GameObject)GameObject.Instantiate(previewPrefab)).GetComponent<FormationPreview>();
			preview.initFormationPreview(previewTopLeft,previewBottomRight);
		}
		allHeroIDs = new List<int>();
		HeroList.setDelegate(this);
		tabView.chooseEvent += new EventWithOneArg<int>(chooseType);

        foreach ( HeroCardUnitData cardData in HeroCardData.GetAllHeroList() )
        {
            HeroMetadata heroData = HeroDataStore.getDataByHeroID( cardData.heroBaseData.heroId );
            // None, Physical and Magical admit every owned hero; another mask admits only heroes
            // whose mainAttribute equals its integer value.
            if ( GameCore.singleTon().maskFormationHero == HeroMainAttribute.None
                || GameCore.singleTon().maskFormationHero == HeroMainAttribute.Physical 
                || GameCore.singleTon().maskFormationHero == HeroMainAttribute.Magical)
            {
                allHeroIDs.Add( cardData.heroBaseData.heroId );
            }
            else
            {
				if (heroData.mainAttribute == (int)GameCore.singleTon().maskFormationHero)
                {
                    allHeroIDs.Add( cardData.heroBaseData.heroId );
                }
            }
        }
		heroIDs = allHeroIDs;
		// Normal mode skips restoring while the fight-screen guide check returns true; other modes
		// always restore.
		if(GameCore.singleTon().gameMode == GameMode.Normal){
			if(Singleton<GuideManager>.Instance.CheckGuide(GuideTirggerType.FightScreen,true)){
			}else{
				loadFormation();
			}
		}else{
			//从存档里读取阵型
			loadFormation();
		}
		HeroList.reloadData();
		
        HeroList.backToTop();
	}

	protected override void OnClose ()
	{
		if(preview != null){
			preview.gameObject.SetActive(false);
		}
	}

	private void resetPower(){
		totalPower = 0f;
		foreach(Hero hero in preview.heroes){
			totalPower += hero.property.getProperty(HeroAttributeType.CombatValue);
		}
		this.labelPower.text = string.Format(Localization.Get("CombatValue"), totalPower);
	}

	/// <summary>
	/// A tab n above 0 keeps heroes with heroPosition n-1. Picks are kept by ID, so they persist
	/// across tabs.
	/// </summary>
	private void chooseType(int pIndex){
		HeroList.backToTop();
		if(pIndex == 0){
			heroIDs = allHeroIDs;
		} else {
			heroIDs = new List<int>();
			foreach(int heroID in allHeroIDs){
				if(HeroDataStore.getDataByHeroID(heroID).heroPosition == pIndex - 1){
					heroIDs.Add(heroID);
				}
			}
		}
		HeroList.reloadData();
	}

	public void chooseHeroWithStr(string pIndexStr){
		chooseHero(int.Parse(pIndexStr));
	}

	/// <summary>
	/// pIndex is a position in heroIDs. A chosen hero is removed from the preview at its current
	/// position before the ID leaves choosedIDs, since IndexOf needs it still present.
	/// </summary>
	private void chooseHero(int pIndex){
        if (pIndex >= HeroList.getCells().Count)
		{
			return;
		}
		FormationCell cell = (FormationCell)HeroList.getCellByIndex(pIndex);
		if(cell.isChoosed){
			cell.setChoosed(false);
			preview.removeOne(choosedIDs.IndexOf(heroIDs[pIndex]));
			choosedIDs.Remove(heroIDs[pIndex]);
		}else if (choosedIDs.Count < 5){
            if (choosedIDs.Count == 0)
            {
                choosedIDs.Add(heroIDs[pIndex]);
            }
            else
            {
                // insertPos counts picks with a smaller heroNumber. With picks numbered 3, 8, 10
                // and a new 9, it gives 2, so the list becomes 3, 8, 9, 10. An equal number goes
                // before its equals.
                int insertPos = 0;
                float number = (float)(HeroDataStore.getDataByHeroID(heroIDs[pIndex]).heroNumber);
                for (int i = 0; i < choosedIDs.Count; i++)
                {
                    float chooed = (float)(HeroDataStore.getDataByHeroID(choosedIDs[i]).heroNumber);
                    if (number > chooed)
                    {
                        insertPos++;
                    }
                }
                if (insertPos >= choosedIDs.Count)
                {
                    choosedIDs.Add(heroIDs[pIndex]);
                }
                else
                {
                    choosedIDs.Insert(insertPos, heroIDs[pIndex]);
                }
            }
            cell.setChoosed(true);
            HeroCardUnitData unitData = HeroCardData.getHeroCardUnitData(heroIDs[pIndex]);
            // The preview slot follows the new position in choosedIDs; a hero without card data
            // uses avatar 0.
            preview.addOne(choosedIDs.IndexOf(heroIDs[pIndex]), heroIDs[pIndex], unitData == null ? 0 : unitData.heroBaseData.avatarIndex);
            // The hero's saying sound uses the model of avatar index 0.
            Singleton<SoundManager>.Instance.playHeroSayingSound(
                HeroDataStore.getModelIdOfAvatarIndex(
                    HeroDataStore.getDataByHeroID(heroIDs[pIndex]), 0));
		}
		resetPower();
		saveFormation();
	}

	public void removeHero(string pIndexStr){
		// The string is a position in choosedIDs, which matches the preview slot removed below;
		// positions past the end are ignored.
		int index = int.Parse(pIndexStr);
		if(index >= choosedIDs.Count) return;
		foreach(FormationCell cell in HeroList.getCells()){
			if(heroIDs[cell.index] == choosedIDs[index]){
				cell.setChoosed(false);
			}
		}
		preview.removeOne(index);
		choosedIDs.RemoveAt(index);
		resetPower();
		saveFormation();
	}
	private void saveFormation(){
		for(int i = 0; i < choosedIDs.Count; i++){
			PlayerPrefs.SetInt(getFormationName(i), choosedIDs[i]);
		}
		// Keys up to slot five get -1, so a shorter lineup clears older entries.
		for(int i = choosedIDs.Count; i < 5; i++){
			PlayerPrefs.SetInt(getFormationName(i), -1);
		}
	}
	/// <summary>
	/// Saved IDs not in heroIDs, including -1, are skipped. Kept ones enter the preview in saved
	/// order without re-sorting.
	/// </summary>
	private void loadFormation(){
		for(int i = 0; i < 5; i++){
			int heroID = PlayerPrefs.GetInt(getFormationName(i),-1);
			if(heroIDs.Contains(heroID)){
				HeroCardUnitData unitData = HeroCardData.getHeroCardUnitData(heroID);
				choosedIDs.Add(heroID);
				preview.addOne(choosedIDs.IndexOf(heroID),heroID,unitData==null?0:unitData.heroBaseData.avatarIndex);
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
	  	HeroMetadata hData = HeroDataStore.getDataByHeroID(heroIDs[pIndex]);
	  	HeroCardUnitData hCardInfo = HeroCardData.getHeroCardUnitData(heroIDs[pIndex]);
	  	int heroLevel = 0;
	  	int heroQuality = 0;
	  	int heroStar = 0;
		int avatarIndex = 0;
        // Without card data the cell shows level, quality and star 0 and avatar 0.
        if (HeroCardData.getHeroCardUnitData(heroIDs[pIndex]) != null)
        {
            heroLevel = hCardInfo.heroBaseData.heroLevel;
            heroQuality = hCardInfo.heroBaseData.quality;
            heroStar = hCardInfo.heroBaseData.star;
			avatarIndex = hCardInfo.heroBaseData.avatarIndex;
        }
		FormationCell cell = NGUITools.AddChild(pContainer.gameObject, cellPrefab).GetComponent<FormationCell>();
        cell.configFormationCell(HeroDataStore.getNameOfAvatarIndex(hData, avatarIndex),
                                HeroDataStore.getIconOfAvatarIndex(hData, avatarIndex), heroStar, heroQuality, heroLevel);
		cell.chooseEvent += new EventWithOneArg<int>(chooseHero);
		if(choosedIDs.Contains(heroIDs[pIndex])){
			cell.setChoosed(true);
		}
	  	return cell;
    }

    public void finishLoading (UIGrid pContainer)
    {
	  
    }

	public void sure(){
		if(choosedIDs.Count <= 0) return;
		// With 3 owned heroes and 2 picked, this calls JudgeChoosedCount(2, 3); with 3 picked it
		// goes straight to reallyFight. No picks does nothing.
		int needChoosedCount = Mathf.Min(allHeroIDs.Count, 5);
		if(choosedIDs.Count < needChoosedCount){
			JudgeChoosedCount(choosedIDs.Count,needChoosedCount);
		}else{
			reallyFight();
		}
	}

	public void exit(){
		Singleton<SoundManager>.Instance.playerUISound(UISoundType.BackHome);
		if(exitDelegate != null){
			exitDelegate();
		}
	}

    /// <summary>
    /// Runs the base step, plays the battle sound, then hands the live choosedIDs list to
    /// sureDelegate.
    /// </summary>
    protected override void reallyFight()
    {
        base.reallyFight();
        Singleton<SoundManager>.Instance.playerUISound(UISoundType.BeginBattle);
        if (sureDelegate != null)
        {
            sureDelegate(choosedIDs);
        }
    }

	/// <summary>
	/// The key includes the MainLine type, so each battle type keeps separate lineups under the
	/// same identity and mask.
	/// </summary>
	private string getFormationName(int pIndex){
		string name = Singleton<DataManager>.Instance.getIdentityKey()+"Formation_"+BattleFormationType.MainLine.ToString()+"_"+GameCore.singleTon().maskFormationHero.ToString()+pIndex;
		return name;
	}


}
