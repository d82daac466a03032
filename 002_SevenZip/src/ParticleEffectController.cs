/*
 * Runs one particle effect instance. excute places, scales and rotates the object, can schedule
 * its destruction, and fades one renderer. Update then scales the object each frame by scaleSpeed.
 */
using UnityEngine;

public class ParticleEffectController : EffectController 
{
	private SWP_TimedGameObject timedObject;
	
	void Update()
	{
		if (myTransform!=null)
		{
			if (scaleSpeed!=0)
			{
				// Scaling follows the SWP_TimedGameObject clock when one is attached, so it can
				// run at a rate other than frame time.
				float deltaTime = timedObject == null ? Time.deltaTime : timedObject.TimedDeltaTime();

				myTransform.localScale += Vector3.one * scaleSpeed*deltaTime;
			}
		}
	}

	public override void excute ()
	{
		base.excute ();

		myTransform = transform;

		timedObject = GetComponent<SWP_TimedGameObject>();
		
		if (autoDestroy)
		{
			TimedDelayDestroy.delayDestroy(gameObject,stayTime);
		}

		myTransform.localPosition = new Vector3(xOffset,yOffset,zOffset);

		myTransform.localScale = Vector3.one*originalScale;

		myTransform.localRotation = Quaternion.Euler(0,yAngel,0);

		// Just the first renderer found on this object or its children is faded; any others keep
		// their tint.
		Renderer renderer = GetComponentInChildren<Renderer>();

		GameObject rgameObject = renderer.gameObject;

		TintFader tint = rgameObject.AddComponent<TintFader>();

		tint.runFading(fadeInTime,fadeOutTime,stayTime);
	}
}
