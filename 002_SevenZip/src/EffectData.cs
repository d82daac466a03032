/*
 * Serializable settings for one effect: the prefab to spawn, its controller type, the quality
 * setting it needs, and its timing, placement and scale growth.
 */
using UnityEngine;

[System.Serializable]
public class EffectData 
{
	public EffectType effectType;
	public EffectQuality qualityLevel = EffectQuality.Low;
	public GameObject effectBody;
	public float creationTime;
	public float fadeInTime;
	public float stayTime;
	public float fadeOutTime;
	public bool autoDestroy = true;
	public float xOffset;
	public float yOffset;
	public float zOffset;
	public float originalScale = 1;
	public float yAngel;
	public float scaleSpeed;
}
