/*
 * On Start, schedules each effect whose quality level does not exceed the saved quality setting
 * (default 1). It destroys this object after the latest creationTime plus stayTime.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour 
{
	public EffectData[] effects;


	void Start () 
	{
		float maxTime = 0;

		foreach (EffectData effect in effects)
		{
			if ((int)effect.qualityLevel <= PlayerPrefs.GetInt(PlayerPrefType.EffectQuality.ToString(),1))
			{
				float endTime = effect.creationTime+effect.stayTime;
				
				if (endTime > maxTime)
				{
					maxTime = endTime;
				}
				
				CreateEffectAfterDelay ceatedelay = gameObject.AddComponent<CreateEffectAfterDelay>();
				
				ceatedelay.create(effect);
			}
		}

		// With effects ending at 2 and 5, destruction comes at 8, and with none kept it comes at
		// 3.
		TimedDelayDestroy.delayDestroy(gameObject,maxTime+3);
	}
}
