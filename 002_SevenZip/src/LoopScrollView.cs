/*
 * Recycles a fixed set of grid child widgets to show a longer list of data. Awake caches the
 * transform, the parent UIScrollView and the grid's cell size, and it must run before Init. Init
 * gathers the children, adding a UIWidget where one is missing, and names each one by its
 * position. The names are integer data indices that later code parses. UpdateList sets how many
 * data rows exist. In each LateUpdate where exactly one end item is visible, the item at the other
 * end is moved one cell past the visible end and renamed to the next data index. That GameObject
 * is then sent to the receiver by SendMessage, so the receiver can fill it in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UIGrid))]
public class LoopScrollView : MonoBehaviour
{
	public UIScrollView mScrollView;
	
	private GameObject mReceiver;
	private string mFunctionName;
	/// <summary>
	/// Holds x = cell width and y = cell height. z is 1 only for a horizontal grid and w is 1 only
	/// for a vertical grid, so the offset built later moves along one axis only.
	/// </summary>
	private Vector4 mPosParam;
	private Transform mCachedTransform;
	private List<UIWidget> mItemList = new List<UIWidget>();
	private int mStartIndex;
	private int mMaxCount;
	
	// 初始化列表项
	public void Init (GameObject go, string functionName = "OnChangeItem") {
		mReceiver = go;
		mFunctionName = functionName;
		mItemList.Clear();
		for (int i = 0; i < mCachedTransform.childCount; i ++) {
			Transform tf = mCachedTransform.GetChild(i);
			UIWidget widget = tf.GetComponent<UIWidget>();
			if (widget == null) {
				widget = tf.gameObject.AddComponent<UIWidget>();
			}
			// The name is the item's position in mItemList. LateUpdate reads it back with
			// int.Parse as the data index the item shows.
			widget.name = mItemList.Count.ToString();
			mItemList.Add(widget);
		}
	}

	// 设置列表长度
	public void UpdateList (int count) {
		mStartIndex = 0;
		mMaxCount = count;
		for (int i = 0; i < mItemList.Count; i ++) {
			UIWidget widget = mItemList[i];
			widget.name = i.ToString();
			widget.Invalidate(true);
			widget.gameObject.SetActive(i < count);
		}
	}
	
	// 获取列表项
	public List<UIWidget> GetList () {
		return mItemList;
	}

	private void SendMsg (GameObject go) {
		// DontRequireReceiver means no error if the receiver lacks the method. Init must have set
		// mReceiver first.
		mReceiver.SendMessage(mFunctionName, go, SendMessageOptions.DontRequireReceiver);
	}
	
	void Awake () {
		mCachedTransform = transform;
		mScrollView	= mCachedTransform.parent.GetComponent<UIScrollView>();
		UIGrid grid = GetComponent<UIGrid>();
		float cellWidth = grid.cellWidth;
		float cellHeight =grid.cellHeight;
		mPosParam = new Vector4(
			cellWidth, 
			cellHeight, 
			grid.arrangement == UIGrid.Arrangement.Horizontal ? 1 : 0, 
			grid.arrangement == UIGrid.Arrangement.Vertical ? 1 : 0
			);
	}
	
	void LateUpdate () {
		// At least two items are needed, because the first and last items must be different
		// objects.
		if (mItemList.Count <= 1) {
			return;
		}
		int startIndex = -1;
		int endIndex = -1;
		int direction = 0;
		bool bVisibleFirst = mItemList[0].isVisible;
		bool bVisibleEnd = mItemList[mItemList.Count - 1].isVisible;
		// When both ends are visible, or both hidden, there is no item off screen to recycle.
		if (bVisibleFirst == bVisibleEnd) {
			return;
		}
		// First item visible and last hidden: the last item is taken, placed one step from the
		// first item, and reinserted at index 0. The other case mirrors this, moving item 0 to the
		// end.
		if (bVisibleFirst) {
			startIndex = mItemList.Count - 1;
			endIndex = 0;
			direction = 1;
		} else if (bVisibleEnd) {
			startIndex = 0;
			endIndex = mItemList.Count - 1;
			direction = -1;
		}
		
		int instanceId = int.Parse(mItemList[startIndex].gameObject.name);
		int endIntsanceId = int.Parse(mItemList[endIndex].gameObject.name);
		
		// When the end item already shows data index 0 or the last data index, no more items are
		// recycled. The scroll view is then set to restrict within its panel so it stops at the
		// list edge; otherwise that restriction is turned off.
		if (endIntsanceId <= mStartIndex || endIntsanceId >= mMaxCount - 1) {
			mScrollView.restrictWithinPanel = true;
			return;
		}else{
			mScrollView.restrictWithinPanel = false;
		}

		UIWidget item = mItemList[startIndex];
		
		// The offset is direction times the cell size on the grid axis only, because mPosParam.z
		// or mPosParam.w zeroes the other axis.
		Vector3 pos = new Vector3(direction * mPosParam.x * mPosParam.z, direction * mPosParam.y * mPosParam.w, 0);
		item.cachedTransform.localPosition = mItemList[endIndex].cachedTransform.localPosition + pos;
			
		mItemList.RemoveAt(startIndex);
		mItemList.Insert(endIndex, item);

		// The new index continues past the end item. Example: items show 5..9 and the first is
		// visible, so the item named 9 moves next to the one named 5. Because 9 > 5, it is renamed
		// 4.
		item.name = (instanceId > endIntsanceId ? endIntsanceId - 1 : endIntsanceId + 1).ToString();
		SendMsg(item.gameObject);
	}
}
