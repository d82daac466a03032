/*
 * Waits effectData.creationTime through TimedDelayCall, then instantiates the effect prefab under
 * this object. It attaches the controller that matches the effect type, calling initParameters
 * before excute so the controller already holds the settings when it applies them.
 */
using UnityEngine;

public class CreateEffectAfterDelay : MonoBehaviour 
{
	private EffectData effectData;

	public void create(EffectData pEffectData)
	{
		effectData = pEffectData;
		
		TimedDelayCall.startCalling(gameObject,effectData.creationTime,delayCreate);
	}

	void delayCreate()
	{
		if ((effectData != null) && (effectData.effectBody != null))
		{
			GameObject go = (GameObject)Instantiate(effectData.effectBody,Vector3.zero,Quaternion.identity);
			
			// Parenting first makes the zero position and unit scale that follow relative to this
			// object.
			go.transform.parent = transform;
			
			go.transform.localPosition = Vector3.zero;
			
			go.transform.localScale = Vector3.one;	

			// Outside the world map state, the new object is registered with SkillManager as a
			// controlled object.
			if (Singleton< GameStateManager>.Instance.currentState != GameStateType.WorldMapState)
			{
				Singleton< SkillManager>.Instance.addControlledObject(go,false);
			}

			// An effect type not matched below still gets its prefab instantiated, but with no
			// controller, so no placement, fading or auto-destroy is applied.
			if (effectData.effectType == EffectType.TrailEffect)
			{
				TrailEffectController controller = go.AddComponent<TrailEffectController>();
				
				controller.initParameters(effectData);
				
				controller.excute();
			}
			else if (effectData.effectType == EffectType.MeshEffect)
			{
				MeshEffectController controller = go.AddComponent<MeshEffectController>();
				
				controller.initParameters(effectData);
				
				controller.excute();
			}
			else if (effectData.effectType == EffectType.ParticleEffect)
			{
				ParticleEffectController controller = go.AddComponent<ParticleEffectController>();
				
				controller.initParameters(effectData);
				
				controller.excute();
			}
			else if (effectData.effectType == EffectType.ComposeEffect)
			{
				ComposeEffectController controller = go.AddComponent<ComposeEffectController>();
				
				controller.initParameters(effectData);
				
				controller.excute();
			}
		}
	}
}
