/*
 * Runs the login screen's startup sequence and its buttons. Each startup step is triggered by the
 * previous step's callback or event, so the order is fixed: checkVersion, checkVersionSucceed,
 * loadData, loadDataSucceed, then login or loginSucceed, getList and getListSucceed, which
 * requests announcements. The account path fills and shows the login panel; the SDK path hands
 * over to the SDK login logic. StartGame sends the game login request, and readyEnter, fired by
 * the player-ready event, picks the next game state from the game mode.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class LoginScene : MonoNotifier
{
 
    public UILabel labelVersion;
    public UICheckVersionPanel checkVersionPanel;
    public LoadManager loadMetaDataTip;
    public UILoginPanel loginPanel;
    public UIReginsterPanel registerPanel;
    public UILoginStartGamePanel startGamePanel;
    public GameObject loginUI;
    public GameObject loginBK;
    public GameObject EnglishLogoObj;
    public GameObject ChineseLogoObj;
    public GameObject ThaiLogoObj;

    /// <summary>
    /// Language picked in OnSetLanguage, held until the confirm dialog answers; OnConfirmHandler
    /// saves it.
    /// </summary>
    private LanguageType willSetLanguageType = new LanguageType();
    void Start()
    {
        // Frees unused assets and forces a garbage collection on entering the scene; on the first
        // entry, setup waits 0.5 s in delayInit before it runs.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        

        if (Singleton<GameStateManager>.Instance.isFirstTime)
        {
            StartCoroutine(delayInit());
        }
        else
        {
            initScene();
        }


    }

    void initScene() {
        Singleton<GameStateManager>.Instance.needRelogin = false;
        Singleton<UIWindowManager>.Instance.clearStack();
        Singleton<SoundManager>.Instance.playBackgroundMusic(BackgroundMusicType.Login);
        this.registerEvents();
        this.labelVersion.text = GameConfig.Instance.gameVersion;
        this.loginUI.SetActive(true);
        this.loginBK.SetActive(true);
        // checkVersion starts the startup chain; registerEvents runs first so its callbacks are in
        // place when the chain's events fire.
        checkVersion();
    }

    IEnumerator delayInit() {
        yield return new WaitForSeconds(0.5f);
        initScene();
    }

    void OnDestroy() {
        this.unregisterEvents();
    }

    private void registerEvents()
    {
        // These assign rather than add, so each call replaces the HTTP handler's previous login
        // and list callbacks with this scene's.
        SDKInterface.Instance.loginLogic.serverHttpHandler.loginSucceedCallBack = new EventWithNoArgs(loginSucceed);
        SDKInterface.Instance.loginLogic.serverHttpHandler.listSucceedCallBack = new EventWithNoArgs(getListSucceed);
        SDKInterface.Instance.loginLogic.serverHttpHandler.listFailedCallBack = new EventWithNoArgs(getListFailed);
        checkVersionPanel.OnCheckVersionFinish += new EventWithNoArgs(checkVersionSucceed);
        loadMetaDataTip.loadFinishEvent += new EventWithNoArgs(loadDataSucceed);
        this.AddEventHandler(AnnounceDataEvent.AnnounceDataResponse.ToString(), announceDataBack);
        this.AddEventHandler(PlayerDataEvent.PlayerReadyEnterEvent.ToString(), readyEnter);
    }

    private void unregisterEvents()
    {
        checkVersionPanel.OnCheckVersionFinish -= new EventWithNoArgs(checkVersionSucceed);
        loadMetaDataTip.loadFinishEvent -= new EventWithNoArgs(loadDataSucceed);
        this.RemoveEventHandler(AnnounceDataEvent.AnnounceDataResponse.ToString(), announceDataBack);
        this.RemoveEventHandler(PlayerDataEvent.PlayerReadyEnterEvent.ToString(), readyEnter);
    }

    public void LoginEvent() {
        
        // Both fields must be non-empty; the values are stored in DataManager before Login, so the
        // account logic can read them from there.
        if (string.IsNullOrEmpty(this.loginPanel.nameInput.value)) {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("Login_InputAccount"));
            return;
        }

        if (string.IsNullOrEmpty(this.loginPanel.passInput.value))
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("Login_InputPWD"));
            return;
        }
        Singleton<DataManager>.Instance.username = this.loginPanel.nameInput.value;
        Singleton<DataManager>.Instance.password = this.loginPanel.passInput.value;
        // Login is virtual; with AccountLoginLogic it sends DataManager's username and password
        // over HTTP.
        SDKInterface.Instance.loginLogic.Login();
       
    }

    public void RegisterEvent() {

        if (string.IsNullOrEmpty(this.registerPanel.nameInput.value))
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("Login_InputAccount"));
            return;
        }

        if (string.IsNullOrEmpty(this.registerPanel.passInput.value))
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("Login_InputPWD"));
            return;
        }

        // A mismatched confirmation reuses the Login_InputPWD tip; registration calls
        // requestRegister directly instead of going through the login logic.
        if (this.registerPanel.repassInput.value != this.registerPanel.passInput.value)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("Login_InputPWD"));
            return;
        }
        Singleton<DataManager>.Instance.username = this.registerPanel.nameInput.value;
        Singleton<DataManager>.Instance.password = this.registerPanel.passInput.value;
        SDKInterface.Instance.loginLogic.serverHttpHandler.requestRegister(Singleton<DataManager>.Instance.username, Singleton<DataManager>.Instance.password);
    }

    public void StartGame() {
      
        // Checks run in order: a server must be chosen, and a server under maintenance admits only
        // accounts on the white list.
        if (Singleton<DataManager>.Instance.serverInfo == null)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("SearchingList"));
            return;
        }
        if(Singleton<DataManager>.Instance.serverInfo.type == GameServerType.ServerStatusRepait && !WhiteList.Instance.containsAccount(Singleton<DataManager>.Instance.username)){
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("UnderMaintance"));
            return;
        }
        // With an SDK account: if not yet logged in to the SDK, its login opens; if logged in but
        // with no username yet, the account is verified with the server; otherwise it logs in like
        // the non-SDK branch.
        if (SDKInterface.Instance.hasSDKAccount)
        {
            if (SDKInterface.Instance.isLogined)
            {
                if (string.IsNullOrEmpty(Singleton<DataManager>.Instance.username))
                {
                    SDKInterface.Instance.loginLogic.verifyAccount();
                }
                else
                {
                    if (this.startGamePanel.isListOK)
                    {
                        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
                        LoginData.requestLoginData(GameConfig.Instance.gameChannel.ToString(), Singleton<DataManager>.Instance.username, Singleton<DataManager>.Instance.password, Singleton<DataManager>.Instance.serverInfo.serverID, false, 0);
                        // The chosen server ID is stored after the request under game_server_id in
                        // PlayerPrefs.
                        PlayerPrefs.SetInt("game_server_id", Singleton<DataManager>.Instance.serverInfo.serverID);
                    }
                    else
                    {
                        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("SearchingList"));
                    }
                }

            }
            else
            {
                SDKInterface.Instance.loginLogic.Login();
            }
        }
        else
        {
            if (this.startGamePanel.isListOK)
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
                LoginData.requestLoginData(GameConfig.Instance.gameChannel.ToString(), Singleton<DataManager>.Instance.username, Singleton<DataManager>.Instance.password, Singleton<DataManager>.Instance.serverInfo.serverID, false, 0);
                PlayerPrefs.SetInt("game_server_id", Singleton<DataManager>.Instance.serverInfo.serverID);
            }
            else
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("SearchingList"));
            }
           
        }
        
    }

    public void OnSetLanguage(LanguageType tType)
    {
        // Picking the current language only shows the success tip; any other choice is held in
        // willSetLanguageType and asks for confirmation first.
        if (GameCore.singleTon().mCurrentLanguage == tType)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("SetLanguageSuccess"));
            return;
        }
        willSetLanguageType = tType;
        DlgYesNoUIData dlgData = new DlgYesNoUIData(OnConfirmHandler, Localization.Get("LanguageSelect"), (Localization.Get("SetLanguageSuccess") + Localization.Get("Restart")), DlgYesNoType.Confirm, string.Empty, string.Empty, true);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, dlgData);
        
    }
    public void OnSetChinese()
    {
        OnSetLanguage(LanguageType.Chinese);
    }

    public void OnSetEnglish()
    {
        OnSetLanguage(LanguageType.English);

    }

    public void OnSetThai()
    {
        OnSetLanguage(LanguageType.Thai);
    }

    public void OnSetVn()
    {
        OnSetLanguage(LanguageType.Vietnamese);
    }

    private void OnConfirmHandler(int result)
    {
        // Only result 1 acts: the game or SDK session is logged out, then the chosen language is
        // saved.
        if (result == 1)
        {
            if (!SDKInterface.Instance.hasSDKAccount)
            {
                Singleton<GameStateManager>.Instance.logOut();
            }
            else
            {
                SDKInterface.Instance.logout();
            }
            Tools.SaveLanguage(willSetLanguageType);
        }
    }

    #region 资源启动流程

    void checkVersion() {
        // With updates disabled, the version panel is skipped and the chain continues at once
        // through checkVersionSucceed.
        if (!GameCore.singleTon().updateEnabled)
        {
            checkVersionSucceed();
        }
        else {
            checkVersionPanel.Open();
            checkVersionPanel.CkeckVersion();
        }
    }
    /// <summary>
    /// Closes the version panel and starts loading meta data; both the disabled-update path and the
    /// panel's finish event arrive here.
    /// </summary>
    void checkVersionSucceed() {
        checkVersionPanel.Close();
        loadData();
    }

    void loadData() {
        // The tip object is activated before startLoading, and loadDataSucceed hides it again when
        // loadFinishEvent fires.
        loadMetaDataTip.gameObject.SetActive(true);
        loadMetaDataTip.startLoading();
    }

    void loadDataSucceed() {
        loadMetaDataTip.gameObject.SetActive(false);
        // Without an SDK, the account panel is shown; with an SDK already logged in, the login
        // step is skipped and loginSucceed fetches the server list directly.
        if (!SDKInterface.Instance.hasSDKAccount)
        {
            login();
        }
        else
        {
            if (SDKInterface.Instance.isLogined)
            {
                loginSucceed();
            }
            else
            {
                this.startGamePanel.Open();
                login();
            }
        }
        
    }

    void login()
    {
        // Only the logo matching the current language stays active; for Vietnamese all three are
        // hidden.
        ChineseLogoObj.SetActive(GameCore.singleTon().mCurrentLanguage == LanguageType.Chinese);
        EnglishLogoObj.SetActive(GameCore.singleTon().mCurrentLanguage == LanguageType.English);
        ThaiLogoObj.SetActive(GameCore.singleTon().mCurrentLanguage == LanguageType.Thai);
        if (!SDKInterface.Instance.hasSDKAccount)
        {
            this.loginPanel.Open();
            string userName = null;
            string password = null;
            // Prefills the panel with the account that DataManager.GetAccount returns.
            Singleton<DataManager>.Instance.GetAccount(out userName, out password);
            this.loginPanel.nameInput.value = userName;
            this.loginPanel.passInput.value = password;
        }
        SDKInterface.Instance.loginLogic.startLogic();
        SDKInterface.Instance.setGameLink(ConstDataStore.getDefault().shareLink, ConstDataStore.getDefault().commentLink);
       
        // Only SDK accounts request the server list here; the account path waits for loginSucceed,
        // which is registered as the HTTP handler's login callback.
        if (SDKInterface.Instance.hasSDKAccount)
        {

            getList();
        }
    }

    void loginSucceed() {
        if (!SDKInterface.Instance.hasSDKAccount)
        {
            loginPanel.Close();
            registerPanel.Close();
        }
        // Clearing isFirstTime makes a later return to this scene skip the 0.5 s delay.
        Singleton<GameStateManager>.Instance.isFirstTime = false;
        getList();
    }

    void getList() {
        // The start-game panel opens before the request; getListSucceed later calls showServer on
        // it.
        startGamePanel.Open();
        SDKInterface.Instance.loginLogic.serverHttpHandler.requestList();
    }

    void getListSucceed() {
        startGamePanel.showServer();
        // Announcements are requested without an SDK, or with an SDK once it is logged in.
        if (!SDKInterface.Instance.hasSDKAccount)
        {
            ShowAnnounceData.RequestAnnounceData();
        }
        else { 
            if (SDKInterface.Instance.isLogined)
            {
                ShowAnnounceData.RequestAnnounceData();
            }
        }
        
    }

    void getListFailed() {
        // The dialog offers a retry; retryList ignores the result and requests the list again.
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, new DlgYesNoUIData(retryList, Localization.Get("Stage_NetError"), Localization.Get("LoadingServerListFail"), DlgYesNoType.Confirm, Localization.Get("Stage_Retry"), string.Empty, false));
    }


    void retryList(int pResult) {
        SDKInterface.Instance.loginLogic.serverHttpHandler.requestList();
    }

    #endregion

    void announceDataBack(params object[] args)
    {
		// The announcement panel opens only while function 61 is open.
		if(FunctionDataStore.isFunctionOpen(61))
		{
        	Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.AnnouncePanel);
		}
    }

    void readyEnter(params object[] arg1)
    {
        // Each game mode maps to its own state; any other mode leaves the state unchanged.
        if (GameCore.singleTon().gameMode == GameMode.Normal)
        {
            Singleton<GameStateManager>.Instance.changeState(GameStateType.LoadingState);
        }
        else if (GameCore.singleTon().gameMode == GameMode.ShowTest)
        {
            Singleton<GameStateManager>.Instance.changeState(GameStateType.ShowBattleMapState);
        }
        else if (GameCore.singleTon().gameMode == GameMode.InfiniteShowTest)
        {
            Singleton<GameStateManager>.Instance.changeState(GameStateType.InfiniteShowBattleMapState);
        }
        else if (GameCore.singleTon().gameMode == GameMode.SkillTest)
        {
            Singleton<GameStateManager>.Instance.changeState(GameStateType.TestBattleMapState);
        }
    }
}
