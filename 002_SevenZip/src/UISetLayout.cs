/*
 * Shows the first pNumber widgets centred in a row, width apart, and hides the others; counts
 * outside 0 to 5 are ignored.
 */
using UnityEngine;

public class UISetLayout : MonoBehaviour {
		
	public UIWidget[] widges;
	public float width = 27;
	
	public void setStarNumber(int pNumber){
		if(pNumber < 0 || pNumber > 5){
			return;
		}
		// For example 3 stars with width 27 give a start of -27, so positions -27, 0 and 27.
		float top = -(pNumber - 1) * (width * 0.5f);
		for(int i = 0; i < widges.Length; i++){
			if(i < pNumber){
				widges[i].alpha = 1;
				widges[i].transform.localPosition = new Vector3(top + (i * width), 0, widges[i].transform.localPosition.z);
			}else{
				widges[i].alpha = 0;
			}
		}
	}
}
