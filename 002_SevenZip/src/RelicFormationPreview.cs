/*
 * Holds 3D hero models for a formation preview. initFormationPreview must run first: it points the
 * child viewport at the UI camera and corner anchors and creates the cache keyed by hero ID.
 * AddHeroModel reactivates a cached model, or loads the model for the hero's avatar index (index 0
 * without card data). It parents the model at the given slot with a reset transform, initialises
 * it, applies card stats when present and adds it to heroes.
 */
using System.Collections.Generic;
using UnityEngine;

public class RelicFormationPreview : MonoBehaviour
{
	[SerializeField]
	private Transform[] formationTrans;

	public List<Hero> heroes = new List<Hero>();

	private Dictionary<int, GameObject> mInstanceList;

	public void initFormationPreview(Transform pTopLeft, Transform pBottomRight)
	{
		UIViewport componentInChildren = GetComponentInChildren<UIViewport>();
		componentInChildren.sourceCamera = Singleton<UIWindowManager>.Instance.UIParent.camera;
		componentInChildren.topLeft = pTopLeft;
		componentInChildren.bottomRight = pBottomRight;
		mInstanceList = new Dictionary<int, GameObject>();
	}

	public GameObject AddHeroModel(int pIndex, int pHeroID)
	{
		// A cached model is only reactivated and keeps its original slot, so pIndex has no effect
		// on it.
		if (mInstanceList.ContainsKey(pHeroID))
		{
			mInstanceList[pHeroID].gameObject.SetActive(true);
			return mInstanceList[pHeroID];
		}
		HeroCardUnitData heroCardUnitData = HeroCardData.getHeroCardUnitData(pHeroID);
		int num = HeroDataStore.getModelIdOfAvatarIndex(HeroDataStore.getDataByHeroID(pHeroID), 0);
		if (heroCardUnitData != null)
		{
			num = HeroDataStore.getModelIdOfAvatarIndex(HeroDataStore.getDataByHeroID(pHeroID), heroCardUnitData.heroBaseData.avatarIndex);
		}
		Transform transform = ResourceLoader.loadHeroModelForShow(num).transform;
		mInstanceList.Add(pHeroID, transform.gameObject);
		transform.parent = formationTrans[pIndex];
		transform.localScale = Vector3.one;
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		Hero component = transform.GetComponent<Hero>();
		component.initHero(HeroGroup.None, num, 0);
		HeroCardUnitData heroCardUnitData2 = HeroCardData.getHeroCardUnitData(pHeroID);
		if (heroCardUnitData2 != null)
		{
			component.configHero(HeroPropertyConfig.configFromHeroCard(heroCardUnitData2), true);
		}
		heroes.Add(component);
		return transform.gameObject;
	}
}
