/*
 * Logs in through the platform SDK: startLogic initialises the SDK and Login calls the SDK login.
 * A successful SDK callback, or a call to verifyAccount, posts the SDK account and session IDs
 * through requestIOSLogin.
 */
using UnityEngine;
using System.Collections;

public class GVLoginLogic : LoginLogic
{
    public GVLoginLogic()
        : base()
    {
    }

    public override void startLogic()
    {
        Debug.Log("GV logic !!!!!!!");
        SDKInterface.Instance.initGame();
    }

    public override void Login()
    {
        SDKInterface.Instance.login();
    }

    public override void verifyAccount()
    {
        serverHttpHandler.requestIOSLogin(SDKInterface.Instance.accountID, SDKInterface.Instance.sessionID);
    }

    /// <summary>
    /// Subscribes to the SDK login and logout events; OnDestroy removes the same handlers, so a
    /// destroyed component is not called back.
    /// </summary>
    void Start()
    {
        SDKInterface.Instance.LoginFinishEvent += this.loginBack;
        SDKInterface.Instance.LogoutFinishEvent += this.logoutBack;
    }

    void OnDestroy()
    {
        SDKInterface.Instance.LoginFinishEvent -= this.loginBack;
        SDKInterface.Instance.LogoutFinishEvent -= this.logoutBack;
    }

    void loginBack(Hashtable message)
    {
        /* 和前端约定了返回格式 */
        bool isSuccess = int.Parse((string) message["result"]) == 1;
        // Only a result of exactly 1 goes on to the server; a failure only logs, and int.Parse
        // above throws if result is absent or not numeric.
        if (isSuccess)
        {
            Debug.Log("GV login succeed!!!!!!!!");
            serverHttpHandler.requestIOSLogin(SDKInterface.Instance.accountID, SDKInterface.Instance.sessionID);
        }
        else
        {
            Debug.Log("GV login failed !!! cancel login!!!");
        }
        
    }

    void logoutBack(Hashtable message)
    {
        Singleton<GameStateManager>.Instance.logOut();
    }

    
}
