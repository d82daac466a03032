/*
 * Collects a treasure when the player single-taps it. While enabled it listens to FingerGestures
 * taps, casts a ray from chooseCam through the tap point, and on a hit calls collect on the hit
 * object's Treasure and raises clickEvent with that object's transform.
 */
using UnityEngine;

public class TreasureCliker : MonoBehaviour {

    public Camera chooseCam;
    public LayerMask layerMask;

    private Ray chooseRay;
    private RaycastHit raycastHitInfor;
    private GameObject choosedGameObject;

    public event EventWithOneArg<Transform> clickEvent;
    
    void OnEnable()
    {
        FingerGestures.OnTap += tapHero;
    }

    void OnDisable()
    {
        FingerGestures.OnTap -= tapHero;
    }

    private void tapHero(Vector2 pFingerPos, int pTapCount)
    {
        if (pTapCount != 1)
            return;
        chooseRay = chooseCam.ScreenPointToRay(new Vector3(pFingerPos.x, pFingerPos.y, 0));
        // Rays reach 500 units and only hit layers in layerMask; any collider on those layers
        // needs a Treasure component, since the result of GetComponent is used directly.
        if (Physics.Raycast(chooseRay, out raycastHitInfor, 500, layerMask.value))
        {
            choosedGameObject = raycastHitInfor.collider.gameObject;
            Treasure treasure = choosedGameObject.GetComponent<Treasure>();
            treasure.collect();
            if (clickEvent != null)
            {
                clickEvent(choosedGameObject.transform);
            }
        }
    }
}
