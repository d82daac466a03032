/*
 * Loads Unity asset bundles and pulls single assets out of them. BeginLoading starts the loadData
 * coroutine, which preloads the "Database" bundle, and the "Shader" bundle when updates are
 * enabled, into the shared allAssetBundle cache. It raises progress events along the way, then
 * sets hasLoaded and fires loadDataFinishEvent. The typed loaders such as loadHero and loadTexture
 * go through loadAsset: it opens a bundle file under DownloadManager.DocumentPath, takes its main
 * asset, unloads the bundle while keeping the object, and falls back to Resources.Load. loadSkill
 * and loadMap use the same file lookup but handle the bundle their own way.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 该类主要提供游戏资源目录管理功能，负责从磁盘读取。
/// </summary>
public class AssetsBundleManager : Singleton<AssetsBundleManager>
{
    public event EventWithNoArgs loadDataFinishEvent;
    public event EventWithNoArgs BeginLoadResource;        //开始加载资源
    public event EventWithOneArg<float> LoadResourceNotify; //加载资源通知
    public event EventWithNoArgs EndLoadResource;      //加载资源结束 

    /// <summary>
    /// Set true at the end of loadData in both branches, just before loadDataFinishEvent fires;
    /// nothing here sets it back to false.
    /// </summary>
    public bool hasLoaded = false;
    /// <summary>
    /// Moves to 0.5 after the Database bundle and to 1 after the Shader bundle, and only in the
    /// update-enabled branch.
    /// </summary>
    private float m_fLoadProgress = 0f;                  //加载进度
    /// <summary>
    /// Keyed by bundle name without its postfix and filled only by the two preload coroutines; the
    /// per-asset loaders below neither read nor write it.
    /// </summary>
    public Dictionary<string, AssetBundle> allAssetBundle = new Dictionary<string, AssetBundle>();

    /// <summary>
    /// 从指定目录初始化资源表
    /// </summary>
    public void BeginLoading()
    {
        // Needs an active MonoBehaviour because it uses StartCoroutine. The work spans later
        // frames, so callers wait for loadDataFinishEvent or hasLoaded.
        StartCoroutine(loadData());
    }

    protected IEnumerator loadData()
    {
        //初始化数据
        if (!GameCore.singleTon().updateEnabled)
        {
            yield return StartCoroutine(LoadFromStreamingAssets("Database"));
        }
        else
        {
            if (BeginLoadResource != null)
            {
                BeginLoadResource();
            }

            float start = Time.time;
            // Each yield waits for the nested coroutine to finish, so Shader loading starts only
            // after Database is done; a failed load leaves no cache entry but progress still
            // advances.
            yield return StartCoroutine(LoadFromDocumentAssets("Database"));
            m_fLoadProgress = 0.5f;
            if (LoadResourceNotify != null)
            {
                LoadResourceNotify(m_fLoadProgress);
            }

            yield return StartCoroutine(LoadFromDocumentAssets("Shader"));
            m_fLoadProgress = 1f;
            if (LoadResourceNotify != null)
            {
                LoadResourceNotify(m_fLoadProgress);
            }

            if (EndLoadResource != null)
            {
                EndLoadResource();
            }
            
        }

        hasLoaded = true;

        if (loadDataFinishEvent != null)
        {
            loadDataFinishEvent();
        }
    }

    public IEnumerator LoadFromStreamingAssets(string pAssetName, string pPostFix = ".unity3d")
    {
        AssetBundle tAssetBundle = null;
        string filePath = Path.Combine(Application.streamingAssetsPath, "assetsbundle/" + pAssetName + pPostFix);
        if (filePath.Contains("://"))
        {
            WWW www = new WWW(filePath);
            yield return www;
            if (www.isDone)
            {
                tAssetBundle = www.assetBundle;
            }
        }
        else
        {
            // File.ReadAllBytes throws if the file is missing.
            byte[] bytes = File.ReadAllBytes(filePath);
            AssetBundleCreateRequest assetBundleRequest = AssetBundle.CreateFromMemory(bytes);
            yield return assetBundleRequest;
            if (assetBundleRequest.isDone)
            {
                tAssetBundle = assetBundleRequest.assetBundle;
            }
        }
        if (tAssetBundle != null)
        {
            // Dictionary.Add throws if this name is already cached; this method does not look in
            // the cache first, unlike LoadFromDocumentAssets.
            allAssetBundle.Add(pAssetName, tAssetBundle);
        }
    }

    protected IEnumerator LoadFromDocumentAssets(string pAssetName, string pPostFix = ".unity3d")
    {
        // A cached bundle ends the coroutine at once, so calling this twice for one name neither
        // reloads it nor reaches the duplicate-key throw in Add.
        AssetBundle bundle = GetAssetsBundle(pAssetName);
        if (bundle != null)
        {
            yield break;
        }

        // WWW loads the URL form, while the existence test uses the plain file path built from the
        // same name. If the downloaded copy is absent, the copy in StreamingAssets/assetsbundle is
        // used.
        string filePath = DownloadManager.DocumentPathURL + pAssetName + pPostFix;
        if (!File.Exists(DownloadManager.DocumentPath + pAssetName + pPostFix))
        {
            filePath = DownloadManager.StreamingPathUrl + "assetsbundle/" + pAssetName + pPostFix;
        }

        WWW www = new WWW(filePath);
        yield return www;
        // Only an error-free request is cached; on error nothing is stored, and the only sign is
        // GetAssetsBundle returning null.
        if (string.IsNullOrEmpty(www.error))
        {
            allAssetBundle.Add(pAssetName, www.assetBundle);
        }
    }

    /// <summary>
    /// Returns null for unknown names instead of throwing.
    /// </summary>
    public AssetBundle GetAssetsBundle(string name)
    {
        if (allAssetBundle.ContainsKey(name))
        {
            return allAssetBundle[name];
        }
        return null;
    }

    /// <summary>
    /// 加载Hero资源
    /// </summary>
    /// <param name="pHeroName"></param>
    /// <returns></returns>
    public UnityEngine.Object loadHero(string pHeroName)
    {
        UnityEngine.Object tHeroObj = loadAsset(pHeroName);
        if (tHeroObj == null)
        {
            // Reached when neither the downloaded bundle nor Resources has the asset.
            Debug.LogWarning("Hero : {" + pHeroName + "} doesn't exist!");
            return null;
        }
        return tHeroObj;
    }

    /// <summary>
    /// 实时加载技能
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public UnityEngine.Object loadSkill(string name)
    {
        // Splits a path of the form GameUnits/Skills/<folder>/.../<item>: the bundle is named
        // after the folder and the asset after the last segment. For
        // "GameUnits/Skills/Fire/Fx/Ball" the prefix is 17 characters and "Fire" ends at 4+17=21,
        // so bundleUrl is "GameUnits/Skills/Fire" and bundleItemName is "Ball". A name shorter
        // than 17 characters makes Substring throw.
        int tWaveEffectStart = "GameUnits/Skills/".Length;
        string tSkillPath = name.Substring(tWaveEffectStart);
        int tSkillFolderEnd = tSkillPath.IndexOf('/') + tWaveEffectStart;
        string bundleUrl = name.Substring(0, tSkillFolderEnd);
        int bundleItemFileNameIndex = name.LastIndexOf('/');
        string bundleItemName = name.Substring(bundleItemFileNameIndex + 1);
        AssetBundle b = loadAssetBundle(bundleUrl, ".unity3d");
        if (b != null)
        {
            // Loads the named entry rather than mainAsset; Unload(false) frees the bundle but
            // leaves the returned object alive.
            UnityEngine.Object o = b.Load(bundleItemName);
            b.Unload(false);
            return o;
        }
        // The fallback uses the full original path, not the split parts.
        return Resources.Load(name);
    }

    /// <summary>
    /// 加载Buff资源
    /// </summary>
    /// <param name="pBuffName"></param>
    /// <returns></returns>
    public UnityEngine.Object loadBuff(string pBuffName)
    {
        UnityEngine.Object tBuffObj = loadAsset(pBuffName);
        if (tBuffObj == null)
        {
            Debug.LogWarning("Buff : {" + pBuffName + "} doesn't exist!");
            return null;
        }
        return tBuffObj;
    }

    /// <summary>
    /// 加载地图
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public UnityEngine.AssetBundle loadMap(string name)
    {
        // Unlike the other loaders, this returns the bundle still loaded, so the caller must
        // unload it; the result is null when the file is absent.
        AssetBundle mapBundle = loadAssetBundle(name, ".unity3d");
        return mapBundle;
    }

    /// <summary>
    /// 加载贴图
    /// </summary>
    /// <param name="pTextureName"></param>
    /// <returns></returns>
    public UnityEngine.Texture loadTexture(string pTextureName)
    {
        UnityEngine.Object tTexObj = loadAsset(pTextureName);
        if (tTexObj == null)
        {
            Debug.LogWarning("Texture : {" + pTextureName + "} doesn't exist!");
            return null;
        }
        // The cast throws InvalidCastException if the found object is not a Texture.
        return (UnityEngine.Texture)tTexObj;
    }


    /// <summary>
    /// 加载文本
    /// </summary>
    /// <param name="pTextName"></param>
    /// <returns></returns>
    public UnityEngine.TextAsset loadText(string pTextName)
    {
        UnityEngine.Object tTextObj = loadAsset(pTextName);
        if (tTextObj == null)
        {
            Debug.LogWarning("Text : {" + pTextName + "} doesn't exist!");
            return null;
        }
        // The cast throws InvalidCastException if the found object is not a TextAsset.
        return (UnityEngine.TextAsset)tTextObj;
    }

    /// <summary>
    /// 加载音频资源
    /// </summary>
    /// <param name="pAudioName"></param>
    /// <returns></returns>
    public UnityEngine.AudioClip loadAudio(string pAudioName)
    {
        UnityEngine.Object tAudioObj = loadAsset(pAudioName);
        if (tAudioObj == null)
        {
            // Unlike the other typed loaders, a missing clip comes back as null with no warning.
            return null;
        }
        return (UnityEngine.AudioClip)tAudioObj;
    }


    /// <summary>
    /// 加载资源
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    private UnityEngine.Object loadAsset(string name, string postfix = ".unity3d")
    {
        UnityEngine.Object o = null;
        // Opens the bundle if the downloaded file exists and takes mainAsset. It then unloads the
        // bundle with false so the extracted object survives, and tries Resources.Load under the
        // same name if nothing was found.
        AssetBundle b = loadAssetBundle(name,postfix);
        if (b != null)
        {
            o = b.mainAsset;
            b.Unload(false);
        }
        if (o == null)
        {
            o = Resources.Load(name);
        }
        return o;
    }

    /// <summary>
    /// 加载assetbundle
    /// </summary>
    private AssetBundle loadAssetBundle(string name, string postfix)
    {
        string filePath = DownloadManager.DocumentPath + name + postfix;

        // The existence check gets the bare name while the opened path adds the postfix, so
        // DownloadManager.FileExist decides by name alone; when it says no, null is returned
        // without touching disk.
        if (Singleton<DownloadManager>.Instance.FileExist(name))
        {
            // Opens synchronously and creates a new bundle on every call, so each caller here
            // either unloads it or hands it on.
            AssetBundle b = AssetBundle.CreateFromFile(filePath);
            return b;
        }
        return null;
    }
}
