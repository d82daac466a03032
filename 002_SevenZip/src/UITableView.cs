/*
 * Table that can destroy all its children, or reparent a child and flag a reposition.
 */
using UnityEngine;

public class UITableView : UITable{
	
	public UITableView():base(){
	}
	
	public void CleanChilren(){
		foreach(Transform t in GetChildList()){
			NGUITools.Destroy(t.gameObject);
		}
	}
	
	public void AddChild(GameObject child){
		// A child already in the list is detached first, so the reparent below takes effect again.
		if(GetChildList().Contains(child.transform)){
			child.transform.parent = null;
		}
		child.transform.parent = transform;
		repositionNow = true;
	}
}
