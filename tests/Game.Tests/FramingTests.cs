using System.Net;
using System.Net.Sockets;
using System.Threading;
using bem.proto;
using Xunit;

public class FramingTests
{
    [Fact]
    public void RequestFramedBySessionIsParsedBackByTheTcpTransport()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var servers = ServerManager.GetInstance().GetListServerInfo();
        servers.Add(new ServerInfo("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, 99, "test", 1));
        ServerManager.GetInstance().SelectServer(servers.Count - 1);
        KEvent got = null;
        bool heldTillReply = false;
        var arrived = new ManualResetEventSlim();
        var returned = new ManualResetEventSlim();
        BemContext.GetInstance().SetNetEventCallback(new NetEventCallback(e => { if (e.serviceId == BemConstants.SERVICE_PUT_SAFE_BOX) { got = e; heldTillReply = !returned.IsSet; arrived.Set(); } }));

        var session = new K2Socket1();
        session.Connect();
        using var peer = listener.AcceptTcpClient();
        var stream = peer.GetStream();
        Assert.True(SpinWait.SpinUntil(session.IsSocketConnected, 5000));
        var caller = Thread.CurrentThread;
        Task.Run(() =>
        {
            var head = new byte[10];
            stream.ReadExactly(head);
            var frame = new byte[10 + (head[6] << 24 | head[7] << 16 | head[8] << 8 | head[9])];
            head.CopyTo(frame, 0);
            stream.ReadExactly(frame, 10, frame.Length - 10);
            // The answer goes once the request has returned, or at once while the request still blocks its caller.
            SpinWait.SpinUntil(() => returned.IsSet || (caller.ThreadState & ThreadState.WaitSleepJoin) != 0);
            // Back to the client as TCP may deliver it: the header split, the rest a moment later.
            stream.Write(frame, 0, 7);
            Thread.Sleep(10);
            stream.Write(frame, 7, frame.Length - 7);
        });
        session.PutPullKoinSafeBox("pw2", 5000, 1);
        returned.Set();

        Assert.True(arrived.Wait(5000));
        Assert.False(heldTillReply, "a request must not hold the caller until its reply");
        Assert.Equal(35110, got.eventId);
        var values = (CommonVectorValue)got.dataObject;
        Assert.Equal(new long[] { 5000, 1 }, values.lstIntValue);
        Assert.Equal(new[] { "pw2" }, values.lstStringValue);
        // The server closing the connection leaves the session disconnected, so the scene connects again.
        peer.Close();
        Assert.True(SpinWait.SpinUntil(() => !session.IsSocketConnected(), 5000));
        session.DisconnectSocket();
        listener.Stop();
    }
}
