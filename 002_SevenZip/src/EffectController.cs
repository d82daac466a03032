/*
 * Base for effect controllers. Its public fields hold timing, offset, rotation and scale settings,
 * initParameters copies them from an EffectData, and subclasses override the empty excute to apply
 * them.
 */
using UnityEngine;

public class EffectController : MonoBehaviour 
{
	public float creationTime;
	public float fadeInTime;	
	public float stayTime;
	public float fadeOutTime;
	public float xOffset;
	public float yOffset;
	public float zOffset;
	public float yAngel;
	public float scaleSpeed;

	/// <summary>
	/// Stays null until a subclass's excute assigns it, and subclass Update methods skip scaling
	/// while it is null.
	/// </summary>
	protected Transform myTransform;
	public bool autoDestroy = true;
	public float originalScale = 1;
	
	public void initParameters(EffectData pEffectData)
	{
		creationTime = pEffectData.creationTime;
		fadeInTime = pEffectData.fadeInTime;
		stayTime = pEffectData.stayTime;
		fadeOutTime = pEffectData.fadeOutTime;
		autoDestroy = pEffectData.autoDestroy;

		xOffset = pEffectData.xOffset;
		yOffset = pEffectData.yOffset;
		zOffset = pEffectData.zOffset;
		yAngel = pEffectData.yAngel;
		originalScale = pEffectData.originalScale;

		scaleSpeed = pEffectData.scaleSpeed;
	}

	public virtual void excute()
	{

	}
}
