/*
 * Serializes a LoginResponse with hasKM set and "xocdia" disabled, and handles it as a resume-info
 * packet. The context must then show koin on sale, and RallatorUtil.DisableGame must block that
 * game only.
 */
using System.IO;
using bem.proto;
using Xunit;

public class JoinTests
{
    [Fact]
    public void ResumeInfoHandledByInputHandlerReachesTheContextTheLobbyReads()
    {
        var reply = new LoginResponse { hasKM = true };
        reply.lstDisableGame.Add("xocdia");
        using var stream = new MemoryStream();
        new BmLibSerializer().Serialize(stream, reply);

        new InputHandler().ProcessPacket(new K2Packet(BemConstants.SERVICE_GET_RESUME_INFO, stream.ToArray()));

        Assert.True(BemContext.GetInstance().isKoinOnSale);
        Assert.True(RallatorUtil.DisableGame(BemConstants.GAME_XOCDIA));
        Assert.False(RallatorUtil.DisableGame(BemConstants.GAME_PHOM));
    }
}
