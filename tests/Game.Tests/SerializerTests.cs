/*
 * Round-trips protocol messages through BmLibSerializer and checks that scalar fields, nested
 * objects and lists come back intact. Each test builds a message, sends it through RoundTrip, and
 * compares the copy field by field with what was sent. RoundTrip serializes into a fresh
 * MemoryStream, rewinds it, and reads it back as the same type.
 */
using System.IO;
using bem.proto;
using Xunit;

public class SerializerTests
{
    static T RoundTrip<T>(T value)
    {
        var serializer = new BmLibSerializer();
        using var stream = new MemoryStream();
        serializer.Serialize(stream, value);
        // Serialize leaves the position at the end of the written data, so without rewinding,
        // Deserialize would start reading past the message.
        stream.Position = 0;
        return (T)serializer.Deserialize(stream, null, typeof(T));
    }

    [Fact]
    public void LoginResponseKeepsItsUserAndFlags()
    {
        var sent = new LoginResponse { genSeed = true, seedCode = 7, user = new User { username = "an", balance = 12345, screenName = "An" } };
        sent.lstDisableGame.Add("poker");
        var got = RoundTrip(sent);
        Assert.True(got.genSeed);
        Assert.Equal(7, got.seedCode);
        Assert.Equal("an", got.user.username);
        Assert.Equal(12345, got.user.balance);
        Assert.Equal(new[] { "poker" }, got.lstDisableGame);
    }

    [Fact]
    public void JoinTableResponseKeepsNestedPlayersAndCards()
    {
        var sent = new JoinTableResponse { blind = 1000, tableName = "t1", turn = "phom" };
        sent.lstPlayer.Add(new GambPlayer { username = "a", seatPosition = 2, balance = 50 });
        // Player b leaves balance unset; only player a's balance is checked, so this asserts
        // nothing about defaults.
        sent.lstPlayer.Add(new GambPlayer { username = "b", seatPosition = 3 });
        sent.aCard.AddRange(new[] { 4, 17, 51 });
        var got = RoundTrip(sent);
        Assert.Equal(1000, got.blind);
        Assert.Equal("t1", got.tableName);
        Assert.Equal(new[] { "a", "b" }, got.lstPlayer.ConvertAll(p => p.username));
        Assert.Equal(2, got.lstPlayer[0].seatPosition);
        Assert.Equal(50, got.lstPlayer[0].balance);
        Assert.Equal(new[] { 4, 17, 51 }, got.aCard);
    }

    [Fact]
    public void CommonVectorValueKeepsBothLists()
    {
        var sent = new CommonVectorValue();
        // 5000000000 is beyond the 32-bit range, so it checks that 64-bit values are not
        // truncated; -1 checks negatives.
        sent.lstIntValue.AddRange(new long[] { 0, -1, 5000000000 });
        // The empty middle element checks that the list keeps its count of three and its order.
        sent.lstStringValue.AddRange(new[] { "x", "", "y" });
        var got = RoundTrip(sent);
        Assert.Equal(new long[] { 0, -1, 5000000000 }, got.lstIntValue);
        Assert.Equal(new[] { "x", "", "y" }, got.lstStringValue);
    }
}
