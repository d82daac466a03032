/*
 * Lays out child views in a row or a column. Each child gets a share of the inner area in
 * proportion to its Weight. Each child is placed by handing it a centre point relative to this
 * view, plus a width and a height. Setting Orientation to a different value redoes the layout at
 * once.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LinearLayout : UIView {

	[SerializeField] private EOrientation orientation = EOrientation.VERTICAL;

	public EOrientation Orientation {
		get {
			return orientation;
		}
		set {
			if (orientation != value) {
				orientation = value;
				OnLayout ();
			}
		}
	}

	/// <summary>
	/// First sums every child's Weight. Then it walks the children in order, moving curPoint along
	/// the chosen axis by each child's share.
	/// </summary>
	override public void OnLayout () {
		int totalWeight = 0;
		foreach (UIView uiView in SubViews) {
			totalWeight += uiView.Weight;
		}

		// curPoint starts at the padding's minimum corner, so the first child begins inside the
		// padding.
		Vector2 curPoint = new Vector2 (Panding.xMin, Panding.yMin);

		// Example: a Width of 320 with a Panding.xMax of 20 gives a visualWidth of 300.
		int visualWidth = (int)(Width - Panding.xMax);
		int visualHeight = (int)(Height - Panding.yMax);

		foreach (UIView uiView in SubViews) {
			if (orientation == EOrientation.HORIZONTAL) {

				// This is integer maths with the multiply done before the divide. With visualWidth
				// 300 and weights 1 and 2 (total 3), the shares are 300*1/3 = 100 and 300*2/3 =
				// 200. Any remainder is dropped.
				int subWidth = visualWidth * uiView.Weight / totalWeight;
				uiView.OnLayout (
					(int)curPoint.x - Width / 2 + subWidth / 2,
					(int)curPoint.y - Height / 2 + visualHeight / 2,
					subWidth,
					visualHeight);
				
				curPoint.x += subWidth;

			} else if (orientation == EOrientation.VERTICAL) {

				int subHeight = visualHeight * uiView.Weight / totalWeight;
				uiView.OnLayout (
					(int)curPoint.x + Width / 2 - visualWidth / 2, 
					(int)curPoint.y - Height / 2 + subHeight / 2, 
					visualWidth, 
					subHeight);

				curPoint.y += subHeight;

			}
		}
	}
}
