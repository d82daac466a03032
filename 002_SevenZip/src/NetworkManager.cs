/*
 * Sends each request over its own socket and receives the outcome through the SocketClassListener
 * callbacks. allSendSocket holds pending requests keyed by socket. Each outcome removes the entry
 * and queues either the server's JSON or a made-up error with codeState -8, so a request yields at
 * most one queued response. FixedUpdate handles one queued response per step on Unity's update
 * loop and times out requests older than networkTimeOut. Handlers are found by class name from the
 * cmd value and cached per type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using System;


/// <summary>
/// 监听创建socket对象
/// </summary>
public class NetworkManager : Singleton<NetworkManager>, SocketClassListener {

	public bool isReconnect = false;

	/// <summary>
	/// Raw response strings, filled by socket callbacks and drained by FixedUpdate; both sides take
	/// a lock on it.
	/// </summary>
	List<string> jsonDataList = new List<string>();

	/// <summary>
	/// 为每个socket分配请求的参数
	/// </summary>
	Dictionary<SocketClass, JSONNode> allSendSocket 
		= new Dictionary<SocketClass, JSONNode>();
	
	Dictionary<Type, BaseDataHandler> handlerDic = new Dictionary<Type, BaseDataHandler>();

	private void FixedUpdate() {
		lock (jsonDataList) {
			if (jsonDataList.Count > 0) {
				try {
					// One message per fixed step. A handler exception is logged and the message is
					// still removed, so it cannot block the queue.
					this.handleJSON(jsonDataList[0]);
				} catch (Exception exception) {
					Debug.LogException(exception);
				}
				jsonDataList.RemoveAt(0);
			}
		}
		// 3.超时
		lock (allSendSocket) {
			// Keys are copied first because timeOut removes entries, and changing a dictionary
			// while enumerating it throws.
			SocketClass[] list = new SocketClass[allSendSocket.Keys.Count];
			allSendSocket.Keys.CopyTo(list, 0);
			foreach(SocketClass client in list) {
				// Example: a request begun at Time.time 10 with networkTimeOut 15 times out on the
				// first fixed step at or after 25.
				if (client != null
				    && Time.time - client.BegianTime
				    >= GameCore.singleTon().networkTimeOut) {
					this.timeOut(client);
				}
			}
		}
	}

	/// <summary>
	/// Each request opens its own socket; the payload is sent once the connection succeeds. A
	/// request without a body (null or left out) sends just the cmd and the session fields.
	/// </summary>
	public void sendData(int tCmd, JSONNode tJsonData = null) {
		if (tJsonData == null) {
			tJsonData = new JSONClass();
		}
		tJsonData["cmd"] = tCmd;
		SocketClass socket = new SocketClass(this);
		tJsonData["_t"] = new System.Random().Next();
		if (Singleton<DataManager>.Instance.accountPlayerData != null) {
			// A playerId supplied by the caller is kept, but the token is always set when account
			// data exists.
			if (!((JSONClass)tJsonData).ContainsKey("playerId")) {
				tJsonData["playerId"] = Singleton<DataManager>.Instance.accountPlayerData.playerID;
			}
			tJsonData["_token"] = Singleton<DataManager>.Instance.accountPlayerData.token;
		}
		lock (allSendSocket) {
			// The payload is registered before connecting so that finishConnection can find it.
			allSendSocket.Add(socket, tJsonData);
		}
		socket.connect(Singleton<DataManager>.Instance.serverInfo.ipAddress, Singleton<DataManager>.Instance.serverInfo.port);
	}

	/// <summary>
	/// 处理数据
	/// </summary>
	/// <param name="tJsonData"></param>
	private void handleJSON(string tJsonData) {
		JSONClass jsonObj = JSONNode.Parse(tJsonData) as JSONClass;
		int cmd = jsonObj["cmd"];
		string hanlderName = NounMapper.getDataHandlerNameByCMD(cmd);
		// Type.GetType resolves the mapped name; an unknown name yields null and only logs an
		// error.
		Type type = Type.GetType(hanlderName);
		if (type != null) {
			Debugger.print("handler name ::  " + hanlderName);
			BaseDataHandler handler = null;
			// One handler instance per type is created and then reused for every later response.
			if (!handlerDic.ContainsKey(type)) {
				handler = (type.Assembly.CreateInstance(hanlderName) as BaseDataHandler);
				handlerDic.Add(type, handler);
			} else {
				handler = handlerDic[type];
			}
			//需要在单例里面得先生成。
			handler.handleData(tJsonData);
		} else {
			Debug.LogError("CMD "+cmd+"'s Handler not found!");
		}
	}
	
	public void receiveJSON(SocketClass socket, int cmd, string jsonData) {
		// The callbacks take both locks in this same order.
		lock (jsonDataList) lock (allSendSocket) {
			// A socket already resolved, for example by timeout or failure, is ignored, so a late
			// reply is dropped.
			if (!allSendSocket.ContainsKey(socket)) {
				return;
			}
			jsonDataList.Add(jsonData);
			allSendSocket.Remove(socket);
		}
	}
	
	public void finishConnection(SocketClass socket) {
		if (!allSendSocket.ContainsKey(socket)) {
			return;
		}
		JSONNode jsonObj = allSendSocket[socket];
		// Sends the stored payload with its cmd once the socket reports it is connected.
		socket.sendData(jsonObj["cmd"].AsInt, jsonObj.ToString());
	}
	
	public void failedConnection(SocketClass socket) {
		lock (jsonDataList) lock (allSendSocket) {
			if (!allSendSocket.ContainsKey(socket)) {
				return;
			}
			JSONNode jsonObj = allSendSocket[socket];
			int cmd = jsonObj["cmd"];
			// The made-up error goes through the same handler path as a real reply for this cmd.
			string response = "{\"cmd\":" + cmd + ",\"codeState\":" + (-8) + ",\"errorInfo\":\"" + Localization.Get("NetWorkError_Retry") + "\"}";
			jsonDataList.Add(response);
			allSendSocket.Remove(socket);
		}
	}
	
	public void faileReadData(SocketClass socket) {
		lock (jsonDataList) lock (allSendSocket) {
			if (!allSendSocket.ContainsKey(socket)) {
				return;
			}
			JSONNode jsonObj = allSendSocket[socket];
			int cmd = jsonObj["cmd"];
			string response = "{\"cmd\":" + cmd + ",\"codeState\":" + (-8) + ",\"errorInfo\":\"" + Localization.Get("NetWorkError_Relogin") + "\"}";
			jsonDataList.Add(response);
			allSendSocket.Remove(socket);
		}
	}
	
	public void disconnect(SocketClass socket) {
		lock (jsonDataList) lock (allSendSocket) {
			if (!allSendSocket.ContainsKey(socket)) {
				return;
			}
			JSONNode jsonObj = allSendSocket[socket];
			int cmd = jsonObj["cmd"];
			string response = "{\"cmd\":" + cmd + ",\"codeState\":" + (-8) + ",\"errorInfo\":\"" + Localization.Get("NetWorkError_ServerError") + "\"}";
			jsonDataList.Add(response);
			allSendSocket.Remove(socket);
		}
	}
	
	/// <summary>
	/// Called from FixedUpdate while allSendSocket is already locked.
	/// </summary>
	public void timeOut(SocketClass socket) {
		if (!allSendSocket.ContainsKey(socket)) {
			return;
		}
		JSONNode jsonObj = allSendSocket[socket];
		int cmd = jsonObj["cmd"];
		string response = "{\"cmd\":" + cmd + ",\"codeState\":" + (-8) + ",\"errorInfo\":\"" + Localization.Get("NetWorkError_OutOfTime") + "\"}";
		jsonDataList.Add(response);
		allSendSocket.Remove(socket);
	}
	
	public void finishReconnection(SocketClass socket) {
	}
	
	public void failedReconnection(SocketClass socket) {
	}

	public void RequestAnnouncements() {
		StartCoroutine (waitForAnnouncements ());
	}

	protected IEnumerator waitForAnnouncements() {
		int defaultLan =0;
		if(GameCore.singleTon().isMultipleLanguage){
			defaultLan =1;
		}
		// The "lang=0" in the notice URL is replaced with the saved language, which defaults to 1
		// when multiple languages are on and 0 otherwise.
		WWW tRequest = new WWW(Singleton<DataManager>.Instance.serverInfo.notiesUrl.Replace(
			"lang=0","lang="+PlayerPrefs.GetInt(PlayerPrefType.GameLanguage.ToString(),defaultLan)));
		yield return tRequest;
		if (string.IsNullOrEmpty(tRequest.error)) {
			ShowAnnouceDataHandle annouce = new ShowAnnouceDataHandle ();
			annouce.handleData (tRequest.text);
		} else {
			// A failed request shows the error text in a tip dialog.
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, tRequest.error);
		}
	}
}
