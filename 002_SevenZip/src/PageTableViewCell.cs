/*
 * A PageTableView cell that holds the index PageTableView assigns on load.
 */
using UnityEngine;

// PageTableView 中的单格子
public class PageTableViewCell : MonoNotifier
{
	protected int mIndex;  // 编号

	public int index
	{
		set { mIndex = value; }
		get { return mIndex;  }
	}
}
