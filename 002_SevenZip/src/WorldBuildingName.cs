/*
 * Turns a building's name panel to face the main camera every frame. It also lets its owner set
 * the panel's draw depth and fade it out with distance.
 */
using UnityEngine;

public class WorldBuildingName : MonoBehaviour {

    private UIPanel myPanel;
    private UILabel labelName;
    private WorldBuilding myBuilding;
    private Transform myTransform;
    private Camera cam;
    private Transform camTrans;

    private void Awake() {

        myPanel = GetComponent<UIPanel>();
        labelName = GetComponentInChildren<UILabel>();
        // Expects to sit directly under a GameObject that has a WorldBuilding component.
        myBuilding = transform.parent.GetComponent<WorldBuilding>();

        myTransform = transform;

        cam = Camera.main;
        if (cam != null) {
            camTrans = cam.transform;
        }
    }

    private void Start() {
        labelName.text = labelName.text;
    }

    private void Update() {
        if (cam != null) {
            myTransform.rotation = camTrans.rotation;

            if (camTrans == null) {
                camTrans = cam.transform;
            }
        }
    }

    public void setDepth(int pDepth,float pDistance) {
        if (myPanel != null) {
            myPanel.depth = pDepth;

            // The panel is fully opaque up to 140, then fades linearly to zero over the next 30.
            // For example, a distance of 155 gives (30-15)/30 = 0.5, and 170 or more gives 0.
            if (pDistance <= 140) {
                myPanel.alpha = 1;
            } else {
                float tDistance = pDistance - 140;
                myPanel.alpha = (30 - Mathf.Clamp(tDistance , 0 , 30)) / 30;
            }
        }
    }
}
