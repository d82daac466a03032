/*
 * Runs the version check and file download screen. CkeckVersion hides the bar and tip, subscribes
 * six handlers to DownloadManager and calls Run; the manager then reports status text, the start
 * of a download with its total byte count, each file, byte progress, the end, and finally success
 * or failure. On success the panel raises OnCheckVersionFinish and unsubscribes; on failure the
 * handlers stay attached and the Yes/No dialog callback calls Run again. nCurrentBytes accumulates
 * across files from per-file progress fractions, while fPreDownloadProgress holds the last
 * fraction seen for the current file.
 */
using System;
using UnityEngine;

/*
 * 检查版本
 * 
 */
public class UICheckVersionPanel : UIBasePanel
{
    const int nkbs = 1024;
    /// <summary>
    /// Bytes per megabyte; totals above it, or running counts at or above it, are shown in "m",
    /// smaller ones in "k".
    /// </summary>
    const int nkbs2 = 1024 * 1024;

    public UIProgressBar mProgressBar;

    public UILabel mTips;

    public UILabel mDownLoadTips;

    public EventWithNoArgs OnCheckVersionFinish;

    int nTotalBytes;
    float nCurrentBytes;
    float fPreDownloadProgress;

    string strTotalBytes = string.Empty;
    public void CkeckVersion()
    {
        mProgressBar.gameObject.SetActive(false);
        mTips.gameObject.SetActive(false);

        Singleton<DownloadManager>.Instance.OnCheckVesionFinish += CheckVersionFinish;
        Singleton<DownloadManager>.Instance.OnBeginDownLoadFile += OnBeginDownLoad;
        Singleton<DownloadManager>.Instance.OnDownLoadFile += OnDownLoadFile;
        Singleton<DownloadManager>.Instance.OnEndDownLoadFile += OnEndDownLoad;
        Singleton<DownloadManager>.Instance.OnNotifyDownBytes += NotifyDownLoadProgress;
        Singleton<DownloadManager>.Instance.OnCheckInfo += OnCheckInfo;

        Singleton<DownloadManager>.Instance.Run();
    }
    void CheckVersionFinish(bool bSuccess)
    {
        if (bSuccess)
        {
            if (OnCheckVersionFinish != null)
            {
                OnCheckVersionFinish();
            }

            if (Singleton<DownloadManager>.Instance != null)
            {
                Singleton<DownloadManager>.Instance.OnCheckVesionFinish -= CheckVersionFinish;
                Singleton<DownloadManager>.Instance.OnBeginDownLoadFile -= OnBeginDownLoad;
                Singleton<DownloadManager>.Instance.OnDownLoadFile -= OnDownLoadFile;
                Singleton<DownloadManager>.Instance.OnEndDownLoadFile -= OnEndDownLoad;
                Singleton<DownloadManager>.Instance.OnNotifyDownBytes -= NotifyDownLoadProgress;
                Singleton<DownloadManager>.Instance.OnCheckInfo -= OnCheckInfo;
            }
        }
        else
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, "Check Version Failed!");
            UIWindow dlg = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, new DlgYesNoUIData(OnRetry, null,
                                                          Localization.Get("DownLoadFail"),
                                                          DlgYesNoType.Confirm, string.Empty, string.Empty, true));
        }
    }
    void OnRetry(int n)
    {
        Singleton<DownloadManager>.Instance.Run();
    }
    void OnBeginDownLoad(int nCount)
    {
        nTotalBytes = nCount;
        nCurrentBytes = 0.0f;

        if (nTotalBytes > nkbs2)
        {
            // {0:F} gives two decimals: 3145728 bytes show as "3.00m", 512000 as "500.00k".
            strTotalBytes = string.Format("{0:F}m", 1.0 * nTotalBytes / nkbs2);
        }
        else
        {
            strTotalBytes = string.Format("{0:F}k", 1.0 * nTotalBytes / 1024);
        }

        mProgressBar.gameObject.SetActive(true);
        mProgressBar.value = 0;

        mDownLoadTips.text = string.Empty;
    }

    void OnDownLoadFile(int nIndex, int nTotal, string msg)
    {
        mProgressBar.value = 0;
        // Resets the per-file baseline so the next file's progress fractions count from zero;
        // nCurrentBytes is kept, so bytes add up across files.
        fPreDownloadProgress = 0;
        if (nTotal > 0)
        {
            // Integer percent of files reached, put into msg's {0}: file 3 of 12 gives 25.
            int progress = nIndex * 100 / nTotal;
            mTips.text = string.Format(msg, progress);
        }
        else
        {
            mTips.text = string.Format(msg, 0);
        }

        mDownLoadTips.text = string.Empty;
        mProgressBar.gameObject.SetActive(true);
    }

    void OnEndDownLoad()
    {
        nTotalBytes = 0;
        nCurrentBytes = 0.0f;
        strTotalBytes = string.Empty;
        mProgressBar.value = 1.0f;
    }

    void OnCheckInfo(string msg)
    {
        // The first status message makes the whole panel visible.
        gameObject.SetActive(true);

        mTips.gameObject.SetActive(true);
        mTips.text = msg;
    }
    void NotifyDownLoadProgress(float progress, int nTotal)
    {
        if (nTotal > 0)
        {
            // Turns the change in the file's fraction into bytes: with nTotal 2000, going from
            // 0.25 to 0.75 adds 1000.
            float delta = (progress - fPreDownloadProgress) * nTotal;
            nCurrentBytes += delta;
            fPreDownloadProgress = progress;

            string downloadBytes;
            if (nCurrentBytes >= nkbs2)
            {
                downloadBytes = string.Format("{0:F}m", 1.0 * nCurrentBytes / nkbs2);
            }
            else
            {
                downloadBytes = string.Format("{0:F}k", 1.0 * nCurrentBytes / 1024);
            }

            mDownLoadTips.text = downloadBytes + "/" + strTotalBytes;
        }

        // The overall bar is bytes so far over the total given to OnBeginDownLoad.
        mProgressBar.value = nCurrentBytes / nTotalBytes;
    }
}
