/*
 * Keeps a local resource folder under the app's persistent data in step with a server. Run creates
 * the folder and wipes it when the app's major or minor version changes. It then indexes the
 * existing .unity3d files and starts a coroutine chain: read the packaged version, seed
 * version.txt, fetch the server version JSON and, if local data is older, fetch the manifest into
 * a .tmp file. That manifest is diffed against the local one, each changed file is downloaded and
 * unpacked, and the manifest is promoted last. Chapter downloads follow the same pattern per
 * ChapterN manifest and rely on mNetVersion set by the version check. Progress leaves through the
 * public events, with Update polling whichever request BeginDownLoad registered.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.IO;
using SimpleJSON;
using ICSharpCode.SharpZipLib.GZip;
using UnityEngine;

/// <summary>
/// 下载管理
/// </summary>
public class DownloadManager : Singleton<DownloadManager>
{
    /// <summary>
    /// Raised with true when data is current or fully updated, and with false when the server
    /// version can't be read or a download fails. DownloadMapSuccess raises this same event after a
    /// chapter finishes.
    /// </summary>
    public EventWithOneArg<bool> OnCheckVesionFinish;
    public EventWithOneArg<int> OnBeginDownLoadFile;
    public EventWithThreeArgs<int, int, string> OnDownLoadFile;
    public EventWithNoArgs OnEndDownLoadFile;
    public EventWithOneArg<string> OnCheckInfo;
    /// <summary>
    /// Fed from Update with the running request's progress (0 to 1) and the byte total that was
    /// passed to BeginDownLoad.
    /// </summary>
    public EventWithTwoArgs<float, int> OnNotifyDownBytes;				//第几个字节byte，总共多少bytes

    /// <summary>
    /// Parsed server version info, set in checkVersion and read by every later download, so chapter
    /// downloads need a version check to have parsed it first.
    /// </summary>
    private VersionTotal mNetVersion;
    /// <summary>
    /// Null when version.txt is absent, which makes checkDataVersion queue every server entry.
    /// </summary>
    private VersionRes mLocalDataVersionRes;
    /// <summary>
    /// Ver of the version.txt packaged with the app; stays 0 if that read fails.
    /// </summary>
    private int mAppVersion;
    private WWW mRuningWWW;
    private int mTotalBytes;
    private string mDownloadVersionStr;
    /// <summary>
    /// Keys are paths relative to DocumentPath without extension, so "ui/main.unity3d" is stored as
    /// "ui/main"; the value is always true and only membership matters.
    /// </summary>
    private Dictionary<string, bool> mDownloadAssetDic = new Dictionary<string,bool>();		//当前本地文件listid
    /// <summary>
    /// 0 means no bulk chapter download is running; otherwise it holds the chapter number being
    /// fetched.
    /// </summary>
    private int sDownLoadMapIndex = 0;
    private WWW mDownloadWWW;
    /// <summary>
    /// When true, CheckNetworkSatisify refuses to go on unless the device is on a local area
    /// network. The bulk download sets it and the single-chapter download clears it.
    /// </summary>
    private bool bNeedWifi;

    /// <summary>
    /// These paths assume the Android layout, where streaming assets sit inside the package under
    /// "!/assets/".
    /// </summary>
    public static readonly string StreamingPath = Application.dataPath + "!/assets/";
    public static readonly string StreamingPathUrl = "jar:file://" + Application.dataPath + "!/assets/";
    public static readonly string DocumentRoot = Application.persistentDataPath + "/Documents/";
    public static readonly string DocumentPath = DocumentRoot + "android/";
	public static readonly string DocumentPathURL = "file://" + DocumentPath;
	public string unzipKey = "unzip_assets";
	public string copyVersionKey = "copy_version";
    /// <summary>
    /// Chapters handled run from 2 to sMaxMapChapterCnt inclusive.
    /// </summary>
    private static int sStartMapChapter = 2;
    private static int sMaxMapChapterCnt = 8;
    private void Update()
    {
        // Only non-null between BeginDownLoad and ClearDownLoad.
        if (mRuningWWW != null)
        {
            if (OnNotifyDownBytes != null)
            {
                OnNotifyDownBytes(mRuningWWW.progress, mTotalBytes);
            }
        }
    }

    /// <summary>
    /// nLen is only the expected size for progress reporting; manifests pass 0 because their size
    /// isn't known.
    /// </summary>
    private WWW BeginDownLoad(string url, int nLen)
    {
        WWW www = new WWW(url);
        mRuningWWW = www;
        mTotalBytes = nLen;
        return www;
    }

    private void ClearDownLoad()
    {
        mRuningWWW = null;
        mTotalBytes = 0;
    }

    /// <summary>
    /// Must run after CheckIsNewApk, so that files wiped there are not indexed.
    /// </summary>
    private void CalculateDownloadRes()
    {
        mDownloadAssetDic.Clear();
        DirectoryInfo dir = new DirectoryInfo(DocumentPath);
        if (dir.Exists)
        {
            CalculateFolder(dir);
        }
    }

    /// <summary>
    /// Recursive walk over the folder tree. For folder ".../android/ui", the part after
    /// DocumentPath is "ui", so file main.unity3d becomes key "ui/main". In the root that part is
    /// empty and the key is just "main".
    /// </summary>
    private void CalculateFolder(DirectoryInfo dir)
    {
        FileInfo[] infos = dir.GetFiles("*.unity3d");
        foreach (var info in infos)
        {
            var assetName = Path.GetFileNameWithoutExtension(info.FullName);
            var assetPath = dir.FullName.Substring(DocumentPath.Length);
            if (!string.IsNullOrEmpty(assetPath))
            {
                assetPath = assetPath + "/" + assetName;
            }
            else
            {
                assetPath = assetName;
            }
            mDownloadAssetDic.Add(assetPath, true);
        }
        var dirs = dir.GetDirectories();
        foreach (var ssub in dirs)
        {
            CalculateFolder(ssub);
        }
    }

    /// <summary>
    /// Strips only the last extension, e.g. "maps/a.unity3d" becomes "maps/a". Unlike
    /// CalculateFolder, it skips keys already present.
    /// </summary>
    private void ManageFile(string name)
    {
        var extension = Path.GetExtension(name);
        name = name.Substring(0, name.Length - extension.Length);
        if (!mDownloadAssetDic.ContainsKey(name))
        {
            mDownloadAssetDic.Add(name, true);
        }
    }

    /// <summary>
    /// Sees only files indexed at Run or downloaded since.
    /// </summary>
    public bool FileExist(string name)
    {
        if (mDownloadAssetDic.ContainsKey(name))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Order matters: the folder must exist before the version check and indexing, and any wipe
    /// must happen before the index is built.
    /// </summary>
    public void Run()
    {
        CreateDownloadDir();
        CheckIsNewApk();
        CalculateDownloadRes();
        StartCoroutine(checkVersion());
    }
    private void unzipFileSuccess()
    {
        StartCoroutine(checkVersion());
    }
    /// <summary>
    /// Each step waits for the previous coroutine to finish, because later steps read mAppVersion
    /// and mDownloadVersionStr set by earlier ones.
    /// </summary>
    protected IEnumerator checkVersion()    //检查版本
    {
        //check app version
        yield return StartCoroutine(GetAppVersion());
        //copy version file
        yield return StartCoroutine(CopyVersionFile());
        //server version
        if (OnCheckInfo != null)
            OnCheckInfo(Localization.Get("CheckVersion"));
        // The response is decoded as UTF-8 whatever encoding is passed.
        yield return StartCoroutine(GetUrltoHtml(GameConfig.Instance.resourceURL, Encoding.UTF8));
        if (!string.IsNullOrEmpty(mDownloadVersionStr))
        {
            var pJson = JSONNode.Parse(mDownloadVersionStr);
            mNetVersion = VersionTotal.ParseJson(pJson);
            //local data version
            mLocalDataVersionRes = GetLocalVersion("version.txt");
            // Example: local Ver 5 against server dataVersion 6 fetches the manifest; a local Ver
            // of 6 or more reports success at once.
            if (mLocalDataVersionRes == null || mLocalDataVersionRes.version < mNetVersion.dataVersion)
            {
                yield return StartCoroutine(LoadDataVersionFile(mNetVersion.dataUrl, mNetVersion.dataVersionFile));
            }
            else
            {
                checkSuccess(true);
            }
        }
        else
        {
            // An empty or failed server response reports failure without touching local files.
            checkSuccess(false);
        }
    }

    private void CreateDownloadDir()
    {
        if (!Directory.Exists(DocumentRoot))
        {
            Directory.CreateDirectory(DocumentRoot);
        }
        if (!Directory.Exists(DocumentPath))
        {
            Directory.CreateDirectory(DocumentPath);
        }
    }
    /// <summary>
    /// Compares the version stored in PlayerPrefs with the configured one, which defaults to
    /// "1.0.0". Example: "1.2.0" to "1.2.5" keeps the files, while "1.2.5" to "1.3.0" wipes them.
    /// On first run there is no stored version, so the folder is wiped only if needNewResEnabled is
    /// set. The new version is stored before any wipe.
    /// </summary>
    private void CheckIsNewApk()
    {
        var oldVer = PlayerPrefs.GetString("ver");
        var curVer = GameConfig.Instance.gameVersion;
        if (string.IsNullOrEmpty(curVer))
        {
            curVer = "1.0.0";
        }
        if (oldVer != curVer)
        {
            PlayerPrefs.SetString("ver", curVer);
            bool flag = false;
            if (GameCore.singleTon().needNewResEnabled)
            {
                flag = true;
            }
            else if (!string.IsNullOrEmpty(oldVer))
            {
                var oldArray = oldVer.Split('.');
                var curArray = curVer.Split('.');
                if(oldArray.Length == curArray.Length && oldArray[0] == curArray[0] && oldArray[1] == curArray[1])
                {
                    flag = false;
                }
                else
                {
                    flag = true;
                }
            }
            if (flag && Directory.Exists(DocumentPath))
            {
                RemoveDirectory(DocumentPath);
            }
        }
    }
    private void checkDataVersion()
    {
        var dataList = new Dictionary<string, int>();
        var pNetVersion = GetLocalVersion(mNetVersion.dataVersionFile + ".txt.tmp");
        //检查本地
        if (mLocalDataVersionRes == null)
        {
            foreach (var pair in pNetVersion.resDic)
            {
                int len = 0;
                var index = pair.Value.IndexOf("=@");
                if (index > 0)
                {
                    var str = pair.Value.Substring(index + 2);
                    len = int.Parse(str);
                }
                dataList.Add(pair.Key, len);
            }
        }
        else
        {
            foreach (var pair in pNetVersion.resDic)
            {
                //判断是旧的意思或者一样意思
                if (mLocalDataVersionRes.resDic.ContainsKey(pair.Key))
                {
                    string value = mLocalDataVersionRes.resDic[pair.Key];
                    var pLocalPath = DocumentPath + pair.Key;
                    if (value.Equals(pair.Value))
                    {
                        continue;
                    }
                }
                int len = 0;
                var index = pair.Value.IndexOf("=@");
                if (index > 0)
                {
                    var str = pair.Value.Substring(index + 2);
                    len = int.Parse(str);
                }
                dataList.Add(pair.Key, len);
            }
        }
        if (dataList.Count > 0)
        {
            AssetsBundleManager.Instance.hasLoaded = false;
            // Sum of the parsed sizes, used only for the begin-download report.
            int totalBytes = 0;
            foreach (var pair in dataList)
            {
                totalBytes = totalBytes + pair.Value;
            }
            if (OnBeginDownLoadFile != null)
            {
                OnBeginDownLoadFile(totalBytes);
            }
            StartCoroutine(LoadFile(dataList));
        }
        else
        {
            CheckVersionFinish();
        }
    }
    /// <summary>
    /// The manifest is promoted to version.txt only after every file succeeded, so a failed run
    /// keeps the old manifest and the next check diffs again.
    /// </summary>
    private void CheckVersionFinish()
    {
        FileReplace(DocumentPath + mNetVersion.dataVersionFile + ".txt.tmp", DocumentPath + mNetVersion.dataVersionFile + ".txt");
        checkSuccess(true);
    }
    private void checkSuccess(bool res)
    {
        if (OnCheckVesionFinish != null)
        {
            OnCheckVesionFinish(res);
        }
    }
    /// <summary>
    /// The destination is deleted first because File.Move fails when the target exists; File.Delete
    /// does not throw on a missing file.
    /// </summary>
    private void FileReplace(string src, string dest)
    {
        File.Delete(dest);
        File.Move(src, dest);
    }
    /// <summary>
    /// Unpacks the LZMA .tmp file into dest, then removes the .tmp file.
    /// </summary>
    private void FileUnzip(string src, string dest)
    {
        File.Delete(dest);
        LzmaHelper.DecompressFileLZMA(src, dest);
        File.Delete(src);
    }
    //读取本地版本号
    static private VersionRes GetLocalVersion(string name)
    {
        string pVersion = DocumentPath + name;
        var pFile = new FileInfo(pVersion);
        if (!pFile.Exists)
        {
            return null;
        }
        StringBuilder sb = new StringBuilder();
        StreamReader sr = File.OpenText(pVersion);
        string infoLine = null;
        while ((infoLine = sr.ReadLine()) != null)
        {
            sb.Append(infoLine);
        }
        sr.Close();
        sr.Dispose();

        var strVersion = sb.ToString();
        var pJson = JSONNode.Parse(strVersion);
        var pVersionRes = new VersionRes();
        pVersionRes.resDic = new Dictionary<string, string>();
        pVersionRes.version = (int)pJson["Ver"];

        var files = pJson["Files"] as JSONArray;
        if (files != null)
        {
            foreach (var assetNode in files)
            {
                string tmpName = (string)assetNode["name"];
                string key = (string)assetNode["key"];
                pVersionRes.resDic.Add(tmpName, key);
            }
        }
        return pVersionRes;
    }
    /// <summary>
    /// Reads Ver from the version.txt packaged in the app into mAppVersion; on error the field is
    /// left unchanged.
    /// </summary>
    public IEnumerator GetAppVersion()
    {
        WWW www = new WWW(StreamingPathUrl + "version.txt");
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            string strVersion = System.Text.Encoding.UTF8.GetString(www.bytes);
            var pJson = JSONNode.Parse(strVersion);
            mAppVersion = (int)pJson["Ver"];
        }
    }
    public IEnumerator GetUrltoHtml(string Url, Encoding encode)
    {
        WWW www = new WWW(Url);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            mDownloadVersionStr = System.Text.Encoding.UTF8.GetString(www.bytes);
        }
        else
        {
            mDownloadVersionStr = null;
        }
    }
    /// <summary>
    /// Copies the packaged version.txt into DocumentPath when the local copy is missing or older
    /// than mAppVersion. In the older case it also deletes Database.unity3d; an equal or newer
    /// local copy is kept as is.
    /// </summary>
    protected IEnumerator CopyVersionFile()
    {
        string destFile = DownloadManager.DocumentPath + "version.txt";
        if (File.Exists(destFile))
        {
            var res = GetLocalVersion("version.txt");
            if (res.version < mAppVersion)
            {
                File.Delete(destFile);
                var databaseFile = DocumentPath + "Database.unity3d";
                File.Delete(databaseFile);
            }
            else
            {
                yield break;
            }
        }
        string versionFile = StreamingPathUrl + "version.txt";
        WWW www = new WWW(versionFile);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            File.WriteAllBytes(destFile, www.bytes);
        }
        else
        {
			Debug.LogError(www.error +"_"+ destFile);
        }
    }
    protected IEnumerator LoadDataVersionFile(string url, string name)
    {
        // Fetches the manifest name.txt into a .tmp copy; checkDataVersion and CheckVersionFinish
        // rely on that .tmp name.
        url += name + ".txt";
        WWW www = BeginDownLoad (url, 0);
        yield return (www);
        ClearDownLoad ();
        if (string.IsNullOrEmpty(www.error))
        {
            File.WriteAllBytes(DocumentPath + name + ".txt.tmp", www.bytes);
            // Waits one frame after writing before the diff runs.
            yield return null;
            checkDataVersion();
        }
        else
        {
            Debug.LogError("~~~~~~~~~~~~~~~~~~~down load version file failed:" + www.error);
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, www.error);
            checkSuccess(false);
        }
    }

    /// <summary>
    /// Downloads queued files one after another. Keys that resolve outside DocumentPath are
    /// skipped. Database.unity3d is stored as downloaded, while every other file is LZMA-unpacked.
    /// The first failure reports false and stops, leaving the manifest unpromoted.
    /// </summary>
    protected IEnumerator LoadFile(Dictionary<string, int> dataList)
    {
        int nIndex = 0;
        int nTotalCnt = dataList.Count;
        foreach (var pair in dataList)
        {
            if (OnDownLoadFile != null)
            {
                // The index is reported before it is incremented, so the first file is reported as
                // 0 of the total.
                OnDownLoadFile(nIndex++, nTotalCnt, Localization.Get("DownLoadResource"));
            }
            if (!IsUnderDocumentPath(pair.Key))
            {
                Debug.LogError("download file:" + pair.Key + " error: path outside of " + DocumentPath);
                continue;
            }
            WWW www = BeginDownLoad(mNetVersion.dataResUrl + pair.Key, pair.Value);
            yield return (www);
            ClearDownLoad();
            if (string.IsNullOrEmpty(www.error))
            {
                string fileName = DocumentPath + pair.Key;
                var dirName = Path.GetDirectoryName(pair.Key);
                if (!string.IsNullOrEmpty(dirName))
                {
                    // Creates nested folders for keys such as "ui/icons/a.unity3d" before writing.
                    Directory.CreateDirectory(DocumentPath + dirName);
                }
                File.WriteAllBytes(fileName + ".tmp", www.bytes);
                if (pair.Key.Equals("Database.unity3d"))
                {
                    FileReplace(fileName + ".tmp", fileName);
                }
                else
                {
                    FileUnzip(fileName + ".tmp", fileName);
                }
                ManageFile(pair.Key);
            }
            else
            {
                Debug.LogError("download file:" + pair.Key + " error:" + www.error);
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, www.error);
                checkSuccess(false);
                yield break;
            }
        }
        if (OnEndDownLoadFile != null)
        {
            OnEndDownLoadFile();
        }
        // Short pause after the end event before the manifest is promoted.
        yield return new WaitForSeconds(0.3f);
        CheckVersionFinish();
    }

    /// <summary>
    /// True only when the network check passes, no bulk chapter download is running, and some
    /// Chapter file from 2 to 8 is missing. The network check can open a tip window as a side
    /// effect.
    /// </summary>
    public bool NeedShowWifiDownloadTips()
    {
        if (!CheckNetworkSatisify())
            return false;
        if (sDownLoadMapIndex > 0)
            return false;

        for (int i = sStartMapChapter; i <= sMaxMapChapterCnt; ++i)
        {
            string pChapterFile = DocumentPath + @"Chapter" + i + ".txt";
            if (!File.Exists(pChapterFile))
                return true;
        }
        return false;
    }

    //得到可用的章节最大ID, 如果通过最大ID， 那么返回最大ID
    public int GetLastOwnedChapterID()
    {
        int n = -1;
        for (int i = sStartMapChapter; i <= sMaxMapChapterCnt; ++i)
        {
            if(!HasChapterComplete(i))
            {
                n = i - 1;
                break;
            }
        }
        if (n == -1)
            n = 8;
        return n;
    }

    /// <summary>
    /// With a full package or updates disabled, every chapter counts as present; otherwise it
    /// depends on ChapterN.txt existing.
    /// </summary>
    public bool HasChapterComplete(int mapID)
    {
        var information = GameCore.singleTon();
        if (information.isFullPackage)
        {
            return true;
        }
        if (!information.updateEnabled)
        {
            return true;
        }
        string pChapterFile = DocumentPath + "Chapter" + mapID + ".txt";
        if (!File.Exists(pChapterFile))
            return false;
        return true;
    }

    public int GetCurrentDownloadChapter()
    {
        return sDownLoadMapIndex;
    }

    public void CancelDownloadChapter()
    {
        // Stops every coroutine started on this component, including a running version check.
        StopAllCoroutines();
        sDownLoadMapIndex = 0;
    }

    public void DownLoadMapChapterByID(int mapID)
    {
        bNeedWifi = false;
        StartCoroutine(LoadMapConfigFile(mapID));
    }

    public void DownLoadAllMapChapter()
    {
        StartCoroutine(DownloadAllMapChapeterRes());
    }

    /// <summary>
    /// Walks chapters 2 to 8 and downloads only those whose manifest is missing. It rechecks Wi-Fi
    /// before each chapter and resets the index if the network stops qualifying.
    /// </summary>
    protected IEnumerator DownloadAllMapChapeterRes()
    {
        bNeedWifi = true;

        int idx = sStartMapChapter;
        while (idx <= sMaxMapChapterCnt)
        {
            if (!CheckNetworkSatisify())
            {
                sDownLoadMapIndex = 0;
                yield break;
            }
            string pChapterFile = DocumentPath + "Chapter" + idx + ".txt";
            if (!File.Exists(pChapterFile))
            {
                sDownLoadMapIndex = idx;

                yield return StartCoroutine(LoadMapConfigFile(idx));
            }
            idx++;
        }
        sDownLoadMapIndex = 0;
    }

    /// <summary>
    /// 检查网络是否满足要求
    /// </summary>
    /// <returns></returns>
    private bool CheckNetworkSatisify()
    {
        // Opens a tip window when it refuses.
        if(bNeedWifi && Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, "net work is not wifi!");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Saves the chapter manifest as ChapterN.txt.tmp, which checkMapCfg and DownLoadMapDataFinish
    /// expect.
    /// </summary>
    protected IEnumerator LoadMapConfigFile(int nChapterIndex)
    {
        string url = mNetVersion.dataUrl + @"Chapter" + nChapterIndex.ToString() + ".txt";
        WWW www = BeginDownLoad(url, 0);
        yield return (www);
        
        if (string.IsNullOrEmpty(www.error))
        {
            File.WriteAllBytes(DocumentPath + @"Chapter" + nChapterIndex.ToString() + ".txt.tmp", www.bytes);
            yield return StartCoroutine(checkMapCfg(nChapterIndex));
        }
        else
        {
            Debug.LogError("~~~~~~~~~~~~~~~~~~~down load map config file failed:" + www.error);
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, www.error);
            checkSuccess(false);
        }
    }

    /// <summary>
    /// When ChapterN.txt does not exist, it queues a single entry named "ChapterN" with length 0.
    /// Otherwise it queues each Template child by name, with the size taken after "@": "abc@512"
    /// gives 512.
    /// </summary>
    protected IEnumerator checkMapCfg(int nChapterIndex)
    {
        var dataList = new Dictionary<string, int>();
        //检查本地
        var mapCfgName = @"Chapter" + nChapterIndex;
        FileInfo pFile = new FileInfo(DocumentPath + mapCfgName + ".txt");
        if (!pFile.Exists)
        {
            dataList.Add(mapCfgName, 0);
        }
        else
        {
            StringBuilder sb = new StringBuilder();
            StreamReader sr = File.OpenText(DocumentPath + mapCfgName + ".txt.tmp");
            string infoLine = null;
            while ((infoLine = sr.ReadLine()) != null)
            {
                sb.Append(infoLine);
            }
            sr.Close();
            sr.Dispose();

            var p = sb.ToString();
            var pNetVersion = JSONNode.Parse(p);
            var templateVersion = pNetVersion["Template"] as JSONNode;
            foreach (var pair in templateVersion.Childs)
            {
                var pAssetVersion = pair as JSONNode;
                var key = pAssetVersion["key"].Value;
                var name = pAssetVersion["name"].Value;
                int len = 0;
                int index = key.IndexOf("@");
                if (index >= 0)
                {
                    var str = key.Substring(index + 1);
                    len = int.Parse(str);
                    key = key.Substring(0, index);
                }
                dataList.Add(name, len);
            }
        }

        //开始下载
        if (dataList.Count > 0)
        {
            //update total bytes
            int totalBytes = 0;
            foreach (var pair in dataList)
            {
                totalBytes = totalBytes + pair.Value;
            }
            if(OnBeginDownLoadFile != null)
            {
                OnBeginDownLoadFile(totalBytes);
            }
            
            yield return StartCoroutine(LoadMapFile(dataList, nChapterIndex));
        }
        else
        {
            DownLoadMapDataFinish(nChapterIndex);
        }
    }

    /// <summary>
    /// Like LoadFile, but every file is LZMA-unpacked and Wi-Fi is rechecked before each file. A
    /// network stop exits without raising any result event.
    /// </summary>
    protected IEnumerator LoadMapFile(Dictionary<string, int> dataList, int nChapterIndex)
    {
        int nIndex = 0;
        int nTotal = dataList.Count;
        foreach (var pair in dataList)
        {
            if (OnDownLoadFile != null)
            {
                OnDownLoadFile(nIndex++, nTotal, Localization.Get("DownLoadChapter"));
            }
            if(!CheckNetworkSatisify())
            {
                yield break;
            }
            if (!IsUnderDocumentPath(pair.Key))
            {
                Debug.LogError("download file:" + pair.Key + " error: path outside of " + DocumentPath);
                continue;
            }
            WWW www = BeginDownLoad(mNetVersion.dataResUrl + pair.Key, pair.Value);
            yield return (www);
            ClearDownLoad();
            if (string.IsNullOrEmpty(www.error))
            {
                string fileName = DocumentPath + pair.Key;
                var dirName = Path.GetDirectoryName(pair.Key);
                if (!string.IsNullOrEmpty(dirName))
                {
                    Directory.CreateDirectory(DocumentPath + dirName);
                }
                File.WriteAllBytes(fileName + ".tmp", www.bytes);
                FileUnzip(fileName + ".tmp", fileName);
                ManageFile(pair.Key);
            }
            else
            {
                Debug.LogError("download file error:" + www.error);
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, www.error);
                checkSuccess(false);
                yield break;
            }
        }
        if (OnEndDownLoadFile != null)
        {
            OnEndDownLoadFile();
        }
        yield return new WaitForSeconds(0.3f);
        DownLoadMapDataFinish(nChapterIndex);
    }
    /// <summary>
    /// Promoting ChapterN.txt is what makes HasChapterComplete report the chapter as present.
    /// </summary>
    private void DownLoadMapDataFinish(int nChapterIndex)
    {
        FileReplace(DocumentPath + @"Chapter" + nChapterIndex + ".txt.tmp", DocumentPath + @"Chapter" + nChapterIndex + ".txt");
        DownloadMapSuccess(true);
        sDownLoadMapIndex = 0;      //download finish! Set downloadMapIndex to initialize value
    }
    /// <summary>
    /// Example: "maps/a.unity3d" resolves under the root and passes; "../x" resolves above it and
    /// fails. An empty path fails, and so does a path resolving to the root itself, because of the
    /// length check.
    /// </summary>
    private static bool IsUnderDocumentPath(string relativePath)
    {
        if (string.IsNullOrEmpty(relativePath))
            return false;
        var root = Path.GetFullPath(DocumentPath);
        var full = Path.GetFullPath(DocumentPath + relativePath);
        return full.StartsWith(root, StringComparison.Ordinal) && full.Length > root.Length;
    }
    private void DownloadMapSuccess(bool res)
    {
        if (OnCheckVesionFinish != null)
        {
            OnCheckVesionFinish(res);
        }
    }

    /// <summary>
    /// Empties the folder recursively but leaves the given folder itself in place.
    /// </summary>
    static void RemoveDirectory(string path)
    {
        string[] files = Directory.GetFiles(path);
        string[] dirs = Directory.GetDirectories(path);

        foreach (string file in files)
        {
            File.Delete(file);
        }

        foreach (string dir in dirs)
        {
            RemoveDirectory(dir);
            Directory.Delete(dir);
        }
    }
}
