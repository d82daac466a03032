/*
 * Runs the start-game part of the login screen. Awake shows a searching placeholder and enables
 * only the language options GameCore allows; chooseServer and backToEntrance switch between the
 * entrance and the server list panel, and showServer puts the default server in place once the
 * list has arrived.
 */
using UnityEngine;

/// <summary>
/// 登录界面的开始游戏面板
/// </summary>
public class UILoginStartGamePanel : UIBasePanel
{
    #region UI组件

    public LoginScene loginRoot;
    public UIServerItem currentServer;

    public UIButton chooseButton;

    public GameObject serverEntrance;

    public UILoginChooseServerPanel serverList;

    public GameObject mMutLanguageObj;
    public UIGrid mLanguageGrid;
    public GameObject Language_ChObj;
    public GameObject Language_EnObj;
    public GameObject Language_ThObj;
    public GameObject Language_VnObj;
    public UISprite LanguageBGSprite;

    public bool isListOK = false;

    #endregion

    // Use this for initialization
    void Awake()
    {
        currentServer.nameLabel.text = Localization.Get("SearchingList");
        currentServer.StatuSprite.gameObject.SetActive(false);

        mMutLanguageObj.SetActive(GameCore.singleTon().isMultipleLanguage);
        LanguageBGSprite.gameObject.SetActive(GameCore.singleTon().isMultipleLanguage);
        Language_ChObj.SetActive(GameCore.singleTon().bShowCh);
        Language_EnObj.SetActive(GameCore.singleTon().bShowEn);
        Language_ThObj.SetActive(GameCore.singleTon().bShowTh);
        Language_VnObj.SetActive(GameCore.singleTon().bShowVn);
        mLanguageGrid.Reposition();
        // The background grows 220 per language entry beyond the first: three entries give 270 +
        // 440 = 710.
        LanguageBGSprite.height = 270 + 220 * (mLanguageGrid.GetChildList().Count - 1);
    }
    public override void Close()
    {
        base.Close();
    }
    public void chooseServer()
    {
        serverEntrance.SetActive(false);
        serverList.Open();
    }

    public void backToEntrance()
    {
        serverEntrance.SetActive(true);
        serverList.Close();
    }

    public void showServer()
    {

        // Marks the list ready and stores the default server even when it is null; the choose
        // button is enabled only when a default exists.
        isListOK = true;
        GameServer defaultServer = ServerListData.serverListData.GetDefaultServer();
        if (defaultServer != null)
        {
            chooseButton.enabled = true;
            currentServer.SetGameServer(defaultServer);
        }
        Singleton<DataManager>.Instance.serverInfo = defaultServer;
    }
}
