/*
 * Marks the mail as read using the static ReadMailData.MailId rather than the reply, then raises
 * ReadMailResponse.
 */
using UnityEngine;

public class ReadMailDataHandle : BaseDataHandler
{
  protected override void handleCorrect(int pCodeState,SimpleJSON.JSONNode pJsonNode)
  {
    OpenMailData.UpdateMailReadData(ReadMailData.MailId);
    RaiseEvent(MailEvent.ReadMailResponse.ToString());
  }
}
