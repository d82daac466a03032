/*
 * Extends the formation cell with HP and MP bars, a dead sign, ChessSign and a revive event. The
 * hero-card overload stores the hero ID and hides the name. It shows ChessSign only for an HP
 * ratio strictly between 0 and 1 and the dead sign at 0 or below, then enables choosing and
 * disables revive. The name-based overload hides both signs. resurge raises resurgeEvent with the
 * stored hero ID, and playRebirthEff spawns its effect only when a prefab is assigned.
 */
using UnityEngine;

public class RelicFormationAdvanceCell : RelicFormationCell
{
	[HideInInspector]
	public bool isDead;

	[SerializeField]
	protected UIProgressBar hpBar;

	[SerializeField]
	protected UIProgressBar mpBar;

	[SerializeField]
	protected GameObject deadSign;

	[SerializeField]
	protected GameObject ChessSign;

	[SerializeField]
	protected UIButton chooseButton;

	[SerializeField]
	protected UIButton resurgeButton;

	[SerializeField]
	private GameObject RebirthEffPrefab;

	public event EventWithOneArg<int> resurgeEvent;

	public void configFormationAdvancedCell(HeroCardUnitData pHeroCardUnitData, float pHpRatio, float pMpRatio)
	{
		mHeroId = pHeroCardUnitData.heroBaseData.heroId;
		configFormationCell(pHeroCardUnitData);
		labelName.gameObject.SetActive(false);
		hpBar.value = pHpRatio;
		mpBar.value = pMpRatio;
		ChessSign.SetActive(pHpRatio > 0f && pHpRatio < 1f);
		deadSign.SetActive(pHpRatio <= 0f);
		chooseButton.enabled = true;
		chooseButton.collider.enabled = true;
		resurgeButton.enabled = false;
		resurgeButton.collider.enabled = false;
	}

	public void configFormationAdvanceCell(string pHeroName, string pIconName, int pStarCount, int pQuality, int pLevel, float pHpRatio, float pMpRatio)
	{
		configFormationCell(pHeroName, pIconName, pStarCount, pQuality, pLevel);
		hpBar.value = pHpRatio;
		mpBar.value = pMpRatio;
		ChessSign.SetActive(false);
		deadSign.SetActive(false);
	}

	public void resurge()
	{
		if (this.resurgeEvent != null)
		{
			this.resurgeEvent(mHeroId);
		}
	}

	public void playRebirthEff()
	{
		if (RebirthEffPrefab != null)
		{
			NGUITools.AddChild(base.gameObject, RebirthEffPrefab);
		}
	}
}
