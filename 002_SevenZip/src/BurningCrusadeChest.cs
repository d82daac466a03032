/*
 * Draws one crusade reward chest slot and reports clicks on it. The owner sets the slot index, and
 * then configBurningCrusadeChest picks the icon, the text and which input is live from the taken
 * and current flags. click raises clickEvent with the index, while showDetail and hideDetail
 * toggle a detail popup.
 */
using UnityEngine;

public class BurningCrusadeChest : MonoBehaviour 
{
	[SerializeField]
	private UISprite	iconChest;

	[SerializeField]
	private UILabel 	labelDetail;

	[SerializeField]
	private UIButton	clickButton;

	[SerializeField]
	private UIEventTrigger	checkButton;

	[SerializeField]
	private GameObject	currentSign;

	[SerializeField]
	private GameObject	detail;

	private int		index;

	public event EventWithOneArg<int> clickEvent;

	#region event & method

	public void setIndex(int pIndex)
	{
		index = pIndex;
	}

	public void configBurningCrusadeChest(bool pIsTaken, bool pIsCurrent)
	{
		// Metadata ids start at 1, so slot index 0 reads entry 1.
		BurningCrusadeMetadata	tMetadata = BurningCrusadeDataStore.getDataByID(index+1);
        iconChest.spriteName    = NounMapper.GetStateBoxName(tMetadata.bonusColour, pIsTaken, true);
		labelDetail.text		= Localization.Get(tMetadata.bonusDescriptionID.ToString());
		currentSign.SetActive(pIsCurrent);
		// Only the current, untaken chest can be claimed, and other untaken chests only allow
		// checking the detail. A taken chest enables neither input.
		clickButton.enabled     = !pIsTaken && pIsCurrent;
		clickButton.collider.enabled = !pIsTaken && pIsCurrent;
		checkButton.enabled 	= !pIsTaken && !pIsCurrent;
		checkButton.collider.enabled = !pIsTaken && !pIsCurrent;
	}

	public void click()
	{
		if (clickEvent != null)
		{
			clickEvent(index);
		}
	}

	public void showDetail()
	{
		// The world position is scaled by half the real height and offset by 410 and 200. If the
		// result falls in the right half or the top half, the popup shifts left by 410 or down by
		// 200.
		float	tRealPositionX = transform.position.x * UsefulMath.getRealHeight() * 0.5f + 410f;
		float	tRealPositionY = transform.position.y * UsefulMath.getRealHeight() * 0.5f + 200f;

		float	tPositionX = 0f;
		float	tPositionY = 0f;

		if (tRealPositionX >= UsefulMath.getRealWidth() * 0.5f)
		{
			tPositionX = -410f;
		}
		else
		{
			tPositionX = 0f;
		}

		if (tRealPositionY >= UsefulMath.getRealHeight() * 0.5f)
		{
			tPositionY = -200f;
		}
		else
		{
			tPositionY = 0f;
		}

		detail.transform.localPosition = new Vector3(tPositionX, tPositionY, 0f);
		detail.SetActive(true);
	}

	public void hideDetail()
	{
		detail.SetActive(false);
	}

	#endregion
}
