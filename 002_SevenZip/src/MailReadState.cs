/// <summary>
/// The mail's "readed" value: 1 once read, 0 while unread.
/// </summary>
public enum MailReadState
{
    Readed = 1,
}
