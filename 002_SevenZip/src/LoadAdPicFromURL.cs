/*
 * Downloads one picture per advert record, one after another, and stores each texture in the
 * DataManager picture dictionary. loadingDetail reads the advert list and starts a coroutine that
 * works on currentIndex. Each success reports one progress step and starts the next coroutine, and
 * after the last picture a half-second wait precedes finishLoading. An empty or missing list
 * finishes at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadAdPicFromURL : LoadBase
{
    private WWW dataRequester;
    private int currentIndex = 0;
    private int tryCount;
    private List<ADMetadata> adData;

    protected override void loadingDetail()
    {
        // Reset so that each load starts from the first advert.
        currentIndex = 0;
        adData = Singleton<DataManager>.Instance.getDataStore<ADDataStore>().getAll();
        if (adData == null || adData.Count <= 0)
        {
            finishLoading();
            return;
        }
        StartCoroutine("downloadAdPic");
    }

    protected override int getStep()
    {
        // One progress step per advert; zero lets LoadBase.finishLoading report full progress for
        // an empty list.
        return adData == null ? 0 : adData.Count;
    }

    private IEnumerator downloadAdPic()
    {
        string tTextureName = GameConfig.Instance.dataURL + "ADPic/" + adData[currentIndex].advertPicture;
        // Example: advertPicture "banner" with a language value of 1 gives dataURL +
        // "ADPic/banner_1.jpg".
        tTextureName = tTextureName + "_" + ((int)GameCore.singleTon().mCurrentLanguage).ToString();
        tTextureName += ".jpg";
        Debug.Log("Load pic file ::: " + tTextureName);
        if (dataRequester != null)
        {
            // The previous request is disposed before a new one replaces it, retries included.
            dataRequester.Dispose();
        }
        dataRequester = new WWW(tTextureName);
        yield return dataRequester;
        if (string.IsNullOrEmpty(dataRequester.error))
        {
            if (Singleton<DataManager>.Instance.adPicDic == null)
            {
                Singleton<DataManager>.Instance.adPicDic = new Dictionary<string, Texture>();
            }
            // Keyed by the bare picture name, without the language suffix or extension, so a later
            // download of the same name overwrites the entry.
            Singleton<DataManager>.Instance.adPicDic[adData[currentIndex].advertPicture] = (Texture)dataRequester.texture;
            notifyProgress();
            tryCount = 0;
            currentIndex++;
            if (currentIndex < adData.Count)
            {
                StartCoroutine("downloadAdPic");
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
    /// tryCount is reset after each picture, so each picture gets three retries. After that it
    /// stops and reports finished, and the remaining pictures are skipped.
    /// </summary>
    private void handleNetworkError(string pErrorMsg)
    {
        if (tryCount < 3)
        {
            tryCount++;
            StartCoroutine("downloadAdPic");
        }
        else
        {
            finishLoading();
        }
    }
}
