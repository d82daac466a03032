/*
 * Builds a list inside an NGUI UIGrid under a UIScrollView. A ListViewDelegate supplies the cell
 * count and each configured cell. setDelegate must be called before reloadData. reloadData
 * destroys the cells from the last load, asks the delegate for new ones and stamps each with its
 * index. It then tells the delegate loading has finished and asks the grid to reposition.
 */
using System.Collections.Generic;
using UnityEngine;

public class ListCell : MonoNotifier
{
	protected int mIndex;
	
	public int index
	{
		set { mIndex = value; }
		get { return mIndex;  }
	}
}

public class ListView : MonoBehaviour
{
	[SerializeField]
	private UIScrollView scrollView;
	[SerializeField]
	private UIGrid grid;

	private ListViewDelegate lvDelegate;
	private List<ListCell> lvCells = new List<ListCell>();
	
	void Awake ()
	{
		// Awake replaces any serialized reference with the first UIScrollView found in the
		// children, and does the same for the UIGrid.
		scrollView = GetComponentInChildren<UIScrollView>();
		if (scrollView == null)
		{
			Debug.LogError("ListView delegate needs an UIScrollView!!!!");
		}
		
		grid = GetComponentInChildren<UIGrid>();
		if (grid == null)
		{
			Debug.LogError("ListView delegate needs an UIGrid!!!!");
			return;
		}
	}
	
	public void setDelegate(ListViewDelegate pDel)
	{
		lvDelegate = pDel;	
	}
	
	public void reloadData()
	{
		if (lvDelegate == null)
		{
			Debug.LogError("ListView delegate has not been set yet!!!!");
			return;
		}
		
		if (lvCells != null && lvCells.Count > 0)
		{
			foreach(ListCell cell in lvCells)
			{
				if (cell == null)
					continue;
				
				GameObject go = cell.gameObject;
				if (go != null)
				{
					// Unity's Destroy removes the object at the end of the frame, so old cells can
					// still be seen until then.
					Destroy(go);
				}
			}
		}
		
		if (lvCells != null)
		{
			lvCells.Clear();
		}

		// numberOfCells is called again on every pass of the loop, not once up front.
		for(int i = 0; i < lvDelegate.numberOfCells(grid);i ++)
		{
			ListCell cell = lvDelegate.configCellWithIndex(grid, i);
			// The index is stamped here, so getCellByIndex can find the cell by the position it
			// was loaded at.
			cell.index = i;
			lvCells.Add(cell);
		}

		lvDelegate.finishLoading(grid);
		
		// This only sets the NGUI flag; the grid repositions its children on its own next update.
		grid.repositionNow = true;
	}

	/// <summary>
	/// Does a linear search. Returns the first cell with a matching index, or null if none matches.
	/// </summary>
	public ListCell getCellByIndex(int pIndex)
	{
		foreach(ListCell cell in lvCells)
		{
			if (cell.index == pIndex)
			{
				return cell;
			}
		}

		return null;
	}

	/// <summary>
	/// Returns the list field itself rather than a copy. Anything the caller adds or removes
	/// changes this view's cells.
	/// </summary>
	public List<ListCell> getCells()
	{
		return lvCells;
	}

	public void backToTop()
	{
		scrollView.ResetPosition();
		grid.Reposition();
	}
}
