/*
 * Shows a hero's name and icon and reports taps. The hero-card overload looks up the hero's
 * metadata, uses its avatar index to pick name and icon, and stores the hero ID. The plain
 * overload takes the values directly and leaves mHeroId as it was. choose raises chooseEvent with
 * mHeroId, and setChoosed toggles the selection sign.
 */
using UnityEngine;

public class RelicFormationCell : MonoBehaviour
{
	public EventWithOneArg<int> chooseEvent;

	public GameObject choosedSign;

	public UILabel labelName;

	public HeroIconItem heroIcon;

	[HideInInspector]
	public bool isChoosed;

	public int mHeroId;

	public void configFormationCell(HeroCardUnitData pHeroCardUnitData)
	{
		HeroMetadata dataByHeroID = HeroDataStore.getDataByHeroID(pHeroCardUnitData.heroBaseData.heroId);
		string iconOfAvatarIndex = HeroDataStore.getIconOfAvatarIndex(dataByHeroID, pHeroCardUnitData.heroBaseData.avatarIndex);
		int star = pHeroCardUnitData.heroBaseData.star;
		int quality = pHeroCardUnitData.heroBaseData.quality;
		int heroLevel = pHeroCardUnitData.heroBaseData.heroLevel;
		labelName.text = HeroDataStore.getNameOfAvatarIndex(dataByHeroID, pHeroCardUnitData.heroBaseData.avatarIndex);
		heroIcon.configHeroIconItem(iconOfAvatarIndex, star, quality, heroLevel);
		mHeroId = pHeroCardUnitData.heroBaseData.heroId;
	}

	public void configFormationCell(string pHeroName, string pIconName, int pStarCount, int pQuality, int pLevel)
	{
		labelName.text = pHeroName;
		heroIcon.configHeroIconItem(pIconName, pStarCount, pQuality, pLevel);
	}

	public void setChoosed(bool pChoosed)
	{
		isChoosed = pChoosed;
		choosedSign.SetActive(pChoosed);
	}

	public void choose()
	{
		if (chooseEvent != null)
		{
			chooseEvent(mHeroId);
		}
	}
}
