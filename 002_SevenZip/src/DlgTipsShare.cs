/*
 * Share prompt. OnOpen scales in, stores an optional string, sets a tip from whether the player
 * has already shared, and shows the parts for the build's channel. Each share method builds a
 * parameter table through configTable, passes it with a platform type to SDKInterface.showShare,
 * and closes the prompt.
 */
using System.Collections;
using UnityEngine;
using System;

public class DlgTipsShare : UINotice
{
    public TweenScale mTweenScale;

    public GameObject ydPart;
    public GameObject gvPart;
    public UILabel shareLabel;

    private string title;
    private string content;
    private string description;

    protected override void OnOpen(params object[] args)
    {
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();

        // One string fills title, content and description. With no arguments the fields keep
        // earlier values, which are null on the first open.
        if (args.Length > 0)
        {
            title = (string)args[0];
            content = (string)args[0];
            description = (string)args[0];
        }
        shareLabel.text = PlayerDetailData.getCurrent().hasShared ? Localization.Get("Share_YesTip") : Localization.Get("Share_NoTip"); 
        // ydPart shows only when the configured channel equals YD.
        ydPart.SetActive(GameConfig.Instance.gameChannel.Equals(GameChannel.YD.ToString()) ? true : false);
        gvPart.SetActive(GameConfig.Instance.gameChannel.Equals(GameChannel.GV.ToString()) || GameConfig.Instance.gameChannel.Equals(GameChannel.GV.ToString()) ? true : false);
    }

    public void OnCloseWindow()
    {
        mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();
    }

    public void shareToWeChatTimeLine()
    {
        SDKInterface.Instance.showShare(cn.sharesdk.unity3d.PlatformType.WeChatMoments, configTable());
        OnCloseWindow();
    }

    public void shareToWeChatSession()
    {
        Hashtable configTable1 = configTable();
        // A session share sends an empty title. All other fields match configTable.
        configTable1["title"] = string.Empty;

        SDKInterface.Instance.showShare(cn.sharesdk.unity3d.PlatformType.WeChat, configTable1);
        OnCloseWindow();
    }

    public void shareToFacebook()
    {
        SDKInterface.Instance.showShare(cn.sharesdk.unity3d.PlatformType.WeChat, configTable());
        OnCloseWindow();
    }

    public void cancelShare()
    {
        OnCloseWindow();
    }

    Hashtable configTable()
    {
        Hashtable configTable1 = new Hashtable();
        //分享内容类型
        configTable1["type"] = Convert.ToString(5);
        configTable1["title"] = title;
        configTable1["content"] = content;
        configTable1["description"] = description;
        // url and siteUrl both come from the default const data's shareLink.
        configTable1["url"] = ConstDataStore.getDefault().shareLink;
        // ShareIcon.png is appended to DownloadManager.StreamingPathUrl by plain concatenation.
        configTable1["image"] = DownloadManager.StreamingPathUrl + "ShareIcon.png";
        configTable1["site"] = "Share!";
        configTable1["siteUrl"] = ConstDataStore.getDefault().shareLink;

        return configTable1;
    }
}
