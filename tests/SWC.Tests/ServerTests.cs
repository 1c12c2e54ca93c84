using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace SWC.Tests
{
	public class ServerTests : ServerTest
	{
		// J1: the boot's server check finds the server: its info on persist.server, online, the server's date taken
		[Fact]
		public void BootFindsTheServerOnlineWithItsInfoAndDate()
		{
			serverCheck sc = Boot();
			Assert.True(persist.server.is_online);
			Assert.Equal(server.Version, persist.server.server_gameVersion);
			Assert.False(string.IsNullOrEmpty(persist.server.name));
			Assert.InRange((persist.server.server_dateTime - DateTime.Now).TotalMinutes, -1, 1);
			Assert.Equal("ONLINE mode", sc.board_title.text);
			Assert.True(sc.status_info_gui.ledlamp_green.activeSelf);
			Assert.True(sc.version_info_gui.ledlamp_green.activeSelf);
		}

		// J1: nothing answering, or a server of another version: the game starts offline and says why
		[Theory]
		[InlineData(false, "1.4.6", "couldn't connect to host")]
		[InlineData(true, "1.4.5", "server and game versions mismatch!")]
		public void WithoutAServerOfItsVersionTheGameStartsOffline(bool serverUp, string gameVersion, string reason)
		{
			if (!serverUp) persist.server.serverURL = "http://localhost:" + FreePort() + "/swc";
			persist.server.gameVersion = gameVersion;
			serverCheck sc = Boot();
			Assert.False(persist.server.is_online);
			Assert.Equal("OFFLINE mode", sc.board_title.text);
			Assert.Contains(reason, sc.board_text.text);
			Assert.True(sc.status_info_gui.ledlamp_red.activeSelf);
		}

		// J4, J5: an account registered in the account window, then, after a new start, a wrong password refused
		// with the server's FAIL and the right one logging in with the profile kept on the server
		[Fact]
		public void AnAccountIsCreatedThenLoggedIntoAndAWrongPasswordIsRefused()
		{
			Boot();
			Menu m = BuildMenu();
			m.pet.name_text.text = "Ivana";
			m.pet.country_text.text = "HR";
			m.pet.name_is_ok = m.pet.country_ok = true;
			persist.savefile.HAS_TOURNAMENT = base_savefile.TournamentStatus.Given;
			m.mum.comm_CREATE_NEW();
			UnityHost.Type(0, "ivana@example.com");
			UnityHost.Type(1, "secret");
			UnityHost.Type(2, "secret");
			Assert.True(UnityHost.Press("Continue"));
			Assert.True(UnityHost.RunUntil(() => persist.server.user_logged_in, 5));
			Assert.Equal("SUCCESS", m.mum.message_title);
			int id = persist.savefile.PLAYER_ID;
			Assert.True(id > 0);

			persist.savefile = new base_savefile();
			persist.server.logged_as_user = string.Empty;
			persist.server.user_logged_in = false;
			m.mum.comm_USE_EXISTING();
			UnityHost.Type(0, "ivana@example.com");
			UnityHost.Type(1, "wrong");
			Assert.True(UnityHost.Press("Login"));
			Assert.True(UnityHost.RunUntil(() => m.mum.message_title == "FAIL", 5));
			UnityHost.Frame();
			Assert.True(UnityHost.ScreenShows("wrong e-mail or password"));
			Assert.False(persist.server.user_logged_in);

			Assert.True(UnityHost.Press("Back"));
			UnityHost.Type(1, "secret");
			Assert.True(UnityHost.Press("Login"));
			Assert.True(UnityHost.RunUntil(() => persist.server.user_logged_in, 5));
			Assert.Equal(id, persist.savefile.PLAYER_ID);
			Assert.Equal("Ivana", persist.savefile.PLAYER_NAME);
			Assert.Equal("HR", persist.savefile.PLAYER_COUNTRY);
			Assert.Equal("ivana@example.com", persist.server.logged_as_user);
		}

		// J26 -> J18: match scores sent from the range (scoreWriter) come back on the results board, best first,
		// the asking player's own row ahead of the list ("null" where the player has no score)
		[Fact]
		public void ScoresSentFromTheRangeComeBackOnTheResultsBoard()
		{
			Boot();
			int ana = CreateAccount("Ana", "HR"), ben = CreateAccount("Ben", "DE"), eva = CreateAccount("Eva", "SI");
			scoreWriter sw = Make<scoreWriter>("range");
			sw.GM = Make<gamemaster>("range", sw.gameObject);
			sw.GM.enabled = false;
			sw.GM.persist = persist;
			persist.level.dvorana = "monthly";
			WriteScore(sw, ana, "qualify", 97.5f);
			WriteScore(sw, ben, "qualify", 101.2f);
			WriteScore(sw, eva, "qualify", 99f);
			WriteScore(sw, ben, "finale", 100.4f);

			Menu m = BuildMenu();
			persist.savefile.PLAYER_ID = eva;
			m.mm.score_check.CheckForScores();
			Assert.True(UnityHost.RunUntil(() => m.lcd.board_status, 5));
			_leaderboard_data board = m.lcd.LEADERBOARD;
			Assert.Equal(new[] { "Eva", "Ben", "Eva", "Ana" }, board.MQ_board.Select(r => r.name));
			Assert.Equal(new[] { "99.0", "101.2", "99.0", "97.5" }, board.MQ_board.Select(r => r.score));
			Assert.Equal(new[] { 2, 1, 2, 3 }, board.MQ_board.Select(r => r.rank));
			Assert.Equal(new[] { "null", "100.4" }, board.MF_board.Select(r => r.score));
			Assert.Equal("Ben", board.MF_board[1].name);
			Assert.Equal("Eva", m.lcd.tour_THREE_LCD.name_p.text);
			Assert.Equal("2. ", m.lcd.tour_THREE_LCD.rank_p.text);
		}

		void WriteScore(scoreWriter sw, int player, string gamemode, float score)
		{
			int said = Said();
			persist.savefile.PLAYER_ID = player;
			persist.level.gamemode = gamemode;
			sw.StartCoroutine(sw.WriteScore(score));
			Assert.True(UnityHost.RunUntil(() => Said() > said, 5));
		}

		static int Said() { lock (UnityHost.Log) return UnityHost.Log.Count(e => e.message.StartsWith("server says")); }

		// an account made with the game's own request, as the account window sends it
		int CreateAccount(string name, string country)
		{
			base_savefile sf = new base_savefile { PLAYER_NAME = name, PLAYER_COUNTRY = country, PLAYER_MAIL = name + "@example.com", PLAYER_PASS = "secret" };
			WWWForm form = new WWWForm();
			form.AddField("UNITY_json", persist.prase.ComposeUserManagementJSON(persist.server, sf, "create"));
			WWW w = new WWW(persist.server.serverURL + persist.server.GetMePath("account"), form);
			UnityHost.RunUntil(() => w.isDone, 5);
			return int.Parse(persist.prase.DecomposeUserCreate(w.text)[2]);
		}
	}
}
