/*
 * Shows and hides a focus mask: focusIn snaps it to a fixed size and to focusAlpha, and focusOut
 * fades it and scales it by scaleMultiple over scaleTime with iTween.
 */
using UnityEngine;

public class SkillMaskController : MonoBehaviour 
{
	public float scaleMultiple;
	public float scaleTime;
	public float focusAlpha;
    public TintColorFader colorFader;
	public Renderer mask;
	
	public void focusIn()
	{
        transform.localScale = new Vector3(350f, 350f, 1f);
        // Reading material gives this renderer its own material instance, so the alpha change
        // affects only this mask.
        Material mMaterial = mask.material;
        colorFader.stop();
        Color to = mMaterial.GetColor("_TintColor");
        mMaterial.SetColor("_TintColor", new Color(to.r, to.g, to.b, focusAlpha));
        iTween.Stop(gameObject);
	}
	
	public void focusOut()
	{
        colorFader.excute(true);
        iTween.ScaleTo(gameObject, transform.localScale * scaleMultiple, scaleTime);
	}
}
