/*
 * Popup describing one crusade enemy. initBurningCrusadeEnemyDetail stores the config and fills
 * the player header and the sweep cost, white when affordable and red when not. It also fills the
 * formation cells, the count and the open state. fight and swept only raise fightEvent and
 * sweptEvent for the owner, and closeDetail reverses the scale tween and destroys the popup
 * afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

public class BurningCrusadeEnemyDetail : MonoBehaviour 
{
	private CrusadeEnemyDetailConfig	config;

	public UITexture 		texPlayerIcon;

	public UILabel 			labelName;

	public UILabel 			labelBattlePoint;

	public UILabel 			labelLevel;

	public UILabel 			labelSweepDiamond;

	public UIGrid 			formationGrid;

	public BurningCrusadeEnemyCell[]	formationCells;

	public UILabel 			labelCount;

	public GameObject 		fightButton;

	public GameObject 		notOpenSign;

	public TweenScale		mTweenScale;

	#region event & method

	public event EventWithNoArgs fightEvent;

	public event EventWithNoArgs sweptEvent;

	public void initBurningCrusadeEnemyDetail(CrusadeEnemyDetailConfig pConfig)
	{
		config = pConfig;

		texPlayerIcon.mainTexture 		= ResourceLoader.loadHeroIcon(config.playerIcon);
		labelName.text 					= config.playerName;
		labelBattlePoint.text 			= string.Format(Localization.Get("CombatValue"),config.battlePoint);
		labelLevel.text 				= "Lv."+config.playerLevel;
		labelSweepDiamond.text 			= Tools.ChangeColor(config.sweepDiamond.ToString(), config.isDiamondEnough ? TextColor.White : TextColor.Red);

		// Hero ids are collected and ordered with HeroDataStore.compareHero, so the cells follow
		// that order rather than the order the enemies arrive in.
		List<int>	tHeroIDList = new List<int>();

		foreach (CrusadeEnemyFormationData tEnemy in config.sourceData.enemies)
		{
			tHeroIDList.Add(tEnemy.heroID);
		}

		tHeroIDList.Sort(HeroDataStore.compareHero);

		// Cells beyond the enemy count are hidden: 5 cells with 3 enemies show cells 0–2 and hide
		// 3 and 4. Enemies past the last cell are not shown.
		for (int tHeroIndex=0; tHeroIndex<formationCells.Length; tHeroIndex++)
		{
			if (tHeroIndex < config.sourceData.enemies.Count)
			{
				// Each cell looks up the enemy and its HP/MP state by hero id in the sorted order.
				CrusadeEnemyFormationData	tEnemy 	= config.sourceData.getEnemy(tHeroIDList[tHeroIndex]);
				CrusadeHeroStateData 		tState 	= config.sourceData.getEnemyState(tHeroIDList[tHeroIndex]);
				HeroMetadata				tMetadata = HeroDataStore.getDataByHeroID(tEnemy.heroID);
				formationCells[tHeroIndex].gameObject.SetActive(true);
				formationCells[tHeroIndex].configBurningCrusadeEnemyCell(HeroDataStore.getIconOfAvatarIndex(tMetadata,0), tEnemy.heroStar, tEnemy.heroQuality, tEnemy.heroLevel, tState.hpRatio, tState.mpRatio);
			}
			else 
			{
				formationCells[tHeroIndex].gameObject.SetActive(false);
			}
		}
		formationGrid.repositionNow = true;

		// Shown as current/max, for example 4/15 with the default maxCount.
		labelCount.text 				= config.currentCount +"/"+ config.maxCount;

		// Only one of the fight button and the not-open sign is visible.
		fightButton.SetActive(config.isOpen);
		notOpenSign.SetActive(!config.isOpen);
	}



	public void closeDetail()
	{
        mTweenScale.onFinished.Add(new EventDelegate(close));
        mTweenScale.PlayReverse();
	}

	private void close()
	{
		Destroy(gameObject);
	}

	public void fight()
	{
		if (fightEvent != null)
		{
			fightEvent();
		}
	}

	public void swept()
	{
		if (sweptEvent != null)
		{
			sweptEvent();
		}
	}

	#endregion
}
