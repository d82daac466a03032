/*
 * Logs in through the SDK for the Talvonor channel: the SDK callback reports success and a channel
 * type, and the login request sends that type with the SDK user name, account ID and session ID.
 */
using UnityEngine;
using System.Collections;

public class TalvonorLoginLogic : LoginLogic
{
    /// <summary>
    /// Filled only by loginBack; verifyAccount sends it as it stands, so before any SDK callback it
    /// sends string.Empty.
    /// </summary>
    private string channelType = string.Empty;
    public TalvonorLoginLogic()
        : base()
    {
    }

    public override void startLogic()
    {
        Debug.Log("Talvonor logic !!!!!!!");
        SDKInterface.Instance.initGame();
    }

    public override void Login()
    {
        SDKInterface.Instance.login();
    }

    public override void verifyAccount()
    {
        serverHttpHandler.requestTalvonorLogin(channelType, SDKInterface.Instance.userName, SDKInterface.Instance.accountID, SDKInterface.Instance.sessionID);
    }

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
        // The type is read before the success check, so even a failed callback overwrites the
        // channel that verifyAccount later sends.
        channelType = (string)message["type"];
        Debug.Log("talvonor login!!!!!!!!");
        if (isSuccess)
        {
            Debug.Log("talvonor login succeed!!!!!!!!");
            serverHttpHandler.requestTalvonorLogin(channelType, SDKInterface.Instance.userName, SDKInterface.Instance.accountID, SDKInterface.Instance.sessionID);
        }
        else
        {
            Debug.Log("talvonor login failed !!! cancel login!!!");
        }

    }

    /// <summary>
    /// Any SDK logout logs the game out, whatever the message holds.
    /// </summary>
    void logoutBack(Hashtable message)
    {
        Singleton<GameStateManager>.Instance.logOut();
    }
}
