/*
 * Slides this object horizontally by one page width using a newly added TweenPosition. appear
 * moves it in from the left or right edge to the origin. disappear moves it from the origin out to
 * one side. When that outgoing tween ends, NGUI calls finish by name, which raises finishEvent.
 */
using UnityEngine;


public class Page : MonoBehaviour
{
	public event EventWithNoArgs finishEvent;
	
	public float pageWidth = 1136;
	public float turnTime = 0.3f;

	public void appear(bool pFromLeft)
	{
		TweenPosition tp = gameObject.AddComponent<TweenPosition>();
		if (pFromLeft)
		{
			transform.localPosition = new Vector3(-pageWidth, 0, 0);
			tp.from = new Vector3(-pageWidth, 0, 0);
		}
		else
		{
			transform.localPosition = new Vector3(pageWidth, 0, 0);
			tp.from = new Vector3(pageWidth, 0, 0);
		}
		
		tp.to = new Vector3(0, 0, 0);
		tp.duration = turnTime;
		tp.Play(true);
	}

	public void disappear(bool pFromLeft)
	{
		TweenPosition tp = gameObject.AddComponent<TweenPosition>();
		if (pFromLeft)
		{
			tp.to = new Vector3(-pageWidth, 0, 0);
		}
		else
		{
			tp.to = new Vector3(pageWidth, 0, 0);
		}
		
		transform.localPosition = Vector3.zero;
		tp.from = new Vector3(0, 0, 0);
		tp.duration = turnTime;
		tp.eventReceiver = gameObject;
		tp.callWhenFinished = "finish";
		tp.Play(true);
	}

	/// <summary>
	/// Reached only through the tween's callWhenFinished set in disappear.
	/// </summary>
	private void finish()
	{
		if (finishEvent != null)
		{
			finishEvent();
		}
	}
}
