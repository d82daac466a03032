/*
 * Shows one tower's defender count, HP text and HP fraction, such as 300/1200 as 0.25 on the
 * slider.
 */
using UnityEngine;

public class RelicDefendTower : MonoBehaviour
{
	public UILabel DefendLabel;

	public UILabel HPLabel;

	public UISlider HPSlider;

	public void RefreshTowerInfo(RelicTowerData pTowerData)
	{
		DefendLabel.text = pTowerData.PersonCount.ToString();
		HPLabel.text = pTowerData.HP + "/" + pTowerData.TotalHP;
		HPSlider.value = (float)pTowerData.HP / (float)pTowerData.TotalHP;
	}
}
