/*
 * Sends the game's startup, server-list, register and login requests as Unity WWW form posts and
 * reacts to the JSON replies. initURLsFromFile reads every endpoint from ServerHost.json and must
 * run before any request. Each public request method builds a WWWForm, keeps the WWW in a field,
 * and mostly starts a matching coroutine. That coroutine waits for the download, closes the wait
 * dialog and then checks the transport error and the reply's codeState. A LoginSucceed code saves
 * the account through DataManager and raises a success callback; other outcomes go to a failure
 * callback or to handleNetworkError or handleRequestError, which open a tip dialog.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class ServerHttpHandler : MonoBehaviour {

    /// <summary>
    /// Raised after a successful register or any login variant, once DataManager.SaveAccount has
    /// run.
    /// </summary>
    public EventWithNoArgs loginSucceedCallBack;
    public EventWithNoArgs listSucceedCallBack;
    /// <summary>
    /// Raised when the list reply carries a non-success codeState, or when the list request fails
    /// at the network level.
    /// </summary>
    public EventWithNoArgs listFailedCallBack;

    /// <summary>
    /// Startup and list requests get their own slots so they don't dispose each other.
    /// </summary>
    private WWW startRequest;
    private WWW listRequest;
    /// <summary>
    /// Shared by register and every login variant, so starting one of them disposes whichever of
    /// those requests was held before.
    /// </summary>
    private WWW request;

	private string startAddress;
    private string listAddress;
    private string registerAddress;
	private string loginAddress;
	private string fastLoginAddress;
    private string planformLoginAddress;
    private string talvonorLoginAddress;
    private string iosLoginAddress;
    /// <summary>
    /// Counts list retries; it is only incremented in listAction's retry branch.
    /// </summary>
    private int tryCount = 0;

    /// <summary>
    /// Loads every endpoint URL from the streaming-assets file ServerHost.json. Call it before any
    /// request method, or the address fields are still unset when a WWW is built.
    /// </summary>
    public void initURLsFromFile(){
        string tData = ResourceLoader.loadJsonFromStreamAsset( "ServerHost.json" );
        JSONNode tJastonNode = JSON.Parse( tData );
        startAddress = (string)tJastonNode["StartupAction"];
        listAddress = (string)tJastonNode["ServerAction"];
        registerAddress = (string)tJastonNode["RegisterAction"];
        loginAddress = (string)tJastonNode["LoginAction"];
        fastLoginAddress = (string)tJastonNode["FastJoinGameAction"];
        planformLoginAddress = (string)tJastonNode["PlanformLoginAction"];
        talvonorLoginAddress = (string)tJastonNode["TalvonorLoginAction"];
        iosLoginAddress = (string)tJastonNode["IOSLoginAction"];
    }
	
	
	/// <summary>
	/// Posts device and build identifiers to the startup endpoint. The reply is only logged; no
	/// dialog or callback follows.
	/// </summary>
	public void requestStart(){
        string tUniqueID = Device.UUID;

        WWWForm tForm = new WWWForm();
        tForm.AddField("UDID", Device.UUID);
        tForm.AddField("TOKEN", string.Empty);
        // imei carries the same device UUID that is sent as UDID.
        tForm.AddField("imei", tUniqueID);
        tForm.AddField("deviceInfo", Singleton<DataManager>.Instance.sysInformation);

        tForm.AddField("platform", GameConfig.Instance.gamePlatform.ToString());
        tForm.AddField("channel", GameConfig.Instance.gameChannel.ToString());
        // Release the previous startup request before the field is overwritten.
        if (startRequest != null)
        {
            startRequest.Dispose();
        }
        startRequest = new WWW(startAddress, tForm);

        Debugger.print("start url : " + startRequest.url);
        StartCoroutine(waitForStartRequest(startRequest));
	}
	
	protected IEnumerator waitForStartRequest(WWW pRequest){
		
		// Yielding a WWW suspends the coroutine until the transfer ends; an empty error string
		// means it completed without a transport error.
		yield return pRequest;
		
		if(string.IsNullOrEmpty(pRequest.error)){
			Debugger.print("Server Start Succeed: "+pRequest.text);
		}else{
			Debugger.print("Server Start Error: "+pRequest.error);			
		}
	}
	
	
	
	/// <summary>
	/// Shows the wait dialog, then posts the game version to fetch the server list. listAction
	/// closes the dialog when the reply arrives.
	/// </summary>
	public void requestList(){
		
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);

        WWWForm tForm = new WWWForm();

        tForm.AddField("version", GameConfig.Instance.gameVersion);
        if (listRequest != null)
        {
            listRequest.Dispose();
        }
        listRequest = new WWW(listAddress, tForm);
        Debugger.print("list url : " + listRequest.url);
        StartCoroutine(listAction(listRequest));
	}

    protected IEnumerator listAction(WWW pRequest){
		
		yield return pRequest;
		
		// The dialog is closed before any result is checked, so it goes away on success, on
		// failure and on network error alike.
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		
		if(string.IsNullOrEmpty(pRequest.error)){
			
			JSONNode tJSONNode = JSON.Parse(pRequest.text);
			// codeState is read as an int and cast to HttpEvent. Any number that is not the
			// LoginSucceed value fails the check below, even one the enum does not define.
			HttpEvent tCodeState = (HttpEvent)(int)tJSONNode["codeState"];
			
			if(tCodeState==HttpEvent.LoginSucceed){
				
                // The parsed list replaces the static ServerListData.serverListData before
                // listeners are told, so listSucceedCallBack can read it.
                ServerListData.serverListData = ServerDataParser.parseServerListData(tJSONNode);
				
				Debugger.print("Server List Ok!");
				
				if(listSucceedCallBack!=null){
					listSucceedCallBack();	
				}		
				
			}else{

                Debug.Log("list code state failed!!!!! : " + (int)tJSONNode["codeState"]);

				if(listFailedCallBack!=null){
					listFailedCallBack();
				}
			}
		}else{
            Debug.Log("list failed!!!!! : " + pRequest.error);
            if (tryCount >= 0)
            {
                if (listFailedCallBack != null)
                {
                    listFailedCallBack();
                }
            }
            else {
                yield return new WaitForSeconds(5.0f);
                tryCount++;
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("LoadingServerList_Retry"));
                requestList();
            }
		}
	}
	
	/// <summary>
	/// Registers an account. The reply is handled like a login: on success the account is saved and
	/// loginSucceedCallBack fires.
	/// </summary>
	public void requestRegister(string digitalID ,string password){
		
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
		
		WWWForm tForm = new WWWForm();
		tForm.AddField("digitalId", digitalID);
		tForm.AddField("password", password);

        tForm.AddField("channel", GameConfig.Instance.gameChannel.ToString());

		// Any register or login request still held in the shared field is disposed here.
		if(request!=null){
			request.Dispose();
		}
		
		request = new WWW(registerAddress, tForm);
        StartCoroutine(registerAction(request)); 
	}
	
	protected IEnumerator registerAction(WWW pRequest){
		
		yield return pRequest;
		
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		
		if(string.IsNullOrEmpty(pRequest.error)){
			
			JSONNode tJSONNode = JSON.Parse(pRequest.text);
			HttpEvent tCodeState = (HttpEvent)(int)tJSONNode["codeState"];
			
			if(tCodeState == HttpEvent.LoginSucceed){
				
				// SaveAccount persists whatever username and password DataManager already holds;
				// this path sets neither of them.
				Singleton<DataManager>.Instance.SaveAccount();
				
				if(loginSucceedCallBack!=null){
					
					loginSucceedCallBack();	
				}
				
			}else{
				handleRequestError(tJSONNode);
			}
		}else{
			handleNetworkError(pRequest.error);	
		}
	}

    /// <summary>
    /// Sends the same fields as register plus the game version, posted to the login endpoint.
    /// </summary>
    public void requestLogin(string digitalID, string password)
    {

        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);

        WWWForm tForm = new WWWForm();
        tForm.AddField("digitalId", digitalID);
        tForm.AddField("password", password);

        tForm.AddField("channel", GameConfig.Instance.gameChannel.ToString());
        tForm.AddField("version", GameConfig.Instance.gameVersion);
        if (request != null)
        {
            request.Dispose();
        }
        request = new WWW(loginAddress, tForm);
        StartCoroutine(loginAction(request)); 
    }

    protected IEnumerator loginAction(WWW pRequest)
    {

        yield return pRequest;

        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);

        if (string.IsNullOrEmpty(pRequest.error))
        {

            JSONNode tJSONNode = JSON.Parse(pRequest.text);
            HttpEvent tCodeState = (HttpEvent)(int)tJSONNode["codeState"];

            if (tCodeState == HttpEvent.LoginSucceed)
            {
                Singleton<DataManager>.Instance.SaveAccount();
                if (loginSucceedCallBack != null)
                {
                    loginSucceedCallBack();
                }
            }
            else
            {
                handleRequestError(tJSONNode);
            }
        }
        else
        {
            handleNetworkError(pRequest.error);
        }
    }

	/// <summary>
	/// Quick login by device id. The password defaults to the same fixed value that fastJoinAction
	/// stores on success.
	/// </summary>
	public void requestFastJoinGame(string digitalID, string password = "666666"){
		
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
		
		WWWForm tForm = new WWWForm();
		tForm.AddField("digitalId", digitalID);
		tForm.AddField("password", password);

        tForm.AddField("channel", GameConfig.Instance.gameChannel.ToString());
		tForm.AddField("version", GameConfig.Instance.gameVersion);

		if(request!=null){
			request.Dispose();		
		}
		request = new WWW(fastLoginAddress, tForm);
        StartCoroutine(fastJoinAction(request)); 
	}
	
	protected IEnumerator fastJoinAction(WWW pRequest){
		
		yield return pRequest;
		
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		
		if(string.IsNullOrEmpty(pRequest.error)){
			
			JSONNode tJSONNode = JSON.Parse(pRequest.text);
			HttpEvent tCodeState = (HttpEvent)(int)tJSONNode["codeState"];
			
			if(tCodeState==HttpEvent.LoginSucceed){
				
				// The stored username is the device UUID, not the digitalID argument, so the two
				// agree only when callers pass Device.UUID.
				Singleton<DataManager>.Instance.username = Device.UUID;
				Singleton<DataManager>.Instance.password = "666666";
				Singleton<DataManager>.Instance.SaveAccount();
				if(loginSucceedCallBack!=null){
					
					loginSucceedCallBack();	
				}
				
			}else{
				handleRequestError(tJSONNode);
			}
		}else{
			handleNetworkError(pRequest.error);	
		}
	}
	
	/// <summary>
	/// Builds and sends the platform login but starts no coroutine. The caller receives the WWW and
	/// must wait on it. The wait dialog opened here stays up until platformLoginAction or other
	/// code closes it.
	/// </summary>
	public WWW requestPlatformLogin(string digitalID,string sessionId = "0000-000000-0000000-0000", string password = "666666"){
		
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
		
		WWWForm tForm = new WWWForm();
		tForm.AddField("channel", GameConfig.Instance.gameChannel.ToString());
		tForm.AddField("digitalId", digitalID);
        tForm.AddField("sessionId", sessionId);
		tForm.AddField("password", password);
        tForm.AddField("version", GameConfig.Instance.gameVersion);
		
		if(request!=null){
			request.Dispose();	
		}
		request = new WWW(planformLoginAddress, tForm);
        return request;
	}
	
	protected IEnumerator platformLoginAction(WWW pRequest){
		
		yield return pRequest;
		
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		
		if(string.IsNullOrEmpty(pRequest.error)){
			
			JSONNode tJSONNode = JSON.Parse(pRequest.text);
			HttpEvent tCodeState = (HttpEvent)(int)tJSONNode["codeState"];
			
			if(tCodeState==HttpEvent.LoginSucceed){
				
				// The username comes from the SDK's account ID rather than from the posted
				// digitalId.
				Singleton<DataManager>.Instance.username = SDKInterface.Instance.accountID;
				Singleton<DataManager>.Instance.password = "666666";
				Singleton<DataManager>.Instance.SaveAccount();
				if(loginSucceedCallBack!=null){
					loginSucceedCallBack();	
				}
				
			}else{
				handleRequestError(tJSONNode);
			}
		}else{
			handleNetworkError(pRequest.error);	
		}
	}

    public void requestTalvonorLogin(string pType, string pUserName, string pDigitalID, string pToken)
    {

        Debug.Log("Type : " + pType + " UserName : " + pUserName + " DigitalID : " + pDigitalID);


        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);

        // The token is stored as the game session before the request is sent, so it stays set even
        // if the login then fails.
        Singleton<DataManager>.Instance.gameSession = pToken;
    
        WWWForm tForm = new WWWForm();

        tForm.AddField("type", pType);

        tForm.AddField("username", pUserName);

        tForm.AddField("userid", pDigitalID);

        tForm.AddField("token", pToken);

        tForm.AddField("version", GameConfig.Instance.gameVersion);


        if (request != null)
        {
            request.Dispose();
        }

        request = new WWW(talvonorLoginAddress, tForm);
        StartCoroutine(talvonorLoginAction(request));

    }

    protected IEnumerator talvonorLoginAction(WWW pRequest)
    {

        yield return pRequest;

        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);

        if (string.IsNullOrEmpty(pRequest.error))
        {

            JSONNode tJSONNode = JSON.Parse(pRequest.text);
            HttpEvent tCodeState = (HttpEvent)(int)tJSONNode["codeState"];

            if (tCodeState == HttpEvent.LoginSucceed)
            {
                // On success the stored username is the digitalId returned by the server.
                Singleton<DataManager>.Instance.username = string.Format("{0}",(string)tJSONNode["digitalId"]);
                Singleton<DataManager>.Instance.password = "666666";
                Singleton<DataManager>.Instance.SaveAccount();
                // The reply's channel overwrites GameConfig's channel, and later requests read
                // that value when they add their channel field.
                GameConfig.Instance.gameChannel = (string)tJSONNode["channel"];

                if (loginSucceedCallBack != null)
                {
                    loginSucceedCallBack();
                }

            }
            else
            {
                handleRequestError(tJSONNode);
            }
        }
        else
        {
            handleNetworkError(pRequest.error);
        }
    }

    public void requestIOSLogin(string pDigitalID , string pToken)
    {

        Debug.Log("IOS --- DigitalID : " + pDigitalID);


        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);

        // As with the other token login, the session is stored first. The current game channel is
        // then sent as the login type.
        Singleton<DataManager>.Instance.gameSession = pToken;
        
        WWWForm tForm = new WWWForm();

        tForm.AddField("type", GameConfig.Instance.gameChannel);

        tForm.AddField("userid", pDigitalID);

        tForm.AddField("usertoken", pToken);

        tForm.AddField("version", GameConfig.Instance.gameVersion);

        tForm.AddField("appid", GameConfig.Instance.appID);

        if (request != null)
        {
            request.Dispose();
        }

        request = new WWW(iosLoginAddress, tForm);
        StartCoroutine(iosLoginAction(request));
    
    }

    protected IEnumerator iosLoginAction(WWW pRequest)
    {

        yield return pRequest;

        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);

        if (string.IsNullOrEmpty(pRequest.error))
        {
 
            JSONNode tJSONNode = JSON.Parse(pRequest.text);
            HttpEvent tCodeState = (HttpEvent)(int)tJSONNode["codeState"];
            // Same success handling as platformLoginAction, with extra logging on each outcome.
            if (tCodeState == HttpEvent.LoginSucceed)
            {
                Debug.Log("ios login action succeed!!!!!!");

                Singleton<DataManager>.Instance.username = SDKInterface.Instance.accountID;
                Singleton<DataManager>.Instance.password = "666666";
                Singleton<DataManager>.Instance.SaveAccount();

                if (loginSucceedCallBack != null)
                {
                    loginSucceedCallBack();
                }

            }
            else
            {
                Debug.Log("ios login action failed!!!!!! code state :" + (int)tJSONNode["codeState"]);
                handleRequestError(tJSONNode);
            }
        }
        else
        {
            Debug.Log("ios login action network error!!!!!!");
            handleNetworkError(pRequest.error);
        }
    }
	
	
	/// <summary>
	/// Shows the localized network-exception text followed by the raw WWW error in a tip dialog.
	/// </summary>
	private void handleNetworkError(string pErrorMsg){

        Singleton<UIWindowManager>.Instance.OpenWindow(
            WindowID.DlgTipNomal, 
            Localization.Get("NetworkException") + ":" + pErrorMsg);
	}
	
	private void handleRequestError(JSONNode pJNode){
		
		// A codeState above 6 shows the code together with the message. For example, 7 gives
		// "Error code :7 Error Message :" plus errorInfo. A codeState of 6 or lower shows
		// errorInfo alone.
		int tCodeState = (int)pJNode["codeState"];
		string tErrorMsg = (string)pJNode["errorInfo"];
		
		if(tCodeState>6){
            Singleton<UIWindowManager>.Instance.OpenWindow(
                WindowID.DlgTipNomal, 
                "Error code :" + tCodeState + " Error Message :" + tErrorMsg );
		}else{		
            Singleton<UIWindowManager>.Instance.OpenWindow(
                WindowID.DlgTipNomal, 
                tErrorMsg);
		}
		
	}
}
