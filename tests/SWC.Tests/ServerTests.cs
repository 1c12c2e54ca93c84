using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace SWC.Tests
{
	public class ServerTests : ServerTest
	{
		// J26 -> J18: match scores sent from the range (scoreWriter) come back on the results board, best first,
		// the asking player's own row ahead of the list ("null" where the player has no score)
		[Fact]
		public void ScoresSentFromTheRangeComeBackOnTheResultsBoard()
		{
			BootToMenu();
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

			LCD_leaderboard lcd = Find<LCD_leaderboard>("results_board");
			persist.savefile.PLAYER_ID = eva;
			Find<scoreCheck>("menuMaster").CheckForScores();
			Assert.True(UnityHost.RunUntil(() => lcd.board_status, 5));
			_leaderboard_data board = lcd.LEADERBOARD;
			Assert.Equal(new[] { "Eva", "Ben", "Eva", "Ana" }, board.MQ_board.Select(r => r.name));
			Assert.Equal(new[] { "99.0", "101.2", "99.0", "97.5" }, board.MQ_board.Select(r => r.score));
			Assert.Equal(new[] { 2, 1, 2, 3 }, board.MQ_board.Select(r => r.rank));
			Assert.Equal(new[] { "null", "100.4" }, board.MF_board.Select(r => r.score));
			Assert.Equal("Ben", board.MF_board[1].name);
			Assert.Equal("Eva", lcd.tour_THREE_LCD.name_p.text);
			Assert.Equal("2. ", lcd.tour_THREE_LCD.rank_p.text);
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
