using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Assets.scriptGame;
using Assets.scriptGame.unit;
using UnityEngine;
using Xunit;

public class OnlineTests : Scene
{
    static void Until(Func<bool> done)
    {
        // Frames are pumped every 10 ms until the condition holds or 5 s pass, so a lost message
        // fails the test instead of hanging it.
        for (var clock = Stopwatch.StartNew(); !done() && clock.ElapsedMilliseconds < 5000; Thread.Sleep(10))
            Loop.Frame();
        Host.Settle();
    }

    [Fact]
    public void MovesTravelBothWaysWithAPeer()
    {
        Type("ServerCreate.CreateServer");
        using var peer = new TcpClient();
        peer.Connect(IPAddress.Loopback, 4585);
        peer.ReceiveTimeout = 5000;
        var reader = new StreamReader(peer.GetStream());
        var writer = new StreamWriter(peer.GetStream()) { AutoFlush = true };
        Until(() => desk.OnlineP);
        Assert.Equal("White", desk._who);
        Assert.Contains("GamePanel", Shown("panels"));

        Type("e2e4");
        // Each move travels as one line: "SendStep", a tab, then the move.
        Assert.Equal("SendStep\te2e4", reader.ReadLine());
        writer.WriteLine("SendStep\te7e5");
        Until(() => MoveBase.historymoves == "e2e4 e7e5");
        Assert.Equal("....p.......p...", Rank(5));

        // No white piece stands on e3, so this move must be dropped; the sleep lets it arrive
        // before the next move.
        writer.WriteLine("SendStep\te3e4");
        Thread.Sleep(200);
        Host.Settle();
        Type("g1f3");
        Assert.Equal("SendStep\tg1f3", reader.ReadLine());
        Assert.Equal("e2e4 e7e5 g1f3", MoveBase.historymoves);
        Type("ServerCreate.Disconecting");
        // Disconnecting closes the socket, so the peer reads end of stream.
        Assert.Null(reader.ReadLine());
    }
}
