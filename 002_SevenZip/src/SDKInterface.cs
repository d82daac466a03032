using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The game's side of the platform SDK: the channel's login logic, the SDK account, and the login,
/// logout and buy results that the SDK hands back as tables ("result" "1" on success, else "error").
/// This build carries no platform SDK: there is never an SDK account, so players sign in through the
/// game's own account login, a purchase always comes back unpaid, and a share always comes back
/// done.
/// </summary>
public class SDKInterface : MonoBehaviour
{
    public delegate void SDKCallBack(Hashtable message);

    private static SDKInterface instance;

    public static SDKInterface Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject tObject = new GameObject("SDKInterface");
                DontDestroyOnLoad(tObject);
                instance = tObject.AddComponent<SDKInterface>();
            }
            return instance;
        }
    }

    public event SDKCallBack LoginFinishEvent;
    public event SDKCallBack LogoutFinishEvent;
    public event SDKCallBack BuyFinishEvent;

    public string accountID = string.Empty;
    public string sessionID = string.Empty;
    public string userName = string.Empty;

    private LoginLogic mLoginLogic;

    /// <summary>
    /// No platform SDK is linked, so no SDK account exists.
    /// </summary>
    public bool hasSDKAccount
    {
        get { return false; }
    }

    public bool isLogined { get; private set; }

    /// <summary>
    /// The login logic of this build's channel (GVLoginLogic for "GV" ...); the game's own
    /// AccountLoginLogic for a channel without one.
    /// </summary>
    public LoginLogic loginLogic
    {
        get
        {
            if (mLoginLogic == null)
            {
                Type tType = Type.GetType(GameConfig.Instance.gameChannel + "LoginLogic");
                if (tType == null || !typeof(LoginLogic).IsAssignableFrom(tType))
                {
                    tType = typeof(AccountLoginLogic);
                }
                mLoginLogic = (LoginLogic)gameObject.AddComponent(tType);
            }
            return mLoginLogic;
        }
    }

    public void initGame()
    {
    }

    /// <summary>
    /// No SDK sign-in can succeed here.
    /// </summary>
    public void login()
    {
        raise(LoginFinishEvent, "0", "-1");
    }

    public void logout()
    {
        isLogined = false;
        raise(LogoutFinishEvent, "1", "0");
    }

    public void switchUser()
    {
    }

    public void openAccount()
    {
    }

    public void clearHttpCallBacks()
    {
    }

    public void setGameLink(string pShareLink, string pCommentLink)
    {
    }

    public void setLanguage(LanguageType pLanguage)
    {
    }

    public void showComment()
    {
    }

    /// <summary>
    /// No share SDK is linked: the share comes back done at once, and its callback asks the
    /// server for the share reward (cmd 19001).
    /// </summary>
    public void showShare(cn.sharesdk.unity3d.PlatformType pPlatform, Hashtable pContent)
    {
        ShareData.requestShareData();
    }

    public void enterServer(RoleDetailData pRole)
    {
    }

    public void creatRole(RoleDetailData pRole)
    {
    }

    public void upgradeRole(RoleDetailData pRole)
    {
    }

    public void enableTakeEnergyNotify(bool pEnable)
    {
    }

    public void enableRefreshShopNotify(bool pEnable)
    {
    }

    /// <summary>
    /// No store is linked: every purchase comes back unpaid.
    /// </summary>
    public void buyAsyn(string pOrderId, string pDescription, string pDealId, string pTitle, string pGoodsId, float pAmount, int pDiamond, RoleDetailData pRole)
    {
        raise(BuyFinishEvent, "0", "-1");
    }

    private void raise(SDKCallBack pEvent, string pResult, string pError)
    {
        if (pEvent != null)
        {
            Hashtable tMessage = new Hashtable();
            tMessage["result"] = pResult;
            tMessage["error"] = pError;
            pEvent(tMessage);
        }
    }
}
