/*
 * Activates every object in objects once delay has passed after Start, using TimedDelayCall.
 */
using UnityEngine;

public class DelayActive : MonoBehaviour 
{
	public float delay;
	public GameObject[] objects;

	void Start () 
	{
		TimedDelayCall.startCalling (gameObject, delay, activeAll);
	}

	void activeAll()
	{
		for (int i = 0;i<objects.Length;i++)
		{
			objects[i].SetActive (true);
		}
	}
}
