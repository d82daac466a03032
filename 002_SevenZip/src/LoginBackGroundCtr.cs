/*
 * Decides whether the login screen's hero artwork is shown. If needControlLogo is off, the heroes
 * show at once. If it is on, they stay hidden until a HeroShow.txt marker exists under
 * DocumentPath, or until the JSON fetched from logoURL has dataVersion equal to 1. In that case
 * the marker is written, so later starts skip the request.
 */
using UnityEngine;
using System.IO;
using System.Collections;

public class LoginBackGroundCtr : MonoBehaviour
{
    public void Start()
    {
        SetHeroesShow(!GameConfig.Instance.needControlLogo);

        //本地不存在则判断服务器是否显示
        if (GameConfig.Instance.needControlLogo)
        {
            if (File.Exists(DownloadManager.DocumentPath + "HeroShow.txt"))
            {
                SetHeroesShow(true);
            }
            else
            {
                StartCoroutine(CheckHeroShow());
            }
        }
    }

    IEnumerator CheckHeroShow()
    {
        //创建文件位置
        if (!Directory.Exists(DownloadManager.DocumentRoot))
        {
            Directory.CreateDirectory(DownloadManager.DocumentRoot);
        }

        if (!Directory.Exists(DownloadManager.DocumentPath))
        {
            Directory.CreateDirectory(DownloadManager.DocumentPath);
        }

        // A download error or an empty body leaves the heroes hidden.
        WWW www = new WWW(GameConfig.Instance.logoURL);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            string mDownShowStr = System.Text.Encoding.UTF8.GetString(www.bytes);
            if (!string.IsNullOrEmpty(mDownShowStr))
            {

                SimpleJSON.JSONNode pJson = SimpleJSON.JSONNode.Parse(mDownShowStr);
                // Only a value of 1 reveals the heroes and writes the marker; any other value
                // leaves them hidden.
                int bShow = (int)pJson["dataVersion"];

                if (bShow == 1)
                {
                    // The file stays empty; Start checks only whether it exists.
                    File.Create(DownloadManager.DocumentPath + "HeroShow.txt").Close();
                    SetHeroesShow(true);
                }

            }

        }



    }

    public void SetHeroesShow(bool bShow)
    {
        heroes.SetActive(bShow);
    }

    public GameObject heroes;
}
