/// <summary>
/// The mail's "received" value: 0 while the attachments are unclaimed, 1 once claimed.
/// </summary>
public enum MailReceiveState
{
    UnReceived = 0,
}
