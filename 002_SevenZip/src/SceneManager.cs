/*
 * Switches scenes in two phases. loadScene stores the target, resets the time scale, shows the
 * loading dialog and starts delayLoad. After 0.6 seconds, delayLoad clears the game managers and
 * then loads either the target directly or "TransitionScene". In the transition case the target
 * stays stored for loadNextScene or loadNextAdditiveScene. Fog and ambient render settings can be
 * saved and put back, and a lightmap texture can be applied.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using System;

public class SceneManager : Singleton<SceneManager> {
	
	private bool needTransition = false;
	private string nextSceneName;
	
	public void loadScene(string pSceneName, bool pTransition = false) {
		needTransition = pTransition;
		nextSceneName = pSceneName;
		
		// WaitForSeconds uses scaled time, so a time scale of 0 would keep delayLoad waiting
		// forever.
		Time.timeScale = 1f;
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgLoading);
		//延迟加载一下，表现过渡有问题
		StartCoroutine("delayLoad");
	}

	protected IEnumerator delayLoad() {
		yield return new WaitForSeconds(0.6f);
		// Managers are cleared before the next scene starts loading.
		clearUp();
		if (needTransition) {
			Application.LoadLevelAsync("TransitionScene");
		} else {
			Application.LoadLevel(nextSceneName);
		}
	}

	public AsyncOperation loadNextScene() {
		// Uses the name from the last loadScene; if loadScene was never called, it is null.
		AsyncOperation async =Application.LoadLevelAsync(nextSceneName);
		return async;
	}

	public AsyncOperation loadNextAdditiveScene() {
		AsyncOperation async = Application.LoadLevelAdditiveAsync(nextSceneName);
		return async;
	}
	
	private void clearUp() {
		// 清除当前场景上所有资源
		// 清除Treasure
		Singleton<TreasureManager>.Instance.clearTreasure();
		// 清除Buffs
		Singleton<BuffManager>.Instance.clearBuffs();
		// 清除Skills
		Singleton<SkillManager>.Instance.clearSkills();
		// 清除Heroes
		Singleton<HeroManager>.Instance.clearAllHeroes();
		// 清除Preloaded Assets
		Singleton<PreloadManager>.Instance.clearAllPreloads();
		// 清除当前场景上runtime的Timer
		Singleton<TimerManager>.Instance.cleanUp();
		// 清除UI
		Singleton<UIWindowManager>.Instance.CloseAllWindow();
		//清除通知
		NotifyManager.clearAllEvent();
		Singleton<ModelInstanceMgr>.Instance.ClearModel();
		// Unloading runs after every manager has dropped its references, so the dropped assets can
		// be freed.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	private bool fog;
	private Color fogColor;
	private FogMode fogMode;
	private float fogDensity;
	private float linearFogStart;
	private float linearFogEnd;
	private Color ambientLight;
	
	/// <summary>
	/// Pairs with recoverRendererSetting, which writes these same seven values back.
	/// </summary>
	public void recordRendererSetting() {
		fog = RenderSettings.fog;
		fogColor = RenderSettings.fogColor;
		fogMode = RenderSettings.fogMode;
		fogDensity = RenderSettings.fogDensity;
		linearFogStart = RenderSettings.fogStartDistance;
		linearFogEnd = RenderSettings.fogEndDistance;
		ambientLight = RenderSettings.ambientLight;
	}
	
	public void recoverRendererSetting() {
		RenderSettings.fog = fog;
		RenderSettings.fogColor = fogColor;
		RenderSettings.fogMode = fogMode;
		RenderSettings.fogDensity = fogDensity;
		RenderSettings.fogStartDistance = linearFogStart;
		RenderSettings.fogEndDistance = linearFogEnd;	
		RenderSettings.ambientLight = ambientLight;
	}

	public void SetLightMapTexture(Texture2D pLightTexture)
	{
		// Replaces every lightmap with a single entry that has only its far texture set.
		LightmapData[] lightMapData = new LightmapData[1];
		lightMapData[0] = new LightmapData();
		lightMapData[0].lightmapFar = pLightTexture;
		LightmapSettings.lightmaps = lightMapData;
	}
}
