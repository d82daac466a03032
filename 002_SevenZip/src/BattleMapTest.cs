/*
 * Drives a test battle scene: a formation window picks a hero, then one player-controlled copy and
 * one automatic enemy copy of that hero are spawned. UI buttons then fire each skill or move the
 * enemy through die, revive, state and position changes. Start opens the formation window through
 * a coroutine, and its confirm event calls startBattle. startBattle must run before any skill,
 * enemy or rune method, since those read master, enemy and playerAvatar. backToFormation and
 * returnToWorld clear the treasure, buff, skill and hero managers, and the effect-quality tab is
 * kept in step with a PlayerPrefs entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleMapTest : MonoBehaviour {

    /// <summary>
    /// Index 0 shows the hero's own icon and indexes 1 to 4 show its four skills, so at least five
    /// entries are needed; each icon's grandparent object is the slot that gets shown.
    /// </summary>
    public UITexture[] skillIcons;
    /// <summary>
    /// Index 0 is the master's spawn point and index 5 is the enemy's spawn and reset point, so at
    /// least six entries are needed.
    /// </summary>
    public Transform[] initHeroPostions;
    public Transform herosParent;
    public GameObject funcitonPart;
    public BattleCameraController cameraController;
    /// <summary>
    /// Selects which model, icon and skill ids startBattle reads from the hero metadata, and is
    /// also written into the hero card data.
    /// </summary>
    public int avatarIndex;
    public int runeID;
    public TabViewButton qualityTab;
    /// <summary>
    /// Level passed when the unique skill runs; skill2Level to skill4Level serve the second to
    /// fourth skills, while the base skill always runs at level 1.
    /// </summary>
    public int skill1Level = 1;
    public int skill2Level = 1;
    public int skill3Level = 1;
    public int skill4Level = 1;
    private int heroId;
    /// <summary>
    /// Only set in startBattle, which liberateRune relies on.
    /// </summary>
    private Hero playerAvatar;

    private Hero master;
    private Hero enemy;
    private FormationPanelRoot formationView;

    // Use this for initialization
    void Start()
    {
        cameraController.enabled = false;
        StartCoroutine("delayOpenFormation");
        // The preference holds a quality level starting at 1 and the tab index starts at 0, so the
        // default of 1 selects tab 0; setQuality applies the reverse mapping.
        qualityTab.setInitTab(PlayerPrefs.GetInt(PlayerPrefType.EffectQuality.ToString(), 1)-1);
        qualityTab.chooseEvent += setQuality;
    }

    protected IEnumerator delayOpenFormation()
    {
        // Moves the window opening out of Start and into this coroutine.
        yield return new WaitForSeconds(0.0F);
        funcitonPart.SetActive(false);
        formationView = (FormationPanelRoot)UIWindowManager.Instance.OpenWindow(WindowID.FormationPanel);
        formationView.initFormationPanel(BattleFormationType.AllHeroes);
        // The confirm event hands the selected hero id list to startBattle, and the exit event
        // leads to returnToWorld.
        formationView.sureEvent += startBattle;
        formationView.exitEvent += returnToWorld;
    }

    private void startBattle(List<int> pHeroIDs)
    {
        funcitonPart.SetActive(true);
        playerAvatar = Singleton<HeroManager>.Instance.createPlayerAvatar();
        cameraController.enabled = true;
        UIWindowManager.Instance.CloseWindow(WindowID.FormationPanel);
        // Only the first selected id is used, so the list must hold at least one id.
        heroId = pHeroIDs[0];
        HeroMetadata tMetadata = HeroDataStore.getDataByHeroID(heroId);
        // Master and enemy are both configured from this one card and the same model id, so they
        // start with identical stats.
        HeroCardUnitData tDate = new HeroCardUnitData(heroId,true);
        tDate.heroBaseData.avatarIndex = this.avatarIndex;
        this.master = Singleton<HeroManager>.Instance.createHero(HeroGroup.Friend, HeroDataStore.getModelIdOfAvatarIndex(tMetadata, avatarIndex));
        master.transform.rotation = Singleton<HeroManager>.Instance.getHeroRotationOfGroup(HeroGroup.Friend);
        master.transform.position = this.initHeroPostions[0].position;
        master.configHero(HeroPropertyConfig.configFromHeroCard(tDate),false);
        // The master is driven by the skill buttons, while the enemy below has isAuto set to true.
        master.isAuto = false;
        master.isFocusable = true;
        master.isUndead = true;
       
        this.enemy =  Singleton<HeroManager>.Instance.createHero(HeroGroup.Enemy, HeroDataStore.getModelIdOfAvatarIndex(tMetadata, avatarIndex));
        enemy.transform.rotation = Singleton<HeroManager>.Instance.getHeroRotationOfGroup(HeroGroup.Enemy);
        enemy.transform.position = this.initHeroPostions[5].position;
        enemy.configHero(HeroPropertyConfig.configFromHeroCard(tDate),false);
        enemy.isAuto = true;
        enemy.isFocusable = false;
        enemy.isUndead = true;

        //君主技能图标！！
        this.skillIcons[0].mainTexture = ResourceLoader.loadHeroIcon(HeroDataStore.getIconOfAvatarIndex(tMetadata, avatarIndex));

        //专属技能
        if (SkillPrototypeDataStore.getDataByID(HeroDataStore.getUniqueSkillIdOfAvatarIndex(tMetadata, avatarIndex)) != null)
        {
            // Both branches show the slot and only the texture differs: a skill id with no
            // prototype gets the fixed placeholder task icon from the else branch.
            skillIcons[1].transform.parent.parent.gameObject.SetActive(true);
            skillIcons[1].mainTexture = ResourceLoader.loadSkillIcon(SkillPrototypeDataStore.getDataByID(HeroDataStore.getUniqueSkillIdOfAvatarIndex(tMetadata, avatarIndex)).skillIcon);
        }
        else
        { 
            skillIcons[1].transform.parent.parent.gameObject.SetActive(true);
            this.skillIcons[1].mainTexture = ResourceLoader.loadTaskIcon("icon_90100004");
        }

        //第2个技能
        if (SkillPrototypeDataStore.getDataByID(HeroDataStore.getSecondSkillIdOfAvatarIndex(tMetadata, avatarIndex)) != null)
        {
            // Slots 2 to 4 repeat the same pattern for the second, third and fourth skill ids.
            skillIcons[2].transform.parent.parent.gameObject.SetActive(true);
            skillIcons[2].mainTexture = ResourceLoader.loadSkillIcon(SkillPrototypeDataStore.getDataByID(HeroDataStore.getSecondSkillIdOfAvatarIndex(tMetadata, avatarIndex)).skillIcon);
        }
        else
        { 
            skillIcons[2].transform.parent.parent.gameObject.SetActive(true);
            this.skillIcons[2].mainTexture = ResourceLoader.loadTaskIcon("icon_90100004");
        }

        //第3个技能
        if (SkillPrototypeDataStore.getDataByID(HeroDataStore.getThirdSkillIdOfAvatarIndex(tMetadata, avatarIndex)) != null)
        {
            skillIcons[3].transform.parent.parent.gameObject.SetActive(true);
            skillIcons[3].mainTexture = ResourceLoader.loadSkillIcon(SkillPrototypeDataStore.getDataByID(HeroDataStore.getThirdSkillIdOfAvatarIndex(tMetadata, avatarIndex)).skillIcon);
        }
        else
        {
            skillIcons[3].transform.parent.parent.gameObject.SetActive(true);
            this.skillIcons[3].mainTexture = ResourceLoader.loadTaskIcon("icon_90100004");
        }

        //第4个技能
        if (SkillPrototypeDataStore.getDataByID(HeroDataStore.getForthSkillIdOfAvatarIndex(tMetadata, avatarIndex)) != null)
        {
            skillIcons[4].transform.parent.parent.gameObject.SetActive(true);
            skillIcons[4].mainTexture = ResourceLoader.loadSkillIcon(SkillPrototypeDataStore.getDataByID(HeroDataStore.getForthSkillIdOfAvatarIndex(tMetadata, avatarIndex)).skillIcon);
        }
        else
        { 
            skillIcons[4].transform.parent.parent.gameObject.SetActive(true);
            this.skillIcons[4].mainTexture = ResourceLoader.loadTaskIcon("icon_90100004");
        }
    }

    public void EnemyDead()
    { 
        // EnemyAlive undoes this by reactivating the enemy's object and returning it to the stand
        // action.
        this.enemy.actionManager.die();
    }

    public void EnemyAlive()
    { 
        this.enemy.gameObject.SetActive(true);
        this.enemy.actionManager.stand();
    }

    public void EnemyActive()
    { 
        // Paired with EnemyDeactive, which puts the enemy back into the Wait state.
        this.enemy.stateManager.changeState(HeroStateType.Aid);
    }

    public void EnemyDeactive()
    {
        this.enemy.stateManager.changeState(HeroStateType.Wait);
    }

    public void EnemyBack()
    {
        // Same point as the enemy's spawn in startBattle.
        this.enemy.transform.position = this.initHeroPostions[5].position;
    }


    public void setQuality(int pTab)
    {
        // Example: choosing tab 2 stores quality level 3.
        int qualityLevel = pTab+1;
        PlayerPrefs.SetInt(PlayerPrefType.EffectQuality.ToString(), qualityLevel);
    }

	public void skill_Base()
	{
		this.master.stateManager.curStateType = HeroStateType.Wait;//为了能够开始攻击
		
		// A new skill is created on every press from the skill id and model id; on null the method
		// returns with the state above already changed.
		Skill skill = Singleton<SkillManager>.Instance.createSkill(master.property.baseSkillId, this.master.property.heroModelID);
		if (skill == null)
		{
			return;
		}
		// No target is passed, and the base skill always runs at level 1.
		skill.execute(master, null, master.property.baseSkillId, 1, SkillPositionType.BaseSkill);
		// Each press subscribes on its own new skill object so that the master returns to stand
		// when that skill finishes.
		skill.finishEvent += currentSkill_finishEvent;
	}
	
	public void skill_Unique()
	{
		// The unique skill puts the master in ShowTime, whereas the other skill handlers use Wait.
		this.master.stateManager.curStateType = HeroStateType.ShowTime;
		
		Skill skill = Singleton<SkillManager>.Instance.createSkill(this.master.property.uniqueSkillId, this.master.property.heroModelID);
		if (skill == null)
		{
			return;
		}
		// The unique skill is leveled by skill1Level rather than by a field of its own.
		skill.execute(this.master, null, master.property.uniqueSkillId, this.skill1Level, SkillPositionType.UniqueSkill);
		skill.finishEvent += currentSkill_finishEvent;
	}
	
	public void skill_02()
	{
		this.master.stateManager.curStateType = HeroStateType.Wait;
		
		Skill skill = Singleton<SkillManager>.Instance.createSkill(master.property.secondSkillId, this.master.property.heroModelID);
		if (skill == null)
		{
			return;
		}
		skill.execute(master, null, master.property.secondSkillId, this.skill2Level, SkillPositionType.Skill02);
		skill.finishEvent += currentSkill_finishEvent;
	}
	
	public void skill_03()
	{
		this.master.stateManager.curStateType = HeroStateType.Wait;
		
		Skill skill = Singleton<SkillManager>.Instance.createSkill(this.master.property.thirdSkillId, this.master.property.heroModelID);
		if (skill == null)
		{
			return;
		}
		skill.execute(this.master, null, master.property.thirdSkillId, this.skill3Level, SkillPositionType.Skill03);
		skill.finishEvent += currentSkill_finishEvent;
	}
	
	public void skill_04()
	{
		this.master.stateManager.curStateType = HeroStateType.Wait;
		
		Skill skill = Singleton<SkillManager>.Instance.createSkill(master.property.forthSkillId, this.master.property.heroModelID);
		if (skill == null)
		{
			return;
		}
		skill.execute(master, null, master.property.forthSkillId, this.skill4Level, SkillPositionType.Skill04);
		skill.finishEvent += currentSkill_finishEvent;
	}
	
	private void currentSkill_finishEvent()
	{
		// Shared finish handler for all five skill methods.
		master.actionManager.stand();
	}

    public void liberateRune()
    {
        // Needs the avatar created in startBattle.
        playerAvatar.liberateRune(runeID);
    }

    private void returnToWorld()
    { 
        // Managers are cleared before the game state changes to the login state.
        clearAll();
        GameStateManager.Instance.changeState(GameStateType.LoginState);
    }


    public void backToFormation()
    { 
        // Undoes startBattle: heroes and battle objects are cleared so that the next confirm
        // creates fresh ones.
        cameraController.enabled = false;
        Singleton<TreasureManager>.Instance.clearTreasure();
        Singleton<BuffManager>.Instance.clearBuffs();
        Singleton<SkillManager>.Instance.clearSkills();
        Singleton<HeroManager>.Instance.clearAllHeroes();
        funcitonPart.SetActive(false);
        UIWindowManager.Instance.OpenWindow(WindowID.FormationPanel);
    }

    private void clearAll()
    {
        // The same four clears as backToFormation, without any camera or window changes.
        Singleton<TreasureManager>.Instance.clearTreasure();
        Singleton<BuffManager>.Instance.clearBuffs();
        Singleton<SkillManager>.Instance.clearSkills();
        Singleton<HeroManager>.Instance.clearAllHeroes();
    }
}
