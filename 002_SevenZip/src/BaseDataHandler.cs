using SimpleJSON;
using UnityEngine;

/// <summary>
/// Handles the reply to one cmd: a codeState of 0 goes to handleCorrect, any other to handlerError,
/// which closes the wait tip and shows the reply's errorInfo.
/// </summary>
public class BaseDataHandler
{
    public void handleData(string pJsonData)
    {
        JSONNode tJsonNode = JSON.Parse(pJsonData);
        int tCodeState = tJsonNode["codeState"].AsInt;
        if (tCodeState == 0)
        {
            handleCorrect(tCodeState, tJsonNode);
        }
        else
        {
            handlerError(tCodeState, tJsonNode);
        }
    }

    protected virtual void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
    }

    protected virtual void handlerError(int pCodeState, JSONNode pJsonNode)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, pJsonNode["errorInfo"].Value);
    }

    public void RaiseEvent(string pEventName, params object[] args)
    {
        NotifyManager.RaiseEvent(pEventName, args);
    }
}
