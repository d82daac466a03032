/*
 * Runs the three loaders in order once asset bundles are ready and drives a single progress bar
 * across them. startLoading finishes at once if bundles were already loaded. Otherwise realLoading
 * adds the loader components by class name, and startOne and finishOne chain them, attaching each
 * loader's events only while it runs. loadFinishEvent fires after the last loader finishes.
 */
using UnityEngine;

public class LoadManager : MonoBehaviour {

    public EventWithNoArgs loadFinishEvent;
    [SerializeField]
    private ProgressBarController LoadingBar;
    private string[] loaderNames = new string[]{ "LoadDataStoreFromLocal","LoadDataStoreFromURL","LoadAdPicFromURL"};
    private LoadBase[] loaders;
    private int currentIndex;
    private float currentProgress;
    private float standardTime = 2.0F;
    private float delta = 1.0F;

    public void startLoading()
    {
        if (Singleton<AssetsBundleManager>.Instance.hasLoaded)
        {
            if (loadFinishEvent != null)
            {
                loadFinishEvent();
            }
            return;
        }
        Singleton<AssetsBundleManager>.Instance.loadDataFinishEvent += realLoading;
        Singleton<AssetsBundleManager>.Instance.BeginLoading();
    }
    private void realLoading()
    {
        // Unsubscribed first so that a later bundle finish does not start the loaders again.
        Singleton<AssetsBundleManager>.Instance.loadDataFinishEvent -= realLoading;
        delta = 1.0F / loaderNames.Length;
        loaders = new LoadBase[loaderNames.Length];
        for (int i = 0; i < loaderNames.Length; i++)
        {
            // Each class name is resolved to a type and added as a component on this object, so
            // the order of loaderNames is the run order.
            loaders[i] = (LoadBase)gameObject.AddComponent(System.Type.GetType(loaderNames[i]));
        }
        startOne();
    }

    private void startOne()
    {
        loaders[currentIndex].loadProgressEvent += loadProgress;
        loaders[currentIndex].loadFinishEvent += finishOne;
        loaders[currentIndex].startLoading();
    }

    private void finishOne()
    {
        loaders[currentIndex].loadProgressEvent -= loadProgress;
        loaders[currentIndex].loadFinishEvent -= finishOne;
        currentIndex++;
        if (currentIndex < loaders.Length)
        {
            startOne();
        }
        else
        {
            loadFinish();
        }
    }

    private void loadProgress(float pRatio)
    {
        // Each loader gets an equal share, delta, of the bar. Example: with three loaders, a ratio
        // of 0.5 moves the bar by 1/6 over 2 × 1/3 × 0.5 ≈ 0.33 seconds.
        LoadingBar.slideTo(currentProgress + delta * pRatio, standardTime * delta * pRatio, currentProgress);
        currentProgress += delta * pRatio;
    }

    private void loadFinish()
    {
        if (loadFinishEvent != null)
        {
            loadFinishEvent();
        }
    }
}
