/*
 * One hero in the enemy formation. It shows the icon and sets the HP and MP bars from 0–1 ratios,
 * and the dead marker appears when the HP ratio is zero or below.
 */
using UnityEngine;

public class BurningCrusadeEnemyCell : MonoBehaviour 
{
	public HeroIconItem heroIcon;

	public UIProgressBar hpBar;

	public UIProgressBar mpBar;

	public GameObject deadSign;

	#region method 

	public void configBurningCrusadeEnemyCell(string pIconName, int pStarCount, int pQuality, int pLevel, float pHpRatio, float pMpRatio)
	{
		heroIcon.configHeroIconItem(pIconName, pStarCount, pQuality, pLevel);

		hpBar.value = pHpRatio;

		mpBar.value = pMpRatio;

        deadSign.SetActive(pHpRatio <= 0.0f);
	}

	#endregion
}
