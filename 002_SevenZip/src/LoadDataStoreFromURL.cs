/*
 * Downloads one JSON file per configured URL data store type, in order, from the JSON folder under
 * the data URL. For each file it creates a store of that type from the text and registers it with
 * DataManager under the type name. Each download runs in its own coroutine; a success reports one
 * progress step and starts the next, and after the last a half-second wait precedes finishLoading.
 * With no types configured it finishes immediately, and LoadBase then reports full progress.
 */
using UnityEngine;
using System.Collections;

public class LoadDataStoreFromURL : LoadBase
{
    private WWW dataRequester;
    private int currentIndex = 0;
    private int tryCount;

    protected override void loadingDetail()
    {
        // Restarts from the first type on each load.
        currentIndex = 0;
        if (MetaDataConfig.Instance.UrlDataStoreTypes.Count <= 0)
        {
            finishLoading();
        }
        else
        {
            StartCoroutine("downloadJson");
        }
    }

    protected override int getStep()
    {
        return MetaDataConfig.Instance.UrlDataStoreTypes.Count;
    }

    private IEnumerator downloadJson()
    {
        // currentIndex is shared by the download and retry paths, so a retry fetches the same file
        // again.
        string jsonFileName = MetaDataConfig.Instance.getJsonFileByName(MetaDataConfig.Instance.UrlDataStoreTypes[currentIndex].Name);
        if (!jsonFileName.EndsWith(".json"))
        {
            jsonFileName += ".json";
        }
        if (dataRequester != null)
        {
            dataRequester.Dispose();
        }
        // Example: a JSON name "Hero" becomes dataURL + "JSON/Hero.json".
        dataRequester = new WWW(GameConfig.Instance.dataURL + "JSON/" + jsonFileName);
        yield return dataRequester;
        if (string.IsNullOrEmpty(dataRequester.error))
        {
            System.Type tDataStoreType = MetaDataConfig.Instance.UrlDataStoreTypes[currentIndex];
            // The store instance is created from the full type name, while registration below uses
            // the short type name.
            BaseDataStore tBaseDataStore = ScriptableObject.CreateInstance(tDataStoreType.FullName) as BaseDataStore;
            string jsonStr = dataRequester.text;
            tBaseDataStore.loadMetadataFromStr(jsonStr);
            if (tBaseDataStore != null)
            {
                Singleton<DataManager>.Instance.setDataStore(tDataStoreType.Name, tBaseDataStore);
            }
            else
            {
                Debug.LogWarning("Type : " + tDataStoreType + " doesn't have datastore!");
            }
            notifyProgress();
            tryCount = 0;
            currentIndex++;
            if (currentIndex < MetaDataConfig.Instance.UrlDataStoreTypes.Count)
            {
                StartCoroutine("downloadJson");
            }
            else
            {
                yield return new WaitForSeconds(0.5F);
                finishLoading();
            }
        }
        else
        {
            handleNetworkError(dataRequester.error);
        }
    }

    /// <summary>
    /// tryCount is reset after each successful file, so each file gets three retries. After that the loader
    /// reports finished with the remaining stores not loaded.
    /// </summary>
    private void handleNetworkError(string pErrorMsg)
    {
        // Logged on every failure, retries included.
        Debug.LogError("Download of data store " + currentIndex + " failed: " + pErrorMsg);
        if (tryCount < 3)
        {
            tryCount++;
            StartCoroutine("downloadJson");
        }
        else
        {
            finishLoading();
        }
    }
}
