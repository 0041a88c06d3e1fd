/*
 * Base for what the socket transports report to: they set mConnected, pass each parsed packet to
 * mHandler, and UniversalSocket bounds its waits with TIMEOUT_MILLISECONDS.
 */
using UnityEngine;

public abstract class K2SocketHandler
{
    public const int TIMEOUT_MILLISECONDS = 5000;
    public const int MAX_BUFFER_SIZE = 12048;
    public bool mConnected = false;
    public InputHandler mHandler = new InputHandler();


    /// <summary>
    /// Writes to System.Diagnostics.Debug, not the Unity console, framed by banner lines.
    /// </summary>
    public void SuperLog(string msg)
    {
        System.Diagnostics.Debug.WriteLine("=============================================================");
        System.Diagnostics.Debug.WriteLine("=============================================================");
        System.Diagnostics.Debug.WriteLine("-------- ERROR SOCKET: " + msg);
        System.Diagnostics.Debug.WriteLine("=============================================================");
        System.Diagnostics.Debug.WriteLine("=============================================================");
    }
}
