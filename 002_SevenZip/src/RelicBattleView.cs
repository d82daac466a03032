/*
 * Points the child UIViewport at the UI root camera and at two corner transforms, so the relic
 * battle view is mapped onto that screen area.
 */
using UnityEngine;

public class RelicBattleView : MonoBehaviour
{

    public Camera relicCam;
    public RelicTowerStater sentinel_topTower;
    public RelicTowerStater sentinel_middleTower;
    public RelicTowerStater sentinel_bottomTower;
    public RelicTowerStater scourge_topTower;
    public RelicTowerStater scourge_middleTower;
    public RelicTowerStater scourge_bottomTower;

    public void initRelicBattleView(Transform pTopLeft,Transform pBottomRight)
    {
      
        UIViewport v = this.GetComponentInChildren<UIViewport>();
		v.sourceCamera = Singleton<UIWindowManager>.Instance.UIParent.camera;
        v.topLeft = pTopLeft;
        v.bottomRight = pBottomRight;
    }

}
