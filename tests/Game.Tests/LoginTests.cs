/*
 * Covers the login path of a GameClient against its in-process server: making a role on a first
 * login, refusing an empty nick on the client side, rejecting a reply with the wrong serial, and
 * reconnecting after a dropped connection. The last three wrap entries of the static
 * Handlers.Table to count or change what the server does for a message, and restore the saved
 * handler in a finally block so that other tests get the normal server.
 */
using System;
using System.Threading;
using CGEngine.Memory;
using GameServer;
using Xunit;

public class LoginTests
{
    [Fact]
    public void ANewAccountMakesItsRoleAndLogsInAgainStraightToTheMainScreen()
    {
        using var game = new GameClient();
        game.LogIn("tester", 1);
        game.WaitGone("UI_Login(Clone)");
        Assert.Equal("tester", game.Get("PlayerData", "Nick"));
        Assert.Equal((byte)2, game.Get("PlayerData", "Occupation"));

        using var again = new GameClient(server: game.Server);
        again.Start();
        again.Click("UI_INFO_01_button");
        // The second client shares the server, so the role made above exists and the main menu
        // opens without mb_0131.
        Assert.DoesNotContain("mb_0131", again.WaitFor("UI_Menu(Clone)"));   // made with the page (Main.StartLoadData)
        Assert.Equal("tester", again.Get("PlayerData", "Nick"));
    }

    [Fact]
    public void AnEmptyNickIsRefusedBeforeAnythingIsSent()
    {
        using var game = new GameClient();
        int sent = 0;
        Handler create = Handlers.Table[(2, 6)];
        // The wrapper counts 2/6 requests and still passes each one to the real handler.
        Handlers.Table[(2, 6)] = (s, req, reply) => { sent++; create(s, req, reply); };
        try
        {
            game.Start();
            game.Click("UI_INFO_01_button");
            game.Click("mb_0131(Clone)/button_01");
            game.Click("mb_0132(Clone)/button_01");
            // The input is typed empty, so the client must show a message and send nothing.
            game.Run("type mb_0133(Clone)/INFO_01/Talk/Control - Simple Input Field ");
            game.Click("mb_0133(Clone)/button_01");
            Assert.Contains("mb_message(Clone)", game.WaitFor("mb_message(Clone)"));
            Assert.DoesNotContain("mb_talk", game.Show());
            Assert.Equal(0, sent);
        }
        finally { Handlers.Table[(2, 6)] = create; }
    }

    // a reply with a serial that isn't the client's next one is refused and the client drops the connection
    [Fact]
    public void AReplyWithTheWrongSerialIsRefused()
    {
        using var game = new GameClient();
        Handler create = Handlers.Table[(2, 6)];
        Session session = null;
        Handlers.Table[(2, 6)] = (s, req, reply) =>
        {
            session = s;
            // Drains the normal reply so the handler sends nothing but the message built below.
            reply.ReadAllData();
            ByteArrayBuffer wrong = new ByteArrayBuffer();
            wrong.WriteByte(2); wrong.WriteByte(6);
            // Serial 1000 is not the client's next serial, which makes the client refuse the
            // reply.
            wrong.WriteInt(1000);
            wrong.WriteByte(0); wrong.WriteStringByByte("tester"); wrong.WriteByte(1);
            s.Send(wrong.ReadAllData());
        };
        try
        {
            game.LogIn("tester");
            // Waits both for the client's refusal in its log and for the server account losing its
            // session.
            game.Until(_ => game.Log().Contains("PreUnPackProc fail 2 2_6") && session.Account.Session == null, "002_006 refused, the connection closed");
            Assert.Equal("", game.Get("PlayerData", "Nick") ?? "");
            // With no session left, a push to the account returns false.
            Assert.False(game.Server.Push(session.Account.GUID, 1, 101, new byte[0]));
        }
        finally { Handlers.Table[(2, 6)] = create; }
    }

    // the server drops the connection while the client waits for the create-role answer: the client reconnects,
    // logs in again by its token and sends that request again
    [Fact]
    public void AfterADropTheClientLogsInByTokenAndResendsItsLastRequest()
    {
        using var game = new GameClient();
        Handler create = Handlers.Table[(2, 6)], relogin = Handlers.Table[(1, 2)];
        int creates = 0, relogins = 0;
        Handlers.Table[(2, 6)] = (s, req, reply) =>
        {
            // Only the first create request closes the connection unanswered; the resent one goes
            // to the real handler.
            if (++creates == 1) { reply.ReadAllData(); s.Close(); return; }
            create(s, req, reply);
        };
        Handlers.Table[(1, 2)] = (s, req, reply) => { relogins++; relogin(s, req, reply); };
        try
        {
            game.LogIn("tester");
            DateTime end = DateTime.Now.AddSeconds(20);
            while ((string)game.Get("PlayerData", "Nick") != "tester" && DateTime.Now < end) game.Wait(0.2f);
            Assert.Equal("tester", game.Get("PlayerData", "Nick"));
            Assert.Equal(1, relogins);
            Assert.Equal(2, creates);
        }
        finally { Handlers.Table[(2, 6)] = create; Handlers.Table[(1, 2)] = relogin; }
    }
}
