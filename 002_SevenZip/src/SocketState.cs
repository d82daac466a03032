/// <summary>
/// Four socket states numbered 0 to 3; SocketStateInit is the default.
/// </summary>
public enum SocketState
{
    SocketStateInit,
    SocketStateConnecting,
    SocketStateProcessing,
    SocketStateSleeping
}
