using System;
using System.Net;
using System.Net.Sockets;

/// <summary>
/// A TCP connection that must be made within the given milliseconds, else a TimeoutException.
/// </summary>
public static class TimeOutSocket
{
    public static TcpClient TryConnect(IPEndPoint pEndPoint, int pTimeoutMSec)
    {
        TcpClient tClient = new TcpClient();
        if (!tClient.ConnectAsync(pEndPoint.Address, pEndPoint.Port).Wait(pTimeoutMSec))
        {
            tClient.Close();
            throw new TimeoutException("TimeOut Exception");
        }
        return tClient;
    }
}
