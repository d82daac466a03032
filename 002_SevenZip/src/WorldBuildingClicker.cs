/*
 * Turns single taps from FingerGestures into building selections. It subscribes only while enabled
 * and ignores taps that land on either UI layer. Otherwise it raycasts from the world camera to
 * find a WorldBuilding and passes that building's index to chooseEvent.
 */
using UnityEngine;

public class WorldBuildingClicker : MonoBehaviour {

    public Camera chooseCam; // world scene main camera

    public LayerMask layerMask;

    public Camera uiCam; // world scene ui camera

    public LayerMask uiLayerMask;

    public Camera uiTipCam; // world scene ui tip camera

    public LayerMask uiTipLayerMask;

    private Ray chooseRay;
    private RaycastHit raycastHitInfor;
    private GameObject choosedGameObject;

    private bool justRecover = false;

    private bool tapJudge = false;

    private Vector3 startPos;
    private Vector2 startPosTouch;

    public event EventWithOneArg<int> chooseEvent;

    private void OnEnable()
    {
        FingerGestures.OnTap += tapBuilding;
    }

    private void OnDisable()
    {
        FingerGestures.OnTap -= tapBuilding;
    }


    private void tapBuilding(Vector2 pFingerPos, int pTapCount)
    {

        if (pTapCount == 1)
        {

            // The UI cameras are tested first, so a tap on a UI or tip collider within 100 units
            // never selects the building behind it.
            chooseRay = uiCam.ScreenPointToRay(pFingerPos);
            if (Physics.Raycast(chooseRay, out raycastHitInfor, 100.0f, (int)uiLayerMask))
            {
                return;
            }

            chooseRay = uiTipCam.ScreenPointToRay(pFingerPos);
            if (Physics.Raycast(chooseRay, out raycastHitInfor, 100.0f, (int)uiTipLayerMask))
            {
                return;
            }

            // The world ray reaches 5000 units. Its hit is left in raycastHitInfor for choose to
            // read.
            chooseRay = chooseCam.ScreenPointToRay(pFingerPos);
            if (Physics.Raycast(chooseRay, out raycastHitInfor, 5000.0f, layerMask.value))
            {
                choose();
            }
        }

    }

    private void choose()
    {
        choosedGameObject = raycastHitInfor.collider.gameObject;

        // Only a collider whose own GameObject carries WorldBuilding counts; a hit on a collider
        // without one is ignored.
        WorldBuilding tChoosedOne = choosedGameObject.transform.GetComponent<WorldBuilding>();

        if (tChoosedOne != null)
        {
            if (chooseEvent != null)
            {
                chooseEvent(tChoosedOne.index);
            }
        }
    }
}
