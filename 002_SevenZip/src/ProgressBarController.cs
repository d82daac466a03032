/*
 * Slides a UIProgressBar linearly from a start value to a target over a set time. The background
 * sprite shows hurtPic while sliding and normalPic afterwards. slideTo computes a per-second rate.
 * Update adds rate × frame time each frame and snaps to the target once the timer passes
 * limitTime.
 */
using UnityEngine;


public class ProgressBarController : MonoBehaviour
{
	public UISprite backgroundSprite;
	public string normalPic;
	public string hurtPic;

	private UIProgressBar progressBar;
	
	private bool startSliding;
	
	private float timer;
	private float targetValue;
	private float limitTime;
	private float valuePerSec;

	void Start ()
	{
		progressBar = GetComponent<UIProgressBar>();
	}
	
	void Update ()
	{
		if (startSliding)
		{
			timer += Time.deltaTime;
			if (timer >= limitTime)
			{
				startSliding = false;
				if (backgroundSprite != null)
				{
					backgroundSprite.spriteName = normalPic;	
				}
				
				timer = 0;
				// Snapping absorbs any overshoot from summing per-frame steps.
				progressBar.value = targetValue;
			}
			else
			{
				progressBar.value += valuePerSec * Time.deltaTime;
			}
		}
	}

	// 执行滑动动画
	public void slideTo(float pValue, float pTime, float pStartValue = 0)
	{
		if (progressBar == null)
        {
			progressBar = GetComponent<UIProgressBar>();
		}
		
		progressBar.value = pStartValue;
		startSliding = false;
		if (backgroundSprite != null)
		{
			backgroundSprite.spriteName = normalPic;	
		}
		timer = 0;
		
		targetValue = pValue;
		limitTime = pTime;
		// Example: from 1 to 0.4 over 0.5 s gives a rate of -1.2 per second.
		valuePerSec = (targetValue - progressBar.value) / limitTime;
		
		// If the value does not change, no slide starts and the sprite stays normal.
		if (valuePerSec != 0)
		{
			startSliding = true;
			if (backgroundSprite != null)
			{
				backgroundSprite.spriteName = hurtPic;
			}
		}
	}
	
	// 重置进度条数值为 0
	public void setToZero()
	{
		startSliding = false;
		progressBar.value = 0;
		timer = 0;
	}
}
