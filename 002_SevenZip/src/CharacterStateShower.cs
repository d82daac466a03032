/*
 * Keeps a name label and health bar floating above a target and turned to match the main camera.
 * setTarget supplies the followed transform and vertical offset, and Update applies them each
 * frame once both target and camera are set.
 */
using UnityEngine;

public class CharacterStateShower : MonoBehaviour {
    public UILabel nameLabel;
    public ProgressBarController healthBar;
    Transform myTransform ;
    Transform targetTransform ;
    Camera cam ;
    Transform camTrans ;
    float height ;

    void Awake() {
        myTransform = transform ;
        cam = Camera.main ;
        camTrans = cam.transform ;
    }

    // Update is called once per frame
    void Update () {
        if( targetTransform != null && cam != null ) {
            myTransform.position = targetTransform.position + Vector3.up * height ;
            // Copying the camera rotation keeps the label parallel to the view plane.
            myTransform.rotation = camTrans.rotation ;
        }
    }

    public void setTarget( Transform pTransform , float pHeight ) {
        targetTransform = pTransform ;
        height = pHeight ;
    }

    public void setHeight( float pHeight ) {
        height = pHeight ;
    }
    public void setHealthBar( float cur , float max ) {
        if( max == 0 ) return ;
        // Slides from the bar's current value to cur/max with a duration argument of 0.3; for
        // example, 30 of 120 gives 0.25. A zero max returns early, avoiding division by zero.
        healthBar.slideTo( cur / max , 0.3f , healthBar.GetComponent<UIProgressBar>().value ) ;
    }

    public void setName( string name ) {
        nameLabel.text = name ;
    }
}
