/*
 * Requests the relic defence overview and parses its status, the time until it opens, and the
 * report of the last battle. RelicReportData holds the winning camp, each camp's score and each
 * camp's MVP. Its MVP records are parsed only when "hasData" is 1.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// 捍卫遗迹数据
/// </summary>
public class ViewRelicDefendData : BaseData
{
    /// <summary>
    /// 0 没有开启 1 开启
    /// </summary>
    public int Status;

    /// <summary>
    /// 剩余开启时间
    /// </summary>
    public int LeftStartTime;

    /// <summary>
    /// 结算数据
    /// </summary>
    public RelicReportData ReportData;


    public ViewRelicDefendData()
    {
    }

    public static void RequestData()
    {
		Singleton<NetworkManager>.Instance.sendData(16000, null);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
    }

    public static ViewRelicDefendData ParseData(SimpleJSON.JSONNode pJsonNode)
    {
        ViewRelicDefendData tViewRelicDefendData = new ViewRelicDefendData();
        tViewRelicDefendData.Status = pJsonNode["status"];
        // reportData is parsed for every status, so ReportData is always a new object, even when
        // the node carries no report.
        tViewRelicDefendData.ReportData = RelicReportData.ParseData(pJsonNode["reportData"]);

        // "time" is read only when Status is not 1; when Status is 1, LeftStartTime stays 0.
        if (tViewRelicDefendData.Status != 1)
        {
            tViewRelicDefendData.LeftStartTime = pJsonNode["time"];
        }
        return tViewRelicDefendData;
    }

}

/// <summary>
/// 结算数据
/// </summary>
public class RelicReportData
{
    /// <summary>
    /// 获胜方
    /// </summary>
    public int winCamp;

    /// <summary>
    /// 天灾 分数
    /// </summary>
    public int SentinelScore;

    /// <summary>
    /// 天灾 MVP
    /// </summary>
    public RelicMVPInfo SentinelMVP;

    /// <summary>
    /// 神卫 分数
    /// </summary>
    public int ScourgeScore;

    /// <summary>
    /// 神卫 MVP
    /// </summary>
    public RelicMVPInfo ScourgeMVP;

    /// <summary>
    /// 上次战斗是否有结算奖励
    /// </summary>
    public int hasData;

    

    public RelicReportData()
    {
    }


    public static RelicReportData ParseData(SimpleJSON.JSONNode pJsonNode)
    {
        RelicReportData tRelicReportData = new RelicReportData();

        // "red" keys feed the Sentinel score and MVP; "blue" keys feed the Scourge ones.
        tRelicReportData.winCamp = pJsonNode["winCamp"];
        tRelicReportData.SentinelScore = pJsonNode["redScore"];
        tRelicReportData.ScourgeScore = pJsonNode["blueScore"];
        tRelicReportData.hasData = pJsonNode["hasData"];
        // Without hasData equal to 1, both MVP fields stay null because they are never assigned.
        if (tRelicReportData.hasData == 1)
        {

            string tempRedMVPInfo = pJsonNode["redMvpInfo"];
            string tempBlueMVPInfo = pJsonNode["blueMvpInfo"];
            // A camp whose MVP field reads as the text "null" gets a null MVP. Any other value is
            // handed to RelicMVPInfo.ParseData.
            if (tempRedMVPInfo == "null")
            {
                tRelicReportData.SentinelMVP = null;
            }
            else
            {
                tRelicReportData.SentinelMVP = RelicMVPInfo.ParseData(pJsonNode["redMvpInfo"]);
            }
            if (tempBlueMVPInfo == "null")
            {
                tRelicReportData.ScourgeMVP = null;
            }
            else
            {
                tRelicReportData.ScourgeMVP = RelicMVPInfo.ParseData(pJsonNode["blueMvpInfo"]);
            }
        }
        return tRelicReportData;
    }
}
