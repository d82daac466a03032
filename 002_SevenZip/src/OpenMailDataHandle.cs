/*
 * Stores the parsed open-mail reply and raises MailDataResponse for listeners.
 */
using UnityEngine;

public class OpenMailDataHandle : BaseDataHandler
{
  protected override void handleCorrect(int pCodeState,SimpleJSON.JSONNode pJsonNode)
  {
    OpenMailData mData = OpenMailData.ParseOpenMailData(pJsonNode);
    Singleton<DataManager>.Instance.setData<OpenMailData>(mData);
    RaiseEvent(MailEvent.MailDataResponse.ToString());
  }
}
