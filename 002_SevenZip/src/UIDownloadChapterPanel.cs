/*
 * Chapter download dialog with three views: a Wi-Fi prompt or a plain tip, chosen by OnOpen's
 * first argument, and a progress view shown once a download starts. OnClickDownLoad subscribes
 * five DownloadManager callbacks and requests the chapter given as OnOpen's second argument;
 * OnClose removes all five. Per-file callbacks reset counters, add up downloaded bytes from
 * progress fractions and write a size label. The finish callback turns the single cancel button
 * into retry or confirm. A static flag reports whether the window is open.
 */
using UnityEngine;

/// <summary>
/// 资源下载界面
/// </summary>
public class UIDownloadChapterPanel : UIWindow
{
    public GameObject mTipsRoot;
    public GameObject mDownloadRoot;
    public GameObject mWifiRoot;

    public UIProgressBar mProgressbar;
    public UILabel mProgressLabel;
    public UILabel mTitleLabel;
    public UILabel mDownLoadCancelBtnLabel;

    public UITweener mTweenScale;

    /// <summary>
    /// Size of the current file, set by OnBeginDownLoad and used as the progress bar's denominator.
    /// </summary>
    int nTotalBytes = 0;
    /// <summary>
    /// Float so the fractional byte deltas from progress callbacks add up without truncation.
    /// </summary>
    float nCurrentBytes = 0;
    /// <summary>
    /// Last progress fraction seen for the current file; each callback adds only the growth since
    /// this value.
    /// </summary>
    float fPreDownloadProgress = 0;
    string strTotalBytes = string.Empty;
    int nDownloadCancelBtnState = 0;//0：取消，1：重试，2：确定

    const int nkbs = 1024;
    const int nkbs2 = 1024 * 1024;

    private int nDownloadChapter = 2;
    #region Mono
    void Awake()
    {
        // Awake runs before the first OnOpen, so the flag OnOpen sets stays while the window shows.
        sIsShow = false;
    }

    void Update()
    {

    }
    #endregion

    #region Method
    // 记录是否显示进度框，用于击杀事件的判定
    static bool sIsShow = false;
    /// <summary>
    /// The flag is static, so one value is shared by every instance; it is true from OnOpen until
    /// OnClose.
    /// </summary>
    public static bool IsShow()
    {
        return sIsShow;
    }

    protected override void OnOpen(params object[] args)
    {
        sIsShow = true;
        // args must hold a bool and then an int, or these casts throw.
        bool bCheck = (bool)args[0];
        nDownloadChapter = (int)args[1];

        if (bCheck)
        {
            mTipsRoot.SetActive(false);
            mDownloadRoot.SetActive(false);
            mWifiRoot.SetActive(true);
        }
        else
        {
            mTipsRoot.SetActive(true);
            mDownloadRoot.SetActive(false);
            mWifiRoot.SetActive(false);
        }
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
    }

    protected override void OnClose()
    {
        sIsShow = false;
        DownloadManager.Instance.OnBeginDownLoadFile -= OnBeginDownLoad;
        DownloadManager.Instance.OnNotifyDownBytes -= NotifyDownLoadProgress;
        DownloadManager.Instance.OnDownLoadFile -= OnDownLoadFile;
        DownloadManager.Instance.OnEndDownLoadFile -= OnEndDownLoad;
        DownloadManager.Instance.OnCheckVesionFinish -= DownLoadFinish;
    }
    #endregion

    #region Click
    public void OnClickDownLoad() //开始更新
    {
        // Handlers are added on each click and removed only in OnClose, so a retry through
        // OnClickCancel reuses this subscription.
        DownloadManager.Instance.OnBeginDownLoadFile += OnBeginDownLoad;
        DownloadManager.Instance.OnNotifyDownBytes += NotifyDownLoadProgress;
        DownloadManager.Instance.OnDownLoadFile += OnDownLoadFile;
        DownloadManager.Instance.OnEndDownLoadFile += OnEndDownLoad;
        DownloadManager.Instance.OnCheckVesionFinish += DownLoadFinish;

        // 重置
        mProgressbar.value = 0;
        mTitleLabel.text = string.Format(Localization.Get("DownLoadChapter"), 0);
        nDownloadCancelBtnState = 0;
        mDownLoadCancelBtnLabel.text = Localization.Get("Sys_ButtonNo");
        DownloadManager.Instance.DownLoadMapChapterByID(nDownloadChapter); // 请求最新DownloadList
        mTipsRoot.SetActive(false);
        mDownloadRoot.SetActive(true);
    }

