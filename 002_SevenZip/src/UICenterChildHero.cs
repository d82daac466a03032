/*
 * An NGUI UICenterOnChild that finds the nearest parent UIScrollView in Awake. It registers itself
 * as that view's centerOnChild while enabled and recentres each time it is enabled.
 */
using UnityEngine;

public class UICenterChildHero : UICenterOnChild
{
	private UIScrollView pScrollView;

	void OnEnable()
	{
		if (pScrollView)
		{
			pScrollView.centerOnChild = this;
		}
		
		Recenter();
	}
	
	void OnDisable()
	{
		if (pScrollView)
		{
			pScrollView.centerOnChild = null;
        }
	}

	void Awake()
	{
		if (pScrollView == null) //拖过来的时候，取第一个可能的scrollView
		{
			pScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
            if (pScrollView!=null )
			{
				// This assignment replaces any onDragFinished handler the scroll view already had.
				pScrollView.onDragFinished = OnDragFinishHandle;
            }
		}
	}

	void OnDragFinishHandle()
	{
	}
}
