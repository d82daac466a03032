/*
 * Plays the altar's visual effects and shows the reward hero model under this object. Awake loads
 * four use-effect prefabs, keyed 1 to 4, and two reward prefabs from Resources. Awake must run
 * before the play methods use them. PlayUseEffect starts the camera animation and spawns the
 * prefab keyed by UseAltarData.CurrentUseAltarId. CreateHeroModel builds a posing model and
 * records it by model id so DestroyHeroModel can remove it later.
 */
using UnityEngine;
using System.Collections.Generic;

public class AltarEffMgr : MonoBehaviour {
	private Dictionary<int ,GameObject> altarUseEffect;
	private Dictionary<int, GameObject> instanceHeroModel;
	private GameObject mGetItemEffPref;
	private GameObject mGetHeroEffPref;
	public Camera mCamera;

	void Awake()
	{
		altarUseEffect = new Dictionary<int, GameObject> ();
		instanceHeroModel = new Dictionary<int, GameObject>();
		altarUseEffect.Add(1, Resources.Load ("UIs/Effect/Altar/Altar_eff_goldbuy01") as GameObject);
		altarUseEffect.Add(2, Resources.Load ("UIs/Effect/Altar/Altar_eff_goldbuy10") as GameObject);
		altarUseEffect.Add(3, Resources.Load ("UIs/Effect/Altar/Altar_eff_diamondbuy01") as GameObject);		
		altarUseEffect.Add(4, Resources.Load ("UIs/Effect/Altar/Altar_eff_diamondbuy10") as GameObject);

		mGetItemEffPref = Resources.Load ("UIs/Effect/Altar/Altar_eff_getarticle") as GameObject;		
		mGetHeroEffPref = Resources.Load ("UIs/Effect/Altar/Altar_eff_gethero") as GameObject;		
	}

	public void PlayUseEffect()
	{
		mCamera.animation.Play ("anim_cam");
		// An id with no prefab still gets the camera animation but no spawned effect.
		if(altarUseEffect.ContainsKey(UseAltarData.CurrentUseAltarId))
		{
			NGUITools.AddChild(gameObject, altarUseEffect[UseAltarData.CurrentUseAltarId]);
		}	
	}

	public void PlayGetHeroEff()
	{
		NGUITools.AddChild (gameObject, mGetHeroEffPref);
	}
	
	public void PlayGetItemEff()
	{
		NGUITools.AddChild (gameObject, mGetItemEffPref);
	}

	public GameObject CreateHeroModel(int modelId)
	{
		GameObject model = ResourceLoader.loadHeroModelForShow (modelId, false);
		// Parenting comes first so the zero position, unit scale and identity rotation that follow
		// are relative to this object.
		model.transform.parent = transform;
		model.transform.localPosition = Vector3.zero;
		model.transform.localScale = Vector3.one;
		model.transform.localRotation = Quaternion.identity;

		HeroActionManager actionManager = model.GetComponent<HeroActionManager> ();
		Hero hero = model.GetComponent<Hero>();
		
		// The action manager is added and initialised only when the model lacks one; a manager
		// already on the model is used as it is.
		if (actionManager == null) {
						actionManager = model.AddComponent<HeroActionManager> ();
						if(hero != null)
						{
							hero.initHero(HeroGroup.None, modelId, 0);
							actionManager.initActionManager(hero);
						}
					}
		
		actionManager.playOnce ("Victory", true);

		Singleton<SoundManager> .Instance.playHeroSayingSound (modelId);
		
		// Dictionary.Add throws if this modelId is already held, so DestroyHeroModel must run
		// before the same id is created again.
		instanceHeroModel.Add (modelId, model);

		return model;
	}

	public void DestroyHeroModel(int modelId)
	{
		if (instanceHeroModel.ContainsKey (modelId)) 
		{
			Destroy(instanceHeroModel[modelId]);
			instanceHeroModel.Remove(modelId);
		}
	}
}
