/*
 * Reward popup for a crusade chest. initBurningCrusadeChestDetail adds one BurningCrusadeChestCell
 * per reward, using Value1 as the item id and Value2 as the count, and then asks the grid to lay
 * them out. closeDetail plays the scale tween backward and destroys the popup when it finishes.
 */
using UnityEngine;

public class BurningCrusadeChestDetail : MonoBehaviour 
{
	public UIGrid			rewardGrid;

	public GameObject		rewardPrefab;

	public TweenScale		mTweenScale;

	#region method

	public void initBurningCrusadeChestDetail(CrusadeChestData pChestData)
	{
		foreach (ResourceData tResourceData in pChestData.rewards)
		{
			GameObject 	tInstance = NGUITools.AddChild(rewardGrid.gameObject, rewardPrefab);
			BurningCrusadeChestCell	tCell = tInstance.GetComponent<BurningCrusadeChestCell>();
			tCell.configBurningCrusadeChestCell(tResourceData.Value1, tResourceData.Value2);
		}
		rewardGrid.repositionNow = true;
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

	#endregion
}
