/*
 * Tweens a GameObject's scale evenly on all three axes towards a target over a set time. scaleTo
 * reuses or adds the component and starts it. Update adds speed × delta time each frame, then the
 * component destroys itself when the time runs out. Delta time comes from an SWP_TimedGameObject's
 * TimedDeltaTime when one is found on the time source, or on this object if no source is given;
 * otherwise it is Time.deltaTime.
 */
using UnityEngine;

public class ScaleTween : MonoBehaviour
{

	private Transform myTransform;
	private bool isScaling;
	private float scaleTime;
	private float speed;

	private SWP_TimedGameObject timedObject;

	public static void scaleTo(GameObject pScaleGO, float pScaleNumber, float pScaleTime, GameObject pTimeSource = null)
	{
		ScaleTween tween = pScaleGO.GetComponent<ScaleTween>();
		if (tween == null)
		{
			tween = pScaleGO.AddComponent<ScaleTween>();		
		}
		
		tween.startScaling(pScaleNumber, pScaleTime, pTimeSource);
	}

	public static void clearScale(GameObject pScaleGO)
	{
		ScaleTween tween = pScaleGO.GetComponent<ScaleTween>();
		if (tween != null)
		{
			tween.stopScaling();
			// The component is removed at once rather than at the end of the frame.
			DestroyImmediate(tween);
		}
	}

	void Update () 
	{
		// Does nothing until startScaling has cached the transform.
		if (myTransform == null)
			return;

		if (isScaling)
		{
			float deltaTime = timedObject == null ? Time.deltaTime : timedObject.TimedDeltaTime();
			scaleTime -= deltaTime;
			myTransform.localScale += Vector3.one * speed * deltaTime;
			
			if (scaleTime <= 0)
			{
				isScaling = false;
				Destroy(this);	
			}
		}
	}

	public void startScaling(float pScaleNumber, float pScaleTime, GameObject pTimeSource = null)
	{
		myTransform = transform;
		// The speed is based on the x scale only. Example: x going from 1 to 2 in 0.5 s gives 2
		// per second, added to x, y and z.
		speed = (pScaleNumber - myTransform.localScale.x) / pScaleTime;
		scaleTime = pScaleTime;
		timedObject = pTimeSource == null ? GetComponent<SWP_TimedGameObject>() : pTimeSource.GetComponent<SWP_TimedGameObject>();
		isScaling = true;
	}

	public void stopScaling()
	{
		isScaling = false;
	}
}
