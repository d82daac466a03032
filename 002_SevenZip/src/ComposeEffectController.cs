/*
 * Runs one composed effect instance. excute sets position, scale and rotation from the copied
 * parameters and can schedule destruction. It adds a TintFader to each renderer on this object and
 * its children. Update then grows the scale every frame by scaleSpeed.
 */
using UnityEngine;

public class ComposeEffectController : EffectController 
{
	private SWP_TimedGameObject timedObject;
	
	void Update()
	{
		if (myTransform!=null)
		{
			if (scaleSpeed!=0)
			{
				// Uses the object's own timed clock when an SWP_TimedGameObject is attached,
				// otherwise the plain frame time.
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

		// Every renderer fades, unlike the mesh and particle controllers, which fade only the
		// first one found.
		Renderer[] renders = GetComponentsInChildren<Renderer>();

		foreach(Renderer render in renders)
		{
			TintFader tint = render.gameObject.AddComponent<TintFader>();
			
			tint.runFading(fadeInTime,fadeOutTime,stayTime);
		}
	}
}
