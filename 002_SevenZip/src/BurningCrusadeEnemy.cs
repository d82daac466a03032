/*
 * One enemy slot on the crusade map. After setIndex, configBurningCrusadeEnemy loads the player
 * icon and shows the taken and current state, and click raises clickEvent with the slot index.
 */
using UnityEngine;

public class BurningCrusadeEnemy : MonoBehaviour 
{
	[SerializeField]
	private UITexture	iconHero;

	[SerializeField]
	private UISprite	frame;

	[SerializeField]
	private UIButton	clickButton;

	[SerializeField]
	private GameObject	currentSign;


	private int 	index;

	public event EventWithOneArg<int> clickEvent;

	#region  event & method

	public void setIndex(int pIndex)
	{
		index = pIndex;
	}

	public void configBurningCrusadeEnemy(string pPlayerIcon, bool pIsTaken, bool pIsCurrent)
	{
		iconHero.mainTexture 	= ResourceLoader.loadHeroIcon(pPlayerIcon);
		frame.spriteName        = pIsTaken ? "guanqiadituyangshi_background_touxiang_off" : "guanqiadituyangshi_background_touxiang";
		// A taken enemy gets a red channel of 0, which tints the icon. The other channels are
		// kept.
		iconHero.color          = new Color(pIsTaken ? 0 : 1, iconHero.color.g, iconHero.color.b, iconHero.color.a);
		// Taken enemies cannot be clicked.
		clickButton.enabled 	= !pIsTaken;
		currentSign.SetActive(pIsCurrent);

	}

	public void click()
	{
		if (clickEvent != null)
		{
			clickEvent(index);
		}
	}

	#endregion
}
