/*
 * Extends the formation list cell with HP and MP bars and a dead state, raises a resurge event
 * carrying the cell's index, and can spawn a rebirth effect as a child.
 */
using UnityEngine;

public class FormationAdvancedCell : FormationCell
{
	[HideInInspector]
	public bool isDead = false;

	[SerializeField]
	protected UIProgressBar hpBar;
	[SerializeField]
	protected UIProgressBar mpBar;
	[SerializeField]
	protected GameObject deadSign;
	[SerializeField]
	protected UIButton chooseButton;
	[SerializeField]
	protected UIButton resurgeButton;
	[SerializeField]
	private GameObject RebirthEffPrefab;

	public event EventWithOneArg<int> resurgeEvent;

	//配置cell
	public void configFormationAdvancedCell(
		string pHeroName,
		string pIconName,
		int pStarCount,
		int pQuality,
		int pLevel,
		float pHpRatio,	
		float pMpRatio)
	{	
		configFormationCell(pHeroName, pIconName, pStarCount, pQuality, pLevel);
		hpBar.value = pHpRatio;
		mpBar.value = pMpRatio;
		// An HP ratio of 0 or below counts as dead. Exactly one of the two buttons is live, and
		// its collider is switched with it so the inactive button stops taking touches.
		deadSign.SetActive(pHpRatio <= 0);
		chooseButton.enabled = pHpRatio > 0;
		chooseButton.collider.enabled = pHpRatio > 0;
		resurgeButton.enabled = pHpRatio <= 0;
		resurgeButton.collider.enabled = pHpRatio <= 0;
	}

	public void resurge()
	{
		if (resurgeEvent != null) {
			resurgeEvent(mIndex);
		}
	}

	public void playRebirthEff(){
		if(RebirthEffPrefab != null){
			NGUITools.AddChild(gameObject, RebirthEffPrefab);
		}
	}
}
