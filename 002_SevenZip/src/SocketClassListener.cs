/*
 * Callback interface whose every method receives the sending SocketClass, covering JSON payloads
 * tagged with an integer command and connection, reconnection, read-failure, disconnect and
 * timeout events.
 */
using System.Runtime.CompilerServices;

public interface SocketClassListener
{
    void receiveJSON(SocketClass socket, int cmd, string jsonData);
    void finishConnection(SocketClass socket);
    void failedConnection(SocketClass socket);
    void faileReadData(SocketClass socket);
    void disconnect(SocketClass socket);
    void timeOut(SocketClass socket);
    void finishReconnection(SocketClass socket);
    void failedReconnection(SocketClass socket);
}
