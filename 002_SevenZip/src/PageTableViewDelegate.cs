using UnityEngine;

/// <summary>
/// 继承该接口实现pageview的事件回调接口
/// </summary>
public interface PageTableViewDelegate
{
	/// <summary>
	/// cell的个数
	/// </summary>
	/// <returns>The of cells.</returns>
	int numberOfCellInTableView(PageTableView pPageTable);

	/// <summary>
	/// 创建一个新的Cell
	/// </summary>
	/// <returns>The cell with index.</returns>
	/// <param name="pIndex">Index.</param>
	PageTableViewCell configCellAtIndex(PageTableView pPageTable, int pIndex);

	/// <summary>
	/// Every member receives the table, so one implementer can serve several tables.
	/// </summary>
	void finishLoad(PageTableView pPageTable,int pNullCount);
}
