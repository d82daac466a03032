/*
 * Shows a short floating text that rises 50 units and fades out, then destroys its own object
 * after one second. The first showText overload places the label over a world point projected to
 * the screen and colours it with a type-based gradient. The second overload keeps the current
 * local position and uses a flat colour. showText2D instantiates a prefab from Resources under a
 * container and calls the second overload. Awake caches the tweens that both overloads rely on.
 */
using UnityEngine;

public class JumpText : MonoBehaviour {
    public UILabel showLabel ;
    Transform myTransform ;
    Transform camTransform ;

    TweenPosition tweenPos ;
    TweenColor tweenColor ;

    void Awake() {
        myTransform = transform ;
        // TweenPosition sits on this object and TweenColor on the label; both components are
        // required.
        tweenPos = GetComponent<TweenPosition>() ;
        tweenColor = showLabel.GetComponent<TweenColor>() ;
    } 

	public void showText( Transform camT , string text , Vector3 position , float hFactor , ColorType pType , int pSize   ) { 
        camTransform = camT ;
        showLabel.text = text ;
        showLabel.gradientTop = NounMapper.getTopColorByType(pType) ;
        showLabel.gradientBottom = NounMapper.getBottomColorByType(pType) ;
        showLabel.fontSize = pSize ;
        // Depth is 1000 here, compared with 20 in the two-argument overload.
        showLabel.depth = 1000 ;

        if(camTransform != null ) {
            // Projects the point hFactor above the world position into screen space, then converts
            // it to the label's local position.
            Vector3 pos = camTransform.camera.WorldToScreenPoint( position + Vector3.up * hFactor ) ;
            myTransform.localPosition = UsefulMath.recountOnScreen(pos) ;            
        }

        // The rise starts from the current local position, so positioning must happen before this
        // step.
        tweenPos.from = myTransform.localPosition ;
        tweenPos.to = myTransform.localPosition + Vector3.up * 50f ;
        tweenPos.enabled = true ;

        // Tweens alpha from opaque to transparent while keeping the label's RGB, which fades the
        // text out.
        tweenColor.from = new Color( showLabel.color.r , showLabel.color.g , showLabel.color.b , 1.0f ) ;
        tweenColor.to = new Color( showLabel.color.r , showLabel.color.g , showLabel.color.b , 0.0f ) ;
        tweenColor.enabled = true ;

        // The object is destroyed after one second whatever the tween durations are.
        Destroy( gameObject , 1f ) ;
    }

    public void showText( string pText , Color pColor ) { 
        showLabel.text = pText ;
        showLabel.color = pColor ;
        showLabel.depth = 20 ;

        tweenPos.from = myTransform.localPosition ;
        tweenPos.to = myTransform.localPosition + Vector3.up * 50f ;
        tweenPos.enabled = true ;

        tweenColor.from = new Color( showLabel.color.r , showLabel.color.g , showLabel.color.b , 1.0f ) ;
        tweenColor.to = new Color( showLabel.color.r , showLabel.color.g , showLabel.color.b , 0.0f ) ;
        tweenColor.enabled = true ;

        Destroy( gameObject , 1f ) ;
    }

    public static void showText2D( GameObject pContainer , string pText , Color pColor ) {
        // Loads the JumpText2D prefab from Resources and parents it under pContainer before
        // showing the text.
        JumpText jump = NGUITools.AddChild( pContainer , Resources.Load( "UIs/Others/JumpText2D" ) as GameObject ).GetComponent<JumpText>() ;
        jump.showText( pText , pColor  );
    }
}
