/*
 * Keeps downloadable game data under the persistent Documents/android folder in step with a remote
 * version manifest. Run prepares the folder, may wipe it after an app version change, indexes the
 * .unity3d files already there, then starts checkVersion. That coroutine reads the bundled
 * version, fetches the remote manifest and, when local data is older, downloads a file list and
 * each changed file. Files land as .tmp and are then moved or unpacked into place; the new list
 * replaces the old only after every file succeeds. Map chapters follow the same path through
 * Chapter{n}.txt lists, and results reach callers through the event fields.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using SimpleJSON;

public class NetworkDownloadManager : Singleton<NetworkDownloadManager>
{
	public string unzipKey = "unzip_assets";
	public string copyVersionKey = "copy_version";
	public static readonly string StreamingPath = Application.dataPath + "!/assets/";
	public static readonly string StreamingPathUrl = "jar:file://" + Application.dataPath + "!/assets/";
	public static readonly string DocumentRoot = Application.persistentDataPath + "/Documents/";
	/// <summary>
	/// Manifest and chapter names are appended to this directly, so it must keep its trailing
	/// slash.
	/// </summary>
	public static readonly string DocumentPath = DocumentRoot + "android/";
	public static readonly string DocumentPathURL = "file://" + DocumentPath;

	public EventWithBool OnCheckVesionFinish;		/** check version finish. parameter:is success */
	public EventWithInt OnBeginDownLoadFile;		/** start download version file, which is must (like pak file in client), parameter:total file size */
	public EventWithIntAndIntAndString OnDownLoadFile;/** download file and update progress info, parameter:current index, total count, info */
	public EventWithNoArgs OnEndDownLoadFile;			/** download file finish */
	public EventWithString OnCheckInfo;				/** begin check version, parameter:info */
	public EventWithFloatAndInt OnNotifyDownBytes;	/** update download progress through delta time, parameter:progress value(0~1), total bytes */

	/** version info of store beside client (which maybe different)*/
	private VersionTotal mNetVersion = null;
	/** version info of local file */
	private VersionRes mLocalDataVersionRes = null;
	/// <summary>
	/// Data version bundled with the app, read by GetAppVersion; if that read fails it stays 0, so
	/// CopyVersionFile never replaces an existing local version.txt.
	/// </summary>
	private int mAppVersion = 0;
	/// <summary>
	/// The one request Update reports on; BeginDownLoad sets it and ClearDownLoad ends the
	/// reporting.
	/// </summary>
	private WWW mRuningWWW = null;
	/** total bytes will be download */
	private int mTotalBytes = 0;
	/** download version string handle */
	private string mDownloadVersionStr;

	/** mark file download is finish */
	private Dictionary<string, bool> mDownloadAssetDic = new Dictionary<string, bool>();

	/// <summary>
	/// Chapters 2 through 8 inclusive are downloadable; sDownLoadMapIndex is the chapter a bulk
	/// download is fetching, 0 when none.
	/// </summary>
	private static int sStartMapChapter = 2;
	private static int sMaxMapChapterCnt = 8;
	private int sDownLoadMapIndex = 0;
	private WWW mDownloadWWW = null;
	/// <summary>
	/// When true, CheckNetworkSatisify refuses to continue unless on a local-area network; bulk
	/// chapter downloads set it, single-chapter downloads clear it.
	/// </summary>
	private bool bNeedWifi = false;

	/// <summary>
	/// Each frame while a request runs, reports its progress from 0 to 1 with the expected byte
	/// count, which is 0 for list and chapter-list downloads.
	/// </summary>
	void Update()
	{
		if (mRuningWWW != null && OnNotifyDownBytes != null)
		{
			OnNotifyDownBytes(mRuningWWW.progress, mTotalBytes);
		}
	}

	private WWW BeginDownLoad(string url, int nLen)
	{
		WWW returnObject = new WWW(url);
		mRuningWWW = returnObject;
		mTotalBytes = nLen;

		return returnObject;
	}

	private void ClearDownLoad()
	{
		mRuningWWW = null;
		mTotalBytes = 0;
	}

	/// <summary>
	/// Accepts a manifest name only if its normalized full path stays under DocumentPath; e.g.
	/// "../x" resolves to Documents/x and is rejected.
	/// </summary>
	private static bool IsInsideDocumentPath(string relativePath)
	{
		string basePath = Path.GetFullPath(DocumentPath);
		// The trailing separator makes the prefix test compare whole folder names, so
		// "../android2/x" does not pass by starting with ".../android".
		if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
		{
			basePath += Path.DirectorySeparatorChar;
		}
		string fullPath = Path.GetFullPath(DocumentPath + relativePath);
		return fullPath.StartsWith(basePath, System.StringComparison.Ordinal);
	}

	/// <summary>
	/// Rebuilds mDownloadAssetDic from disk so FileExist also answers for bundles left by earlier
	/// runs.
	/// </summary>
	private void CalculateDownloadRes()
	{
		mDownloadAssetDic.Clear();
		DirectoryInfo pDir = new DirectoryInfo(DocumentPath);
		if (pDir.Exists)
		{
			CalculateFolder(pDir);
		}
	}

	/// <summary>
	/// Recursively records each .unity3d file as its path relative to DocumentPath without
	/// extension, e.g. DocumentPath/ui/main.unity3d becomes "ui/main".
	/// </summary>
	private void CalculateFolder(DirectoryInfo dir)
	{
		FileInfo[] fileList = dir.GetFiles("*.unity3d");
		foreach (FileInfo file in fileList)
		{
			string fileName = Path.GetFileNameWithoutExtension(file.FullName);
			string prefix = dir.FullName.Substring(DocumentPath.Length);
			if (!string.IsNullOrEmpty(prefix))
			{
				prefix = prefix + "/" + fileName;
			}
			else
			{
				prefix = fileName;
			}
			mDownloadAssetDic.Add(prefix, true);
		}
		DirectoryInfo[] dirList = dir.GetDirectories();
		foreach (DirectoryInfo dt in dirList)
		{
			CalculateFolder(dt);
		}
	}

	/// <summary>
	/// Records a freshly written file under its name minus extension, matching CalculateFolder's
	/// keys; ContainsKey keeps Add from throwing on a repeat.
	/// </summary>
	private void ManageFile(string name)
	{
		string extension = Path.GetExtension(name);
		name = name.Substring(0, name.Length - extension.Length);
		if (!mDownloadAssetDic.ContainsKey(name))
		{
			mDownloadAssetDic.Add(name, true);
		}
	}

	/// <summary>
	/// Expects the extensionless relative name, e.g. "ui/main".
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
	/// Order matters: the folder must exist first, a version wipe must happen before indexing so
	/// deleted files are not reported, and indexing must precede checkVersion.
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

	protected IEnumerator checkVersion()
	{
		// mAppVersion must be known before CopyVersionFile compares against it.
		yield return StartCoroutine(GetAppVersion());
		yield return StartCoroutine(CopyVersionFile());
		if (OnCheckInfo != null)
		{
			OnCheckInfo(Localization.Get("CheckVersion"));
		}
		// Leaves the remote manifest text in mDownloadVersionStr, or null on a request error,
		// which ends the check as a failure.
		yield return StartCoroutine(GetUrltoHtml(GameConfig.Instance.resourceURL, System.Text.Encoding.UTF8));
		if (!string.IsNullOrEmpty(mDownloadVersionStr))
		{
			JSONNode pJson = JSONNode.Parse(mDownloadVersionStr);
			mNetVersion = VersionTotal.ParseJson(pJson);
			// A missing local version.txt forces the file-list download; e.g. local Ver 3 against
			// remote dataVersion 5 also downloads it, while equal versions finish at once with
			// success.
			mLocalDataVersionRes = GetLocalVersion("version.txt");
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
	/// On a change of the configured game version (defaulting to "1.0.0"), decides whether
	/// downloaded data is still usable: the needNewResEnabled flag clears it; otherwise it is kept
	/// only when both versions have the same number of parts and the first two match. E.g. 1.2.0 to
	/// 1.2.5 keeps data, 1.2.5 to 1.3.0 clears it, and a first install with no stored version keeps
	/// it.
	/// </summary>
	private void CheckIsNewApk()
	{
		string oldVersion = PlayerPrefs.GetString("ver");
		string version = GameConfig.Instance.gameVersion;
		if (string.IsNullOrEmpty(version))
		{
			version = "1.0.0";
		}
		if (oldVersion != version)
		{
			// Stored before any wipe, so this comparison fires once per version change.
			PlayerPrefs.SetString("ver", version);
			bool bClearRes = false;
			if (GameCore.singleTon().needNewResEnabled)
			{
				bClearRes = true;
			}
			else
			{
				if (!string.IsNullOrEmpty(oldVersion))
				{
					string[] list = oldVersion.Split('.');
					string[] newList = version.Split('.');
					if (list.Length == newList.Length && list[0] == newList[0] && list[1] == newList[1])
					{
						bClearRes = false;
					}
					else
					{
						bClearRes = true;
					}
				}
			}

			if (bClearRes && Directory.Exists(DocumentPath))
			{
				// Empties the folder but keeps DocumentPath itself, so later writes need no
				// recreation.
				RemoveDirectory(DocumentPath);
			}
		}
	}

	private void checkDataVersion()
	{
		Dictionary<string, int> data = new Dictionary<string, int>();
		VersionRes newLocalDataVersion = GetLocalVersion(mNetVersion.dataVersionFile + ".txt.tmp");
		if (mLocalDataVersionRes == null)
		{
			foreach (KeyValuePair<string, string> fileKey in newLocalDataVersion.resDic)
			{
				int size = 0;
				int idx = fileKey.Value.IndexOf("=@");
				if (idx > 0)
				{
					string byteStr = fileKey.Value.Substring(idx + 2);
					size = int.Parse(byteStr);
				}
				data.Add(fileKey.Key, size);

			}
		}
		else
		{
			foreach (KeyValuePair<string, string> netFileKey in newLocalDataVersion.resDic)
			{
				if (mLocalDataVersionRes.resDic.ContainsKey(netFileKey.Key))
				{
					string key = mLocalDataVersionRes.resDic[netFileKey.Key];
					string localName = DocumentPath + netFileKey.Key;
					if (key.Equals(netFileKey.Value))
					{
						continue;
					}
				}

				int size = 0;
				int idx = netFileKey.Value.IndexOf("=@");
				if (idx > 0)
				{
					string byteStr = netFileKey.Value.Substring(idx + 2);
					size = int.Parse(byteStr);
				}
				data.Add(netFileKey.Key, size);
			}
		}

		if (data.Count > 0)
		{
			AssetsBundleManager.Instance.hasLoaded = false;
			int nTotalBytes = 0;
			foreach (KeyValuePair<string, int> netFileKey  in data)
			{
				nTotalBytes += netFileKey.Value;
			}
			if (OnBeginDownLoadFile != null)
			{
				OnBeginDownLoadFile(nTotalBytes);
			}
			StartCoroutine(LoadFile(data));
		}
		else
		{
			// Nothing to fetch, but the new list still replaces the old so the stored version
			// advances.
			CheckVersionFinish();
		}
	}

	/// <summary>
	/// Promotes the downloaded list only after all files succeed; a failure leaves the .tmp so the
	/// old list still drives the next comparison.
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
	/// File.Move fails when dest exists, hence the delete first; deleting a missing file is not an
	/// error.
	/// </summary>
	private void FileReplace(string src, string dest)
	{
		File.Delete(dest);
		File.Move(src, dest);
	}

	/// <summary>
	/// Writes src's LZMA-decompressed content to dest through LzmaHelper, then removes src.
	/// </summary>
	private void FileUnzip(string src, string dest)
	{
		File.Delete(dest);
		LzmaHelper.DecompressFileLZMA(src, dest);
		File.Delete(src);
	}

	/// <summary>
	/// Reads a JSON list {Ver, Files:[{name, key}]} from DocumentPath, returning null when the file
	/// is missing; lines are joined without separators, and a repeated name makes Add throw.
	/// </summary>
	private static VersionRes GetLocalVersion(string name)
	{
		string localVersion = DocumentPath + name;
		FileInfo localFile = new FileInfo(localVersion);
		if (!localFile.Exists)
		{
			return null;
		}
		StringBuilder localBuild = new StringBuilder();
		StreamReader sr = File.OpenText(localVersion);
		string mLocalVersionStr;
		while ((mLocalVersionStr = sr.ReadLine()) != null)
		{
			localBuild.Append(mLocalVersionStr);
		}
		sr.Close();
		sr.Dispose();

		string localStr = localBuild.ToString();
		JSONNode localJson = JSONNode.Parse(localStr);

		VersionRes localRes = new VersionRes();
		localRes.resDic = new Dictionary<string, string>();
		localRes.version = localJson["Ver"];
		JSONArray localFile1 = localJson["Files"].AsArray;
		if (localFile1 != null)
		{
			foreach (JSONNode file in localFile1)
			{
				string name1 = file["name"];
				string key = file["key"];
				localRes.resDic.Add(name1, key);
			}
		}
		return localRes;
	}

	/// <summary>
	/// Reads Ver from the version.txt bundled in the APK; on error mAppVersion keeps its previous
	/// value.
	/// </summary>
	public IEnumerator GetAppVersion()
	{
		WWW www = new WWW(StreamingPathUrl + "version.txt");
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			string strVersion = System.Text.Encoding.UTF8.GetString(www.bytes);
			JSONNode pJson = JSONNode.Parse(strVersion);
			mAppVersion = pJson["Ver"];
		}
	}

	/// <summary>
	/// The body is decoded as UTF-8 regardless of encode; checkVersion reads the result after this
	/// coroutine finishes.
	/// </summary>
	public IEnumerator GetUrltoHtml(string Url, System.Text.Encoding encode)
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
	/// Ensures DocumentPath/version.txt exists and is not older than the bundled one: e.g. local
	/// Ver 4 with bundled Ver 6 deletes it and Database.unity3d, then copies the bundled file
	/// across; an equal or newer local file is kept.
	/// </summary>
	protected IEnumerator CopyVersionFile()
	{
		string destFile = DocumentPath + "version.txt";
		if (File.Exists(destFile))
		{
			VersionRes res = GetLocalVersion("version.txt");
			if (res.version < mAppVersion)
			{
				File.Delete(destFile);
				string databaseFile = DocumentPath + "Database.unity3d";
				File.Delete(databaseFile);
			}
			else
			{
				yield break;
			}
		}
		string versionFile = NetworkDownloadManager.StreamingPathUrl + "version.txt";
		WWW www = new WWW(versionFile);
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			File.WriteAllBytes(destFile, www.bytes);
		}
		else
		{
			Debug.LogError(www.error + "_" + destFile);
		}
	}

	/// <summary>
	/// Saves {url}{name}.txt as a .tmp beside the live list so the comparison can run against both.
	/// </summary>
	protected IEnumerator LoadDataVersionFile(string url, string name)
	{
		url = url + name + ".txt";
		WWW www = BeginDownLoad(url, 0);
		yield return www;
		ClearDownLoad();
		if (string.IsNullOrEmpty(www.error))
		{
			File.WriteAllBytes(DocumentPath + name + ".txt.tmp", www.bytes);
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
	/// Downloads each listed file in dictionary order, firing OnDownLoadFile first with a
	/// zero-based index, e.g. 0, 1, 2 of 3. Names resolving outside DocumentPath are logged and
	/// skipped without failing. Any request error shows a dialog, reports failure and stops,
	/// leaving the list as .tmp.
	/// </summary>
	protected IEnumerator LoadFile(Dictionary<string, int> dataList)
	{
		int nIndex = 0;
		int nTotalCnt = dataList.Count;
		foreach (KeyValuePair<string, int> netFileKey in dataList)
		{
			if (OnDownLoadFile != null)
			{
				OnDownLoadFile(nIndex++, nTotalCnt, Localization.Get("DownLoadResource"));
			}
			if (!IsInsideDocumentPath(netFileKey.Key))
			{
				Debug.LogError("invalid file name:" + netFileKey.Key);
				continue;
			}
			WWW www = BeginDownLoad(mNetVersion.dataResUrl + netFileKey.Key, netFileKey.Value);
			yield return www;
			ClearDownLoad();

			if (string.IsNullOrEmpty(www.error))
			{
				string fileName = DocumentPath + netFileKey.Key;
				// Subfolders named in the relative path are created before writing.
				string directoryName = Path.GetDirectoryName(netFileKey.Key);
				if (!string.IsNullOrEmpty(directoryName))
				{
					Directory.CreateDirectory(DocumentPath + directoryName);
				}
				File.WriteAllBytes(fileName + ".tmp", www.bytes);
				// Database.unity3d is stored as downloaded; every other file goes through
				// FileUnzip.
				if (netFileKey.Key.Equals("Database.unity3d"))
				{
					FileReplace(fileName + ".tmp", fileName);
				}
				else
				{
					FileUnzip(fileName + ".tmp", fileName);
				}
				ManageFile(netFileKey.Key);
			}
			else
			{
				Debug.LogError("download file:" + netFileKey.Key + " error:" + www.error);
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
		CheckVersionFinish();
	}

	/// <summary>
	/// True only when the network check passes, no bulk chapter download is running, and at least
	/// one of chapters 2 to 8 has no list file; with bNeedWifi set and no local-area network, the
	/// check also opens its dialog.
	/// </summary>
	public bool NeedShowWifiDownloadTips()
	{
		if (!CheckNetworkSatisify())
		{
			return false;
		}
		if (sDownLoadMapIndex > 0)
		{
			return false;
		}
		for (int i = sStartMapChapter; i <= sMaxMapChapterCnt; i++)
		{
			string pChapterFile = DocumentPath + "Chapter" + i + ".txt";
			if (!File.Exists(pChapterFile))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the chapter before the first missing one in 2 to 8, e.g. 2 and 3 present with 4
	/// missing gives 3; a missing chapter 2 gives 1, and all present gives 8.
	/// </summary>
	public int GetLastOwnedChapterID()
	{
		int endChapter = -1;
		for (int i = sStartMapChapter; i <= sMaxMapChapterCnt; i++)
		{
			bool hasOwned = HasChapterComplete(i);
			if (!hasOwned)
			{
				endChapter = i - 1;
				break;
			}
		}
		if (endChapter == -1)
		{
			endChapter = 8;
		}
		return endChapter;
	}

	/// <summary>
	/// Full packages and builds with updates disabled count every chapter as present; otherwise
	/// Chapter{n}.txt, written only after all its files arrive, decides.
	/// </summary>
	public bool HasChapterComplete(int mapID)
	{
		if (GameCore.singleTon().isFullPackage)
		{
			return true;
		}
		if (!GameCore.singleTon().updateEnabled)
		{
			return true;
		}
		string pChapterFile = DocumentPath + "Chapter" + mapID + ".txt";
		if (!File.Exists(pChapterFile))
		{
			return false;
		}
		return true;
	}

	public int GetCurrentDownloadChapter()
	{
		return sDownLoadMapIndex;
	}

	/// <summary>
	/// StopAllCoroutines stops every coroutine on this component, including a running version check
	/// or data download.
	/// </summary>
	public void CancelDownloadChapter()
	{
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
	/// Fetches missing chapters one at a time, rechecking the network before each;
	/// sDownLoadMapIndex shows the chapter in progress.
	/// </summary>
	protected IEnumerator DownloadAllMapChapeterRes()
	{
		bNeedWifi = true;
		for (int idx = sStartMapChapter; idx <= sMaxMapChapterCnt; idx++)
		{
			if (!CheckNetworkSatisify())
			{
				yield break;
			}

			string pChapterFile = DocumentPath + "Chapter" + idx + ".txt";
			if (!File.Exists(pChapterFile))
			{
				sDownLoadMapIndex = idx;
				yield return StartCoroutine(LoadMapConfigFile(idx));
				sDownLoadMapIndex = 0;
			}
		}
	}

	private bool CheckNetworkSatisify()
	{
		if (bNeedWifi && Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
		{
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, "net work is not wifi!");
			return false;
		}
		return true;
	}

	/// <summary>
	/// Reads mNetVersion, so checkVersion must have parsed the remote manifest first. Failure is
	/// reported through the same OnCheckVesionFinish event as the version check.
	/// </summary>
	protected IEnumerator LoadMapConfigFile(int nChapterIndex)
	{
		string url = mNetVersion.dataUrl + "Chapter" + nChapterIndex + ".txt";
		WWW www = BeginDownLoad(url, 0);
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			File.WriteAllBytes(DocumentPath + "Chapter" + nChapterIndex + ".txt.tmp", www.bytes);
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
	/// Parses the chapter list .tmp; unlike the data list, every file in it is downloaded with no
	/// comparison against local keys. A list without a Files array reports failure.
	/// </summary>
	protected IEnumerator checkMapCfg(int nChapterIndex)
	{
		Dictionary<string, int> data = new Dictionary<string, int>();
		FileInfo pFileInfo = new FileInfo(DocumentPath + "Chapter" + nChapterIndex + ".txt.tmp");
		StringBuilder localBuild = new StringBuilder();
		StreamReader sr = File.OpenText(DocumentPath + "Chapter" + nChapterIndex + ".txt.tmp");
		string mLocalVersionStr;
		while ((mLocalVersionStr = sr.ReadLine()) != null)
		{
			localBuild.Append(mLocalVersionStr);
		}
		sr.Close();
		sr.Dispose();
		string localStr = localBuild.ToString();
		JSONNode localJson = JSONNode.Parse(localStr);
		JSONArray localFile1 = localJson["Files"].AsArray;
		if (localFile1 != null)
		{
			foreach (JSONNode file in localFile1)
			{
				string name1 = file["name"];
				int size = 0;
				int idx = ((string)file["key"]).IndexOf("=@");
				if (idx > 0)
				{
					string byteStr = ((string)file["key"]).Substring(idx + 2);
					size = int.Parse(byteStr);
				}
				data.Add(name1, size);
			}
		}
		else
		{
			checkSuccess(false);
			yield break;
		}
		if (data.Count > 0)
		{
			AssetsBundleManager.Instance.hasLoaded = false;
			yield return StartCoroutine(LoadMapFile(data, nChapterIndex));
		}
		else
		{
			DownLoadMapDataFinish(nChapterIndex);
		}
	}

	/// <summary>
	/// Same loop as LoadFile, except every file is decompressed and the network is checked before
	/// each file; stopping there leaves the chapter .tmp unpromoted and raises no event.
	/// </summary>
	protected IEnumerator LoadMapFile(Dictionary<string, int> dataList, int nChapterIndex)
	{
		int nIndex = 0;
		int nTotal = dataList.Count;
		foreach (KeyValuePair<string, int> netFileKey  in dataList)
		{
			if (OnDownLoadFile != null)
			{
				OnDownLoadFile(nIndex++, nTotal, Localization.Get("DownLoadChapter"));
			}
			if (!CheckNetworkSatisify())
			{
				yield break;
			}
			if (!IsInsideDocumentPath(netFileKey.Key))
			{
				Debug.LogError("invalid file name:" + netFileKey.Key);
				continue;
			}
			WWW www = BeginDownLoad(mNetVersion.dataResUrl + netFileKey.Key, netFileKey.Value);
			yield return www;
			ClearDownLoad();

			if (string.IsNullOrEmpty(www.error))
			{
				string fileName = DocumentPath + netFileKey.Key;
				string directoryName = Path.GetDirectoryName(netFileKey.Key);
				if (!string.IsNullOrEmpty(directoryName))
				{
					Directory.CreateDirectory(DocumentPath + directoryName);
				}
				File.WriteAllBytes(fileName + ".tmp", www.bytes);
				FileUnzip(fileName + ".tmp", fileName);
				ManageFile(netFileKey.Key);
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
	/// Promoting the chapter list is what marks the chapter complete for HasChapterComplete.
	/// </summary>
	private void DownLoadMapDataFinish(int nChapterIndex)
	{
		FileReplace(DocumentPath + "Chapter" + nChapterIndex + ".txt.tmp", DocumentPath + "Chapter" + nChapterIndex + ".txt");
		DownloadMapSuccess(true);
		sDownLoadMapIndex = 0;
	}

	private void DownloadMapSuccess(bool res)
	{
		if (OnCheckVesionFinish != null)
		{
			OnCheckVesionFinish(res);
		}
	}

	/// <summary>
	/// Depth-first: each subfolder is emptied before Directory.Delete, which needs an empty folder;
	/// path itself remains.
	/// </summary>
	private static void RemoveDirectory(string path)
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
