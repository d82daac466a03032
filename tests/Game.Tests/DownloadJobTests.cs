using System;
using System.IO;
using System.IO.Compression;
using UnityEngine;
using Xunit;

/// <summary>
/// The version check and the downloads: a build with updates on takes the newer data that the version
/// file at its resource address names, a chapter the package lacks is downloaded from its window, and the
/// adverts' pictures come from the data address.
/// </summary>
public class DownloadJobTests
{
    /// <summary>
    /// An update source in a folder of its own: data version 2 with a new Database bundle (function 0 opens at
    /// level 99) and an LZMA-packed bundle, and chapter 2's files.
    /// </summary>
    static string MakeSource()
    {
        string root = Path.Combine(Path.GetTempPath(), "updates-" + Guid.NewGuid().ToString("N"));
        string data = Path.Combine(root, "data");
        Directory.CreateDirectory(Path.Combine(data, "ui"));
        string database = Path.Combine(data, "Database.unity3d");
        File.Copy(Path.Combine(AppContext.BaseDirectory, "Assets", "StreamingAssets", "assetsbundle", "Database.unity3d"), database);
        using (ZipArchive zip = ZipFile.Open(database, ZipArchiveMode.Update))
        {
            ZipArchiveEntry entry = zip.GetEntry("FunctionMetadata.json");
            string json;
            using (StreamReader r = new StreamReader(entry.Open())) json = r.ReadToEnd();
            entry.Delete();
            using (StreamWriter w = new StreamWriter(zip.CreateEntry("FunctionMetadata.json").Open()))
                w.Write(json.Replace("{\"uiID\": 0, \"openLevel\": 1", "{\"uiID\": 0, \"openLevel\": 99"));
        }
        Pack("extra ui bundle", Path.Combine(data, "ui", "extra.unity3d"));
        Pack("chapter 2 scenery", Path.Combine(data, "Chapter2"));
        File.WriteAllText(Path.Combine(data, "Chapter2.txt"), "{\"Template\": []}");
        File.WriteAllText(Path.Combine(data, "version.txt"), "{\"Ver\": 2, \"Files\": [{\"name\": \"Database.unity3d\", \"key\": \"2=@"
            + new FileInfo(database).Length + "\"}, {\"name\": \"ui/extra.unity3d\", \"key\": \"1=@15\"}]}");
        File.WriteAllText(Path.Combine(root, "total.json"), "{\"assertVersion\": 1, \"dataVersion\": 2, \"assertUrl\": \"file://" + root
            + "/assets\", \"dataUrl\": \"file://" + data + "\"}");
        return root;
    }

    static void Pack(string text, string path)
    {
        File.WriteAllText(path + ".plain", text);
        LzmaHelper.CompressFileLZMA(path + ".plain", path);
        File.Delete(path + ".plain");
    }

    /// <summary>Runs the body in a package that takes its data from this address, as the start's --update sets it.</summary>
    static void WithUpdates(string address, Action body)
    {
        GameCore core = GameCore.singleTon();
        core.updateEnabled = true;
        core.isFullPackage = false;
        GameConfig.Instance.resourceURL = address;
        try { body(); }
        finally
        {
            // the download folder is fixed for the process (a static of DownloadManager): the next test starts without these files
            if (Directory.Exists(DownloadManager.DocumentRoot)) Directory.Delete(DownloadManager.DocumentRoot, true);
            core.updateEnabled = false;
            core.isFullPackage = true;
            GameConfig.Instance.resourceURL = string.Empty;
        }
    }

    [Fact]
    public void TheNewerDataIsDownloadedUnpackedAndLoadedAtLoginAndAChapterFromItsWindow()
    {
        string source = MakeSource();
        using (new GameHost())
        {
            WithUpdates("file://" + source + "/total.json", () =>
            {
                GameHost.EnterWorldMap();
                Assert.Equal("extra ui bundle", File.ReadAllText(DownloadManager.DocumentPath + "ui/extra.unity3d"));
                Assert.Contains("\"Ver\": 2", File.ReadAllText(DownloadManager.DocumentPath + "version.txt"));
                // the data loaded is the downloaded one
                GameHost.Find("WorldUI").SendMessage("openFunctionID", 0);
                Assert.Equal("[FFFF00]Heroes[-] opens at level 99.", GameHost.Tip());

                // chapter 2 is not in the package: its window downloads it, and the map pages on to it
                GameHost.FreshMapPages();
                GameHost.Find("WorldUI").SendMessage("openFunctionID", 2);
                GameHost.Settle();
                FingerGestures.RaiseSwipe(Vector2.zero, FingerGestures.SwipeDirection.Left, 1000f);
                GameHost.Settle(0.2);
                GameHost.Find("DownloadChapter(Clone)").SendMessage("OnClickDownLoad");
                Assert.True(GameHost.RunUntil(() => GameHost.Text("DownloadChapter(Clone)/mTitleLabel") == "Download complete"));
                Assert.Equal("chapter 2 scenery", File.ReadAllText(DownloadManager.DocumentPath + "Chapter2"));
                GameHost.Find("DownloadChapter(Clone)").SendMessage("OnClickCancel");
                Assert.True(GameHost.RunUntil(() => GameHost.Find("DownloadChapter(Clone)") == null));
                FingerGestures.RaiseSwipe(Vector2.zero, FingerGestures.SwipeDirection.Left, 1000f);
                GameHost.Settle(0.2);
                Assert.Equal("0", GameHost.Text("stageMapCell(Clone)/GainStarLable"));
            });
        }
        Directory.Delete(source, true);
    }

    [Fact]
    public void TheAdvertsPicturesAreDownloadedFromTheDataAddressAndShownOnTheActivitiesTip()
    {
        string source = Path.Combine(Path.GetTempPath(), "data-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(source, "ADPic"));
        // a picture each advert the store shows, in the player's language (0)
        foreach (string picture in new[] { "ADSign", "ADMail", "ADLottery" })
            File.WriteAllBytes(Path.Combine(source, "ADPic", picture + "_0.jpg"), new byte[] { 0xFF, 0xD8, 0xFF, (byte)picture.Length });
        GameConfig.Instance.dataURL = "file://" + source + "/";
        try
        {
            using (new GameHost())
            {
                GameHost.EnterWorldMap();
                Texture sign = Singleton<DataManager>.Instance.adPicDic["ADSign"];
                Assert.Equal(new byte[] { 0xFF, 0xD8, 0xFF, 6 }, ((Texture2D)sign).EncodeToPNG());
                GameHost.Find("WorldUI").SendMessage("showActivitesTipsPanel");
                Assert.Same(sign, GameHost.Find("ActivitiesTipPanel(Clone)/mADItem").GetComponent<ADItem>().mTexture.mainTexture);
            }
        }
        finally { GameConfig.Instance.dataURL = string.Empty; Directory.Delete(source, true); }
    }

    [Fact]
    public void AVersionFileThatCannotBeReadStopsTheLoginWithARetry()
    {
        using (GameHost host = new GameHost())
        {
            WithUpdates("file:///nowhere/total.json", () =>
            {
                Engine.LoadScene("loginScene");
                Assert.True(GameHost.RunUntil(() => GameHost.Find("DlgTipYesNo(Clone)") != null));
                Assert.Equal("Check Version Failed!", GameHost.Text("DlgTipNormal(Clone)/tipContentLabel"));
                Assert.Equal("Download failed. Try again?", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
                GameHost.Settle(1);
                // the data is not loaded and the server list is not asked for: the start-up request alone went out
                Assert.Equal(new[] { "StartupAction" }, host.Server.Log);
            });
        }
    }
}
