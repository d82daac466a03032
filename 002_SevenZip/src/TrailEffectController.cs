using UnityEngine;

/// <summary>
/// Controller of a trail effect: it places the trail at its offsets and removes it after stayTime.
/// The trail renderer fades its own tail, so unlike the mesh and particle controllers no tint
/// fader is added.
/// </summary>
public class TrailEffectController : EffectController
{
	public override void excute ()
	{
		base.excute ();

		myTransform = transform;

		if (autoDestroy)
		{
			TimedDelayDestroy.delayDestroy(gameObject,stayTime);
		}

		myTransform.localPosition = new Vector3(xOffset,yOffset,zOffset);

		myTransform.localScale = Vector3.one*originalScale;

		myTransform.localRotation = Quaternion.Euler(0,yAngel,0);
	}
}
