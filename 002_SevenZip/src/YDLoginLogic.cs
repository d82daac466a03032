/*
 * Follows the SDK login flow: startLogic initialises the SDK and Login calls the SDK login. A
 * success in the SDK callback, or a call to verifyAccount, posts the account and session IDs
 * through requestIOSLogin.
 */
using UnityEngine;
using System.Collections;

public class YDLoginLogic : LoginLogic
{
    public YDLoginLogic()
        : base()
    {
    }

    public override void startLogic()
    {
        Debug.Log("YD logic !!!!!!!");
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
    /// Handlers are added here and removed in OnDestroy, pairing each subscription with its
    /// removal.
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
        bool isSuccess = int.Parse((string)message["result"]) == 1;
        // Only a result of exactly 1 continues; a failure only logs, and a missing or non-numeric
        // result throws in int.Parse.
        if (isSuccess)
        {
            Debug.Log("YD login succeed!!!!!!!!");
            serverHttpHandler.requestIOSLogin(SDKInterface.Instance.accountID, SDKInterface.Instance.sessionID);
        }
        else
        {
            Debug.Log("YD login failed !!! cancel login!!!");
        }

    }

    void logoutBack(Hashtable message)
    {
        Singleton<GameStateManager>.Instance.logOut();
    }
}
