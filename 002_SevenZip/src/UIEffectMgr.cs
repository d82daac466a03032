/*
 * Plays UI effects under a shared effect camera, keeping at most one stored instance per effect
 * type. Awake loads the prefabs and maps effect types to them. PlayEffect creates the camera on
 * first use and instantiates an effect only when its type has no live instance. StopEffect and
 * StopAllEffect destroy instances and forget them, and types without a mapped prefab do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIEffectMgr : Singleton<UIEffectMgr>
{
   
    GameObject EffCameraPref;
    GameObject CardEffectPref;
    GameObject FrameEffectPref;
    GameObject ColorEffectPref;
    GameObject StarEffectPref;

    GameObject ResMapCoinEffPref;
    GameObject ResMapExpEffPref;
    GameObject TimeCrackEffPref;

    GameObject mEffCamera;

    Dictionary<EffType, GameObject> EffInstanceMap;
    /// <summary>
    /// All three star types share one prefab and differ only in the position PlayEffect gives them.
    /// </summary>
    Dictionary<EffType, GameObject> EffPrefMap;



	void Awake ()
    {
        EffInstanceMap = new Dictionary<EffType, GameObject>();
        EffPrefMap = new Dictionary<EffType, GameObject>();
        EffCameraPref = Resources.Load("UIs/Heroes/HeroPanel/HeroInfoPanel/UpdateAttribute/EffCamera") as GameObject;
        CardEffectPref = Resources.Load("UIs/Effect/UpdateAttribute/UI_effect01") as GameObject;
        FrameEffectPref = Resources.Load("UIs/Effect/UpdateAttribute/UI_effect_bian") as GameObject;
        ColorEffectPref = Resources.Load("UIs/Effect/UpdateAttribute/UI_effect_jinhua") as GameObject;
        StarEffectPref = Resources.Load("UIs/Effect/UpdateAttribute/UI_effect_xing") as GameObject;

        ResMapCoinEffPref = Resources.Load("UIs/Effect/Map/UI_chuansong1") as GameObject;
        ResMapExpEffPref = Resources.Load("UIs/Effect/Map/UI_chuansong2") as GameObject;
        TimeCrackEffPref = Resources.Load("UIs/Effect/Map/UI_chuansong3") as GameObject;

        EffPrefMap.Add(EffType.CardEff, CardEffectPref);
        EffPrefMap.Add(EffType.FrameEff, FrameEffectPref);
        EffPrefMap.Add(EffType.ColorEff, ColorEffectPref);
        EffPrefMap.Add(EffType.Star1Eff, StarEffectPref);
        EffPrefMap.Add(EffType.Star2Eff, StarEffectPref);
        EffPrefMap.Add(EffType.Star3Eff, StarEffectPref);

        EffPrefMap.Add(EffType.TimeCrackEff, TimeCrackEffPref);

	}

    /// <summary>
    /// A type not yet in EffInstanceMap gets a fresh child under the camera, and stars are offset
    /// along x at 0, 0.1 and 0.19. A type whose stored instance was destroyed, which Unity reports
    /// as null, is recreated at -0.3, -0.14 and 0.02 instead. A live instance is left as it is.
    /// </summary>
    public void PlayEffect(EffType effType)
    {
        if (mEffCamera == null)
        {
            mEffCamera = GameObject.Instantiate(EffCameraPref, Vector3.zero, Quaternion.identity) as GameObject;
        }        

        if (!EffInstanceMap.ContainsKey(effType))
        {
            if (EffPrefMap.ContainsKey(effType))
            {
                GameObject instance = NGUITools.AddChild(mEffCamera, EffPrefMap[effType]);
                EffInstanceMap.Add(effType, instance);

                if (effType == EffType.Star1Eff)
                {
                    instance.transform.localPosition = new Vector3(0f, 0f, 0f);
                }
                else if (effType == EffType.Star2Eff)
                {
                    instance.transform.localPosition = new Vector3(0.1f, 0f, 0f);
                }
                else if (effType == EffType.Star3Eff)
                {
                    instance.transform.localPosition = new Vector3(0.19f, 0f, 0f);
                }
            }
        }
        else
        {
            if (EffInstanceMap[effType] == null && EffPrefMap.ContainsKey(effType))
            {
                EffInstanceMap[effType] = NGUITools.AddChild(mEffCamera, EffPrefMap[effType]);
                if (effType == EffType.Star1Eff)
                {
                    EffInstanceMap[effType].transform.localPosition = new Vector3(-0.3f, 0f, 0f);
                }
                else if (effType == EffType.Star2Eff)
                {
                    EffInstanceMap[effType].transform.localPosition = new Vector3(-0.14f, 0f, 0f);
                }
                else if (effType == EffType.Star3Eff)
                {
                    EffInstanceMap[effType].transform.localPosition = new Vector3(0.02f, 0f, 0f);
                }
                
            }
            
        }
    }

    /// <summary>
    /// Removing the key as well means a later PlayEffect takes the first-creation path, with its
    /// first set of star offsets.
    /// </summary>
    public void StopEffect(EffType effType)
    {
        if (EffInstanceMap.ContainsKey(effType))
        {
            GameObject.DestroyObject(EffInstanceMap[effType]);
        }
        EffInstanceMap.Remove(effType);
    }

    /// <summary>
    /// The effect camera stays in place for reuse by the next PlayEffect.
    /// </summary>
    public void StopAllEffect()
    {
        foreach (GameObject effect in EffInstanceMap.Values)
        {
            GameObject.DestroyObject(effect);
        }
        EffInstanceMap.Clear();
    }

}
