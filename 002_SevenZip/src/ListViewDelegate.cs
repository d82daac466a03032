using UnityEngine;

/// <summary>
/// 继承该接口实现listview通用功能
/// </summary>
public interface ListViewDelegate
{
	/// <summary>
	/// 创建一个新的Cell
	/// </summary>
	/// <returns>The cell with index.</returns>
	/// <param name="pIndex">Index.</param>
	ListCell configCellWithIndex(UIGrid pContainer, int pIndex);
	/// <summary>
	/// cell的个数
	/// </summary>
	/// <returns>The of cells.</returns>
	int numberOfCells(UIGrid pContainer);
    /// <summary>
    /// Every member receives the grid, so one implementer can serve several grids.
    /// </summary>
    void finishLoading(UIGrid pContainer);
}
