/*
 * Turns the server version JSON into a VersionTotal of URLs and version numbers, and defines
 * VersionRes for a parsed local manifest.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;


public class VersionTotal
{
    public int assetsVersion;
    public int dataVersion;
    public string assetsUrl;
    public string dataUrl;
    public string assetsResUrl;
    public string dataResUrl;
    public string dataVersionFile;
    public string assetsVersionFile;

    /// <summary>
    /// Base URLs get a trailing "/" and backslashes become slashes, e.g. "cdn\data" becomes
    /// "cdn/data/". The JSON keys are spelled "assert...", the resource URLs copy the base URLs,
    /// and both version file names are fixed to "version".
    /// </summary>
    public static VersionTotal ParseJson(JSONNode pJson)
    {
        var pVersionTotal = new VersionTotal();
        pVersionTotal.assetsVersion = (int)pJson["assertVersion"];
        pVersionTotal.dataVersion = (int)pJson["dataVersion"];
        pVersionTotal.assetsUrl = (string)pJson["assertUrl"] + "/";
        pVersionTotal.dataUrl = (string)pJson["dataUrl"] + "/";
        pVersionTotal.assetsUrl = pVersionTotal.assetsUrl.Replace("\\", "/");
        pVersionTotal.dataUrl = pVersionTotal.dataUrl.Replace("\\", "/");
        pVersionTotal.dataResUrl = pVersionTotal.dataUrl;
        pVersionTotal.dataVersionFile = "version";
        pVersionTotal.assetsResUrl = pVersionTotal.assetsUrl;
        pVersionTotal.assetsVersionFile = "version";



        return pVersionTotal;
    }
}

public class VersionRes
{
    public int version;
    /// <summary>
    /// Maps each manifest file name to its key string, which DownloadManager compares to detect
    /// changes.
    /// </summary>
    public Dictionary<string ,string> resDic;
}
