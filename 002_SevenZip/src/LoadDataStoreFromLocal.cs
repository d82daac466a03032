/*
 * Loads every locally configured data store synchronously from resources and registers it with
 * DataManager under its type name, then finishes half a second later through a coroutine. Stores
 * already registered are left as they are. Progress is reported once per ten types, in step with
 * getStep. LoadDataFormLocalJson instead builds stores from JSON files in streaming assets.
 */
using UnityEngine;
using System.Collections;

public class LoadDataStoreFromLocal : LoadBase
{
    protected override void loadingDetail()
    {
        LoadDataFromAssets();
        StartCoroutine("delayFinish");
    }

    protected override int getStep()
    {
        // Example: 25 types give 25/10+1 = 3 steps, and notifications at indexes 0, 10 and 20 make
        // three calls of 1/3 each.
        return MetaDataConfig.Instance.LocalDataStoreTypes.Count / 10 + 1;
    }

    private IEnumerator delayFinish()
    {
        // The loading itself already ran synchronously; this wait only delays the finish event.
        yield return new WaitForSeconds(0.5F);
        finishLoading();
    }

    private void LoadDataFromAssets()
    {
        for (int i = 0; i < MetaDataConfig.Instance.LocalDataStoreTypes.Count; i++)
        {
            System.Type tDataStoreType = MetaDataConfig.Instance.LocalDataStoreTypes[i];
            if (Singleton<DataManager>.Instance.hasDataStore(tDataStoreType.Name))
            {
                continue;
            }
            BaseDataStore tBaseDataStore = ResourceLoader.loadDataStore(tDataStoreType.Name);
            if (tBaseDataStore != null)
            {
                // The store builds its dictionary before it is registered.
                tBaseDataStore.generateDic();
                Singleton<DataManager>.Instance.setDataStore(tDataStoreType.Name, tBaseDataStore);
            }
            else
            {
                Debug.LogWarning("Type : " + tDataStoreType + " doesn't have datastore!");
            }
            // A skipped type also skips this check, so an already registered store at index 0, 10,
            // 20 and so on sends no progress.
            if (i % 10 == 0)
            {
                notifyProgress();
            }
        }
    }

    private void LoadDataFormLocalJson()
    {
        for (int i = 0; i < MetaDataConfig.Instance.LocalDataStoreTypes.Count; i++)
        {
            System.Type tDataStoreType = MetaDataConfig.Instance.LocalDataStoreTypes[i];
            if (Singleton<DataManager>.Instance.hasDataStore(tDataStoreType.Name))
            {
                continue;
            }
            // The instance is created from the full type name and then filled from the JSON text.
            BaseDataStore tBaseDataStore = ScriptableObject.CreateInstance(tDataStoreType.FullName) as BaseDataStore;
            string jsonFileName = MetaDataConfig.Instance.getJsonFileByName(tDataStoreType.Name);
            // Example: a configured name "Hero" becomes "Hero.json", and a name already ending in
            // .json is left as it is.
            if (!jsonFileName.EndsWith(".json"))
            {
                jsonFileName += ".json";
            }
            string jsonStr = ResourceLoader.loadJsonFromStreamAsset(jsonFileName);
            tBaseDataStore.loadMetadataFromStr(jsonStr);
            if (tBaseDataStore != null)
            {
                Singleton<DataManager>.Instance.setDataStore(tDataStoreType.Name, tBaseDataStore);
            }
            else
            {
                Debug.LogWarning("Type : " + tDataStoreType + " doesn't have datastore!");
            }
            if (i % 10 == 0)
            {
                notifyProgress();
            }
        }
    }
}
