/*
 * A panel that is shown and hidden by changing its active state. Unity's OnEnable, OnDisable and
 * OnDestroy raise OpenedEvent, ClosedEvent and DestroyedEvent. Because of that, the events fire on
 * any activation change, not only through Open and Close.
 */
using UnityEngine;

public class UIBasePanel : MonoNotifier
{
	public event EventWithNoArgs ClosedEvent;
	public event EventWithNoArgs OpenedEvent;
	public event EventWithNoArgs DestroyedEvent;
	
	public virtual void Close ()
	{
		if (this.gameObject == null)
			return;
		
		gameObject.SetActive(false);
	}

	public virtual void Open ()
	{
		if (this.gameObject == null)
			return;
		
		gameObject.SetActive(true);
	}

	public virtual void Destroy ()
	{
		// The one-argument call resolves to Unity's Object.Destroy, which removes the whole
		// GameObject at the end of the frame.
		Destroy(gameObject);
	}

	void OnEnable()
	{
		if (OpenedEvent != null)
		{
			OpenedEvent();
		}
	}

	void OnDisable()
	{
		if (ClosedEvent != null)
		{
			ClosedEvent();
		}
	}

	void OnDestroy()
	{
		if (DestroyedEvent != null)
		{
			DestroyedEvent();
		}
	}
}
