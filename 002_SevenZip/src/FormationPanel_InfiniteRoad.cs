/*
 * Lets the player pick heroes for an infinite-road battle. OnOpen collects the owned hero IDs
 * allowed by the formation mask, serves them to a list view through the ListViewDelegate
 * callbacks, and restores a saved lineup from PlayerPrefs. choosedIDs drives the chosen marks, the
 * ready-slot row and the saved keys. heroIDs is the current tab's subset of allHeroIDs, and cell
 * indices point into heroIDs. The number of fillable slots, out of twelve, comes from the player's
 * level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FormationPanel_InfiniteRoad : FormationPanelBase , ListViewDelegate
{

	[SerializeField]
	private TabView tabView;

	[SerializeField]
	private ListView HeroList;

	[SerializeField]
	private Transform previewTopLeft;

	[SerializeField]
	private Transform previewBottomRight;
	private FormationPreview preview;

	[SerializeField]
	private UILabel labelPower;

	[SerializeField]
	private GameObject cellPrefab;

	[SerializeField]
	private GameObject previewPrefab;

	private float totalPower = 0;

	protected List<int> allHeroIDs = new List<int>{ 1, 2, 3, 4, 5 ,6 ,7 };

	protected List<int> heroIDs = new List<int>();

	protected List<int> choosedIDs = new List<int>();

    /// <summary>
    /// Fillable slot count, taken from the player's level. chooseHero stops adding at this count,
    /// and loadFormation reads only this many keys.
    /// </summary>
    private int INFINITEROAD_CANCOUNT = 0;
    /// <summary>
    /// The slot loops index 0 to 11, so ReadyHeroList, LockSprite and LockLevelList each need
    /// twelve entries.
    /// </summary>
    private int INFINITEROAD_MAXCOUNT = 12;
	/// <summary>
	/// loadTimeCrackList sets each slot's index to its hero's position in heroIDs, so a slot's
	/// chooseEvent reports a list index.
	/// </summary>
	public List<FormationCell> ReadyHeroList;

	public List<GameObject> LockSprite;
	public List<UILabel> LockLevelList;


    protected override void OnOpen(params object[] args)
    {
        INFINITEROAD_CANCOUNT = InfiniteRoadHeroCountDataStore.getMaxHeroCountByLevel(PlayerDetailData.getCurrent().level);
        for (int i = 0; i < INFINITEROAD_MAXCOUNT; i++)
        {
            ReadyHeroList[i].chooseEvent += new EventWithOneArg<int>(chooseHero);
        }
        for (int j = 0; j < INFINITEROAD_MAXCOUNT; j++)
        {
            // Slot j reads count entry j+1. For example, slot 0 uses count 1, whose playerLevel
            // fills the lock text.
            if (InfiniteRoadHeroCountDataStore.getDataByCount(j + 1) != null)
            {
                LockLevelList[j].text = string.Format(Localization.Get("TimeCrackLevelLock"),
                    InfiniteRoadHeroCountDataStore.getDataByCount(j+1).playerLevel.ToString());
            }
        }

        if (preview != null)
        {
            preview.gameObject.SetActive(true);
        }
        else
        {
            preview = ((GameObject)GameObject.Instantiate(previewPrefab)).GetComponent<FormationPreview>();
            preview.initFormationPreview(previewTopLeft, previewBottomRight);
        }
        allHeroIDs = new List<int>();
        HeroList.setDelegate(this);
        tabView.chooseEvent += new EventWithOneArg<int>(chooseType);

        foreach (HeroCardUnitData cardData in HeroCardData.GetAllHeroList())
        {
            HeroMetadata heroData = HeroDataStore.getDataByHeroID(cardData.heroBaseData.heroId);
            // The None, Physical and Magical masks admit every owned hero; any other mask admits
            // only heroes whose mainAttribute equals its integer value.
            if (GameCore.singleTon().maskFormationHero == HeroMainAttribute.None
                || GameCore.singleTon().maskFormationHero == HeroMainAttribute.Physical
                || GameCore.singleTon().maskFormationHero == HeroMainAttribute.Magical)
            {
                allHeroIDs.Add(cardData.heroBaseData.heroId);
            }
            else
            {
                if (heroData.mainAttribute == (int)GameCore.singleTon().maskFormationHero)
                {
                    allHeroIDs.Add(cardData.heroBaseData.heroId);
                }
            }
        }
        // Same list instance, not a copy.
        heroIDs = allHeroIDs;
        // In Normal mode the saved lineup is skipped while the fight-screen guide check returns
        // true.
        if (GameCore.singleTon().gameMode == GameMode.Normal)
        {
            if (Singleton<GuideManager>.Instance.CheckGuide(GuideTirggerType.FightScreen, true))
            {
            }
            else
            {
                loadFormation();
            }
        }
        else
        {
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
	/// Tab 0 shows all heroes; tab n keeps heroes with heroPosition n-1, so tab 2 keeps position 1.
	/// Picks are kept by ID and survive the switch, but slot indices into heroIDs must be rebuilt.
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
		loadTimeCrackList();
	}

	/// <summary>
	/// The string is a position in choosedIDs; positions past the end are ignored.
	/// </summary>
	public void removeHero(string pIndexStr){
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

	private void chooseHero(int pIndex){
        // A ready slot whose hero is not in the current tab has index -1 and stops here.
        if (pIndex < 0 || pIndex >= HeroList.getCells().Count)
		{
			return;
		}
        FormationCell cell = (FormationCell)HeroList.getCellByIndex(pIndex);

        // A chosen cell is cleared and its ID removed. Otherwise the ID is appended only below the
        // cap, though the keys are resaved either way.
        if (cell.isChoosed)
		{
		    cell.setChoosed(false);
			choosedIDs.Remove(heroIDs[pIndex]);
		}else{
            if (choosedIDs.Count < INFINITEROAD_CANCOUNT)
			{
				choosedIDs.Add(heroIDs[pIndex]);
                cell.setChoosed(true);
			}
		}
		saveFormation();
		loadTimeCrackList();
	}

    /// <summary>
    /// Example: cap 6 with 4 picks shows slots 0-3 with their heroes, hides 4-11, and locks 6-11.
    /// </summary>
    private void loadTimeCrackList()
    {
        for (int i = 0; i < INFINITEROAD_MAXCOUNT; i++)
        {
            if (i < choosedIDs.Count)
            {
                int heroID = choosedIDs[i];
				ReadyHeroList[i].index = heroIDs.IndexOf(heroID);
				ReadyHeroList[i].gameObject.SetActive(true);
				HeroMetadata data = HeroDataStore.getDataByHeroID(heroID);
				HeroCardUnitData cardData = HeroCardData.getHeroCardUnitData(heroID);
				ReadyHeroList[i].configFormationCell(HeroDataStore.getNameOfAvatarIndex(data,cardData.heroBaseData.avatarIndex), 
					HeroDataStore.getIconOfAvatarIndex(data,cardData.heroBaseData.avatarIndex),
					cardData.heroBaseData.star, cardData.heroBaseData.quality, cardData.heroBaseData.heroLevel);
            }
            else
            {
				ReadyHeroList[i].gameObject.SetActive(false);
            }
            LockSprite[i].gameObject.SetActive( i >= INFINITEROAD_CANCOUNT);
        }
    }

	/// <summary>
	/// Keys holding -1 or an ID outside heroIDs are skipped, so the remaining picks close up in
	/// saved order.
	/// </summary>
	private void loadFormation(){
        for (int i = 0; i < INFINITEROAD_CANCOUNT; i++)
		{
			int heroID = PlayerPrefs.GetInt(getFormationName(i),-1);
            if (heroIDs.Contains(heroID))
			{
				choosedIDs.Add(heroID);
			}
		}
        loadTimeCrackList();
        labelPower.transform.parent.gameObject.SetActive(false);
	}
	/// <summary>
	/// Writing -1 up to slot twelve clears keys left from a longer lineup.
	/// </summary>
	private void saveFormation(){
		for(int i = 0; i < choosedIDs.Count; i++){
			PlayerPrefs.SetInt(getFormationName(i), choosedIDs[i]);
		}
		for(int j = choosedIDs.Count; j < INFINITEROAD_MAXCOUNT; j++){
			PlayerPrefs.SetInt(getFormationName(j), -1);
		}
	}

	public int numberOfCells (UIGrid pContainer)
    {
        return heroIDs.Count;
	}

    /// <summary>
    /// Heroes without card data show level, quality and star 0 with avatar 0.
    /// </summary>
    public ListCell configCellWithIndex (UIGrid pContainer, int pIndex)
    {
	  	HeroMetadata hData = HeroDataStore.getDataByHeroID(heroIDs[pIndex]);
	  	HeroCardUnitData hCardInfo = HeroCardData.getHeroCardUnitData(heroIDs[pIndex]);
	  	int heroLevel = 0;
	  	int heroQuality = 0;
	  	int heroStar = 0;
        int avatarIndex = 0;
        if (HeroCardData.getHeroCardUnitData(heroIDs[pIndex]) != null)
        {
            heroLevel = hCardInfo.heroBaseData.heroLevel;
            heroQuality = hCardInfo.heroBaseData.quality;
            heroStar = hCardInfo.heroBaseData.star;
            avatarIndex = hCardInfo.heroBaseData.avatarIndex;
        }
		FormationCell cell = NGUITools.AddChild (pContainer.gameObject, cellPrefab).GetComponent<FormationCell> ();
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
	/// <summary>
	/// Passes the live choosedIDs list with no minimum-count check.
	/// </summary>
	public void sure(){
		if(sureDelegate != null){
			sureDelegate(choosedIDs);
		}
	}
	public void exit(){
		Singleton<SoundManager>.Instance.playerUISound(UISoundType.BackHome);
		if(exitDelegate != null){
			exitDelegate();
		}
	}
	/// <summary>
	/// Slot 3 under the None mask gives a key ending "InfiniteRoad_None3", so each identity and
	/// mask keeps its own lineup.
	/// </summary>
	private string getFormationName(int pIndex){
		string name = Singleton<DataManager>.Instance.getIdentityKey()+"Formation_"+BattleFormationType.InfiniteRoad.ToString()+"_"+GameCore.singleTon().maskFormationHero.ToString()+pIndex;
		return name;
	}

}
