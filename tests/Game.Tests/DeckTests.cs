/*
 * Feeds server messages straight into the client and checks what the table scenes make of them.
 * Load sets up one scene: it clears the engine and fills BemContext and StaticData with the user
 * "me", the game code, the players, blind 1000 and table "1". It then finds the game script on "UI
 * Root". Send serializes a proto, wraps it in a K2Packet with its service id, and gives it to
 * InputHandler.ProcessPacket as if it had arrived. It then runs the engine so the handlers and
 * animations settle. Each test sends a short sequence of packets and then reads the deck
 * component's card lists, seats and pots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using bem.proto;
using UnityEngine;
using Xunit;

/// <summary>
/// A deal and a play reach the table scenes as the server sends them (service id and body through
/// InputHandler); the tables must then hold the right cards and pots.
/// </summary>
public class DeckTests
{
    static T Load<T>(string scene, string gameCode, ArrayList players, Type script) where T : BaseScene
    {
        // Starts each test from an empty engine, so scenes and objects from earlier tests do not
        // linger.
        UnityPlayer.Reset();
        // Links the scene name to its script type, so loading the scene adds that script.
        UnityPlayer.RegisterScene(scene, script);
        var ctx = BemContext.GetInstance();
        ctx.username = "me";
        ctx.currentGameCode = gameCode;
        // The scene reads these statics when it loads, so they must be set before LoadScene.
        StaticData.listPlayer = players;
        StaticData.tableBlind = 1000;
        StaticData.tableName = "1";
        StaticData.isResume = false;
        UnityPlayer.LoadScene(scene);
        // A factory adds the game script in its Start; the script is kept off the network before
        // its first Update.
        if (script != typeof(T))
            UnityPlayer.Frame(0.05f);
        T game = GameObject.Find("UI Root").GetComponent<T>();
        game.mRunCheckConnection = false;
        // Gives the scene's Start and first Updates time to finish before packets arrive.
        UnityPlayer.RunFor(0.2f);
        return game;
    }

    static void Send(int serviceId, object proto, float seconds = 0.3f)
    {
        // The body is serialized exactly as the server would send it, and only the service id
        // chooses the handler.
        var stream = new MemoryStream();
        new BmLibSerializer().Serialize(stream, proto);
        new InputHandler().ProcessPacket(new K2Packet(serviceId, stream.ToArray()));
        // Each call waits after handing over the packet. The poker test passes longer waits for
        // the deal and the flop.
        UnityPlayer.RunFor(seconds);
    }

    static CommonVectorValue Cvv(long[] ints, params string[] strings)
    {
        var v = new CommonVectorValue();
        v.lstIntValue.AddRange(ints);
        v.lstStringValue.AddRange(strings);
        return v;
    }

    /// <summary>
    /// Keeps the list's order. Callers sort when order does not matter.
    /// </summary>
    static List<int> Ids(IEnumerable<GameObject> cards) => cards.Select(c => c.GetComponent<CardScript>().cardId).ToList();

    [Fact]
    public void PhomDropMeldAndSendLandOnTheirSeats()
    {
        // Server seat 6 is me and seat 3 is An.
        var players = new ArrayList { new PhomPlayer("me", "Me", 6, 50000, false, true, 0, "", 0), new PhomPlayer("an", "An", 3, 50000, false, false, 0, "", 0) };
        Load<GamePhom>("SceneGame4", "phom", players, typeof(GameScriptFactory));
        var deck = GameObject.Find("PanelDeck").GetComponent<PhomDeck>();
        var hand = GameObject.Find("PanelCard6h").GetComponent<CardDragDropScript>();

        Send(54, Cvv(new long[] { 3, 10, 14, 18, 22, 27, 31, 35, 40, 47 }, "me"));
        // Once 47 arrives with "me" and "an", the deck places the dropped card at my seat 6, and
        // 47 leaves my hand.
        Send(57, Cvv(new long[] { 47 }, "me", "an"));
        Assert.Equal(6, deck.FindPosOfPlayerHasDropCard(47));
        Assert.DoesNotContain(47, Ids(hand.GetListCard()));

        // An lays down 0, 1, 2, and the turn passes to me.
        var ha = new PhomListBo { userHa = "an", turn = "me" };
        ha.listPhom.Add(Cvv(new long[] { 0, 1, 2 }));
        Send(58, ha);
        var gui = new PhomSendCardResponse { username = "me", turn = "an" };
        var send = new PhomSendCard { toUser = "an" };
        send.lstCardId.Add(3);
        gui.lstSendCard.Add(send);
        Send(61, gui);

        Assert.True(deck.IsPlayerAtPosHasHaPhom(3));
        Assert.False(deck.IsPlayerAtPosHasHaPhom(6));
        // An's one meld now holds the sent 3 as well.
        Assert.Equal(new[] { 0, 1, 2, 3 }, deck.mLstPhomOfPartner.Single().OrderBy(c => c));
        Assert.DoesNotContain(3, Ids(hand.GetListCard()));
    }

    [Fact]
    public void PokerDealCallAndFlopFillHoleCardsBoardAndPot()
    {
        StaticData.maxPlayer = 9;
        var players = new ArrayList();
        foreach (var (name, seat) in new[] { ("me", 0), ("an", 1) })
            players.Add(new PokerPlayer(name, name, seat, 200000, false, false, 0, "", 0) { pokerMoney = 100000 });
        var game = Load<GamePoker9>("ScenePokerGame9", "poker", players, typeof(GamePoker9));

        var deal = new DealHoleCards { dealerPosition = 0, smallBlind = 500, bigBlind = 1000, smallBlindPos = 0 };
        deal.bigBlindPos.Add(1);
        deal.listUser.AddRange(new[] { 0, 1 });
        deal.cards.AddRange(new[] { 12, 25 });
        deal.turn.AddRange(new long[] { 0, 99000, 1, 2, 4, 1000, 6, 2000, 7 });
        Send(504, deal, 1f);
        // I call the big blind, then the flop comes and both bets go to the main pot.
        Send(511, Cvv(new long[] { 1, 99000, 0, 4, 1000, 3 }));
        var flop = new CommonPokerProto();
        flop.aCard.AddRange(new[] { 1, 2, 3 });
        flop.aMoney.AddRange(new long[] { 1, 2000, 0, 0, 1000, 1, 0, 1000 });
        Send(512, flop, 2f);

        PokerDeck deck = game.mDeck;
        // My hole cards 12 and 25 show at seat 0.
        Assert.Equal(new[] { 12, 25 }, Ids((List<GameObject>)deck.htbListCard[0]).OrderBy(c => c));
        // An's hole cards exist but stay face down, with id -1.
        Assert.Equal(new[] { -1, -1 }, Ids((List<GameObject>)deck.htbListCard[1]));
        // For seat 0, GetLstMyCard joins the three board cards with my hole cards.
        Assert.Equal(new[] { 1, 2, 3, 12, 25 }, deck.GetLstMyCard(0).OrderBy(c => c));
        // The main pot holds 2000 after the flop.
        Assert.Equal(2000, deck.htbCommonBlindPot[0]);
    }

    [Fact]
    public void LiengDealRaiseAndResultShowCardsAndBlinds()
    {
        StaticData.maxTo = 5;
        var players = new ArrayList { new LiengPlayer("me", "Me", 6, 50000, false, true, 0, "", 0), new LiengPlayer("an", "An", 3, 50000, false, false, 0, "", 0) };
        Load<GameLieng>("SceneGame4", "lieng", players, typeof(GameScriptFactory));
        var deck = GameObject.Find("PanelDeck").GetComponent<Lieng9pDeck>();

        // The deal packet names An.
        Send(54, Cvv(new long[] { 0, 7, 5, 9, 13 }, "an"));
        Send(76, Cvv(new long[] { 3000, 3000 }, "an", "me"));
        var result = new GambResultResponse { hostPlayer = "me" };
        var an = new GambPlayerResult { username = "an", point = 2000 };
        an.lstCardId.AddRange(new[] { 4, 8, 12 });
        result.lstResult.Add(an);
        Send(62, result);

        // An sits at server seat 3, the seat right of mine, which is slot 2 of the table.
        Assert.True(deck.IsPlayerFlipAll3Cards(2));
        // After the raise packet, An's recorded total stands at 4000.
        Assert.Equal(4000, ((LiengPlayer)players[1]).mTo);
        // Counts only active pot chips, including ones under inactive parents, because of the true
        // argument.
        var pots = deck.GetComponentsInChildren<PotBlind>(true).Where(p => p.gameObject.activeSelf).Select(p => p.mKoin);
        Assert.Equal(new long[] { 1000, 4000 }, pots.OrderBy(k => k));
    }
}
