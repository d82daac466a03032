/*
 * Shows the first pNumber star sprites centred on the origin and hides the rest. Counts outside
 * 0..5 are ignored.
 */
using UnityEngine;

//星级图标的显示和逻辑
public class StarSignView : MonoBehaviour
{
	public UISprite[] stars;
	//每一个星的宽度
	public float width = 27;
	
	
	void Start ()
	{
		
	}
	
	//设置星级
	public void setStarNumber(int pNumber)
	{
		if (pNumber < 0 || pNumber > 5)
		{
			return;
		}
		
		// Example: 3 stars with a width of 27 gives a startX of -27, so the stars sit at -27, 0
		// and 27.
		float startX = -(pNumber - 1) * (width * 0.5f); //对齐到中心
		for(int i = 0; i < stars.Length; i++)//根据需要显示的星数显示多少个
		{
			if (i < pNumber)
			{
				stars[i].gameObject.SetActive(true);
				stars[i].transform.localPosition = new Vector3(startX + i * width, 0, stars[i].transform.localPosition.z);
			}
			else
			{
				stars[i].gameObject.SetActive(false);
			}
		}
	}
}
