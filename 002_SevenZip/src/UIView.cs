/*
 * Nodes of a simple layout tree built on the transform hierarchy, also running in the editor.
 * Changing padding, margin, gravity or weight, or enabling or disabling a view, calls the parent's
 * parameterless OnLayout. A subclass overrides that to place its children. It places them through
 * OnLayout(left, top, right, down), which sets position from the margin and sizes the widget, or
 * the scale when there is none. That call then cascades into the child's own OnLayout. SubViews
 * gives the active children ordered by CompareTo.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class UIView : MonoBehaviour, System.IComparable<UIView>{
	[SerializeField]private Rect panding;
	[SerializeField]private Rect margin;
	[SerializeField]private int gravity = 1;
	[SerializeField]private int weight = 1;
	

	
	void OnEnable(){
		OnSelfLayout();
	}
	
	void OnDisable(){
		OnSelfLayout();
	}
	

	public UIView Parent{
		get{
			if (null == transform.parent){
				return null;	
			}
			return transform.parent.GetComponent<UIView>();
		}
	}
	public bool IsRootView{
		get{
			return null == Parent;
		}
	}
	public UIView[] SubViews{
		get{
			List<UIView> subViews = new List<UIView>();
			foreach(Transform tran in transform){
				UIView view = tran.GetComponent<UIView>();
				if(null != view && view.gameObject.activeSelf){
					subViews.Add(view);
				}
			}
			subViews.Sort();
			return subViews.ToArray();
		}
	}
	public Rect Panding{
		get{
			return panding;
		}
		set{
			if(!panding.Equals(value)){
				panding = value;
				OnSelfLayout();
			}
		}
	}

	public Rect Margin{
		get{
			return margin;
		}
		set{
			if(margin != value){
				margin = value;
				OnSelfLayout();
			}
		}
	}

	
	public int Width{
		get{
			UIWidget widget = GetComponent<UIWidget>();
			if(widget){
				return widget.width;
			}
			// With no widget, local scale stands in for size, rounded up.
			return Mathf.CeilToInt(transform.localScale.x);
		}
	}
	public int Height{
		get{
			UIWidget widget = GetComponent<UIWidget>();
			if(widget){
				return widget.height;
			}
			return Mathf.CeilToInt(transform.localScale.y);
		}
	}
	public int Gravity{
		get{
			return gravity;
		}
		set{
			// Zero and negative values are ignored and leave the old gravity in place.
			if(value > 0 && gravity != value){
				gravity = value;
				OnSelfLayout();
			}
		}
	}
	public int Weight{
		get{
			return weight;
		}
		set{
			if(weight != value){
				// Like Gravity, zero and negative weights are ignored.
				if(value > 0){
					weight = value;
					OnSelfLayout();
				}
			}
		}
	}

	public void OnSelfLayout(){
		if(!IsRootView){
			Parent.OnLayout();
		}
	}
	
	public virtual void OnLayout(){
	}
	
	public virtual void OnLayout(int left,int top,int right,int down){
		// For example left 10, top 20 and a margin of x 2, y 3, width 5, height 1 place the view
		// at (13, 22).
		transform.localPosition = new Vector2(left + (margin.width - margin.x), top + (margin.y - margin.height)); 

		UIWidget widget = GetComponent<UIWidget>();
		if(widget){
			// Rect.xMax is x plus width, so both margin fields shrink the size: right 100 with
			// margin x 2 and width 5 gives 93.
			widget.width = (int) (right - margin.xMax);
			widget.height = (int) (down - margin.yMax);
		}else{
			Vector3 scale = Vector3.one;;
			scale.x = (int) (right - margin.xMax);
			scale.y = (int) (down - margin.yMax);
			transform.localScale = scale;
		}

		OnLayout();
	}
	
	public int CompareTo(UIView other){
		// Views are ordered by ascending y, then by ascending x; both use exact float comparisons.
		if(transform.localPosition.y > other.transform.localPosition.y){		// 先根据y进行左上至右下的排序
			return 1;	
		}
		else if(transform.localPosition.y < other.transform.localPosition.y){
			return -1;	
		}
		else{									// 如果y相等时，再按x进行排序
			if(transform.localPosition.x > other.transform.localPosition.x){
				return 1;	
			}
			else if(transform.localPosition.x < other.transform.localPosition.x){
				return -1;
			}
			else{
				if(transform.localPosition == other.transform.localPosition){	// 如果两个物体叠一起，再按名称排序
					return name.CompareTo(other.name);
				}
				else{							// 如果不叠一起，说明在同一x线上，未计算在内的导致
					return 0;
				}
			}
		}
	}
}
