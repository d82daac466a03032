/*
 * Base list cell that shows a hero's name and icon, keeps the chosen mark in step with isChoosed,
 * and reports taps as an event carrying the cell's list index (mIndex).
 */
using UnityEngine;

public class FormationCell : ListCell
{
	[HideInInspector]
	public bool isChoosed = false;

	[SerializeField]
	public GameObject choosedSign;
	[SerializeField]
	protected UILabel labelName;
	[SerializeField]
	protected HeroIconItem heroIcon;

	public event EventWithOneArg<int> chooseEvent;
	
	public void configFormationCell(
		string pHeroName, 
		string pIconName, 
		int pStarCount, 
		int pQuality,
		int pLevel)
	{
		labelName.text = pHeroName;
		heroIcon.configHeroIconItem(pIconName, pStarCount, pQuality, pLevel);
	}
	
	public void setChoosed(bool pChoosed)
	{
		isChoosed = pChoosed;
		choosedSign.SetActive(pChoosed);
	}
	
	public void choose(){
		if (chooseEvent != null) {
			chooseEvent(mIndex);
		}		
	}
}