    public void OnClickAuto() //自动更新
    {
        DownloadManager.Instance.DownLoadAllMapChapter(); // 请求最新DownloadList
        OnCancel();
    }

    public void OnClickClose()
    {
        // While the progress view is shown the close button is ignored, and the cancel button must
        // be used instead.
        if (mDownloadRoot.activeSelf)
        {
            return;
        }
        OnCancel();
    }

    private void OnCancel()
    {
        mTweenScale.onFinished.Clear();
        mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();
    }

    public void OnClickCancel()
    {
        // State 0 cancels the download and closes; state 1 restarts the same chapter with progress
        // reset; any other state, set to 2 after success, just closes.
        if (nDownloadCancelBtnState == 0)
        {
            DownloadManager.Instance.CancelDownloadChapter();
            OnCancel();
        }
        else if (nDownloadCancelBtnState == 1)
        {
            // 重置
            mProgressbar.value = 0;
            mTitleLabel.text = string.Format(Localization.Get("DownLoadChapter"), 0);
            nDownloadCancelBtnState = 0;
            mDownLoadCancelBtnLabel.text = Localization.Get("Sys_ButtonNo");
            DownloadManager.Instance.DownLoadMapChapterByID(nDownloadChapter); // 请求最新DownloadList
        }
        else
        {
            OnCancel();
        }
    }
    #endregion

    // 文件下载前
    private void OnBeginDownLoad(int nCount)
    {
        nTotalBytes = nCount;
        nCurrentBytes = 0;
        fPreDownloadProgress = 0;

        // Sizes above 1024 × 1024 bytes use the m suffix and smaller ones use k, both in F
        // fixed-point format. For example, 1536 bytes gives 1.5 before formatting, shown with k.
        if (nTotalBytes > nkbs2)
        {
            strTotalBytes = string.Format("{0:F}m", (nTotalBytes*1.0d/(1024.0f*1024)));
        }
        else
        {
            strTotalBytes = string.Format("{0:F}k", (nTotalBytes*1.0d/(1024.0f)));
        }

        mProgressbar.value = 0;
        mProgressLabel.text = string.Empty;
    }

    // 开始下载文件
    private void OnDownLoadFile(int nIndex, int nTotal, string msg)
    {
        fPreDownloadProgress = 0;

        if (nTotal > 0)
        {
            // Integer percent of files done, so index 3 of 8 gives 37; msg must contain a {0}
            // slot.
            int nPct = nIndex * 100 / nTotal;
            mTitleLabel.text = string.Format(msg, nPct);
        }
        else
        {
            mTitleLabel.text = string.Format(msg, 0);
        }
    }

    // 结束下载文件
    private void OnEndDownLoad()
    {
        nTotalBytes = 0;
        nCurrentBytes = 0;
        strTotalBytes = string.Empty;

        mProgressbar.value = 1;
        mProgressLabel.text = string.Empty;
    }

    // 下载进度
    private void NotifyDownLoadProgress(float progress, int nTotal)
    {
        if (nTotal > 0)
        {
            // Example: on a 2048-byte file, progress 0.25 and then 0.5 adds 512 bytes each time.
            // OnDownLoadFile clears fPreDownloadProgress for each file, so the first callback of a
            // new file counts from zero.
            float fTempBytes = (progress - fPreDownloadProgress) * (float)nTotal;
            nCurrentBytes += fTempBytes;
            fPreDownloadProgress = progress;

            string strTempBytes;
            if (nCurrentBytes >= nkbs2)
            {
                strTempBytes = string.Format("{0:F}m", (nCurrentBytes*1.0d / (1024.0f * 1024)));
            }
            else
            {
                strTempBytes = string.Format("{0:F}k", (nCurrentBytes * 1.0d / (1024.0f)));
            }

            mProgressLabel.text = strTempBytes + "/" + strTotalBytes;
        }
        // The bar is set even when nTotal is not positive, using the byte count gathered so far.
        mProgressbar.value = nCurrentBytes/(float)nTotalBytes;
    }

    // 下载结束，更新按钮和提示
    private void DownLoadFinish(bool bSuccess)
    {
        if (bSuccess)
        {
            // Success turns the button into confirm (state 2) and failure into retry (state 1);
            // OnClickCancel reads both.
            nDownloadCancelBtnState = 2;
            mDownLoadCancelBtnLabel.text = Localization.Get("Sys_ButtonYes");
            mTitleLabel.text = Localization.Get("DownLoadSuccess");
        }
        else
        {
            nDownloadCancelBtnState = 1;
            mDownLoadCancelBtnLabel.text = Localization.Get("Stage_Retry");
            mTitleLabel.text = Localization.Get("DownLoadFail");
        }
    }
}
