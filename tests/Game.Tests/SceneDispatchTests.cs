using System.Threading;
using bem.proto;
using UnityEngine;
using Xunit;

// The engine stand-in and BemContext are one per process: tests that use them run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneDispatchTests
{
    [Fact]
    public void EventRaisedOnSocketThreadReachesSceneInNextFrame()
    {
        UnityPlayer.Reset();
        UnityPlayer.RegisterScene("SceneLogin", typeof(LoginScene));
        UnityPlayer.LoadScene("SceneLogin");
        GameObject.Find("UI Root").GetComponent<LoginScene>().mRunCheckConnection = false;
        UnityPlayer.Frame(0.05f);

        // The server's message list, as a socket thread hands it on.
        var messages = new CommonVectorValue();
        messages.lstStringValue.AddRange(new[] { "Bảo trì", "Máy chủ bảo trì lúc 2 giờ" });
        var socketThread = new Thread(() =>
            BemContext.GetInstance().ProcessKEvent(new KEvent(BemConstants.EVENT_EVENTS_RECEIVED, messages, 22)));
        socketThread.Start();
        socketThread.Join();
        Assert.Empty(BemContext.GetInstance().lstServerMsg);

        UnityPlayer.Frame(0.05f);
        ServerMessage msg = Assert.Single(BemContext.GetInstance().lstServerMsg);
        Assert.Equal("Bảo trì", msg.title);
        Assert.Equal("Máy chủ bảo trì lúc 2 giờ", msg.content);
    }
}
