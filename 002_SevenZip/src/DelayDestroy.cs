/*
 * Destroys its own game object delay seconds after Start, via TimedDelayDestroy.
 */
using UnityEngine;

public class DelayDestroy : MonoBehaviour 
{
	public float delay;

	void Start () 
	{
		TimedDelayDestroy.delayDestroy (gameObject, delay);
	}
}
