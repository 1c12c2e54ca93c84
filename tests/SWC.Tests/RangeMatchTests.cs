using UnityEngine;
using Xunit;

namespace SWC.Tests
{
	// J26 and J27: monthly tournament games against the game-server stand-in
	public class RangeMatchTests : RangeTest
	{
		/// <summary>
		/// Enters a monthly tournament and answers the game-type question with its second button,
		/// the real match. GAMETYPE 3 is the type SetGameType("matched") gives.
		/// </summary>
		static void RealMatch(string gamemode = "qualify")
		{
			// Set so that the tournament opens with the game-type question.
			Persist.savefile.HAS_VISITED_TOURNAMENT = 1;
			Enter("monthly", gamemode);
			Assert.Equal("game_type", Quest.da_question.name);
			Assert.True(UnityHost.Press(SWC_LangSet.instance.GetTranslationById("GAME.main game.Common.1")));
			Assert.Equal(3, GM.GAMETYPE);
		}

		// J27: a real match charges a pellet online for each shot (daily pellets first); leaving it charges the rest
		[Fact]
		public void RealMatchChargesPelletsOnlineAndLeavingChargesTheRest()
		{
			Online(40, 10);
			RealMatch();
			Shot(4f);
			Shot(4f);
			// Two shots take 2 of the 10 daily pellets, and the player's 40 stay untouched. A
			// match has 20 to spend, so 18 are left.
			Assert.Equal((40, 8), ServerPellets());
			Assert.Equal(18, GM.PELLETS_to_spend);
			Click("exit");
			Assert.Equal("quit_game", Quest.da_question.name);
			Assert.Contains(" 20 ", Quest.da_question.ask);
			Assert.True(UnityHost.Press(SWC_LangSet.instance.GetTranslationById("MENU.common words.0")));
			Assert.True(UnityHost.RunUntil(() => UnityHost.CurrentScene == "3_LOAD", 6f));
			base_savefile saved = new base_savefile();
			saved.LoadGAMESTUFF();
			// Leaving charges the 18 still to spend. The 8 daily pellets go first and 10 come from
			// the player's 40, which leaves 30 and 0.
			Assert.Equal((30, 0), (saved.PLAYER_PELLETS, saved.DAILY_PELLETS));
			Assert.Equal((30, 0), ServerPellets());
		}

		// J26: the match's twenty shots end it: finished, level checked, score sent and kept by the server
		[Fact]
		public void RealMatchEndsWithScoreSentAndAchievementsChecked()
		{
			Online(40, 0);
			RealMatch();
			// Twenty shots are the whole qualifying match, so the last one ends it.
			for (int i = 0; i < 20; i++) Shot(4f);
			float score = GM.MATCH_SCORE;
			Assert.True(GM.GAME_OVER);
			Assert.Equal("game_over", Quest.da_question.name);
			Assert.Equal(SWC_LangSet.instance.Current["TaskUpdate"]["qualGameOver"].ToString(), Quest.da_question.title);
			Assert.Equal(GM.GetMeScoredRankMessage(score), Quest.da_question.ask);
			// Gives the score request time to reach the server and its answer time to be logged.
			UnityHost.Run(0.5f);
			Assert.True(UnityHost.Logged("server says: "));
			// The score is sent with one decimal.
			Assert.True(UnityHost.Logged("\"score\":\"" + score.ToString("F1") + "\""));
			base_savefile saved = new base_savefile();
			saved.LoadGAMESTUFF();
			Assert.Equal(1, saved.TOURNAMENTS_FINISHED);
			Assert.Equal(score, saved.LAST_SCORE, 3);
			// A match raises the level by at most one step, and only if the score reaches level
			// 1's dependency.
			Assert.Equal(score >= Persist.options.player_levels[1].dependency ? 2 : 1, saved.PLAYER_LEVEL);
			// There are no daily pellets, so all twenty shots are paid from the 40.
			Assert.Equal((20, 0), ServerPellets());
		}

		// J26: a final's real match is its ten shots, in the final's time
		[Fact]
		public void FinaleMatchEndsAfterItsTenShotsInTheFinalsTime()
		{
			Online(40, 0);
			RealMatch("finale");
			Assert.Equal((int)Persist.options.finale_match_time.x, GM.MATCH_TIME_MAX.minute);
			for (int i = 0; i < 9; i++) Shot(4f);
			Assert.False(GM.GAME_OVER);
			Shot(4f);
			Assert.True(GM.GAME_OVER);
			Assert.Equal(SWC_LangSet.instance.Current["TaskUpdate"]["finGameOver"].ToString(), Quest.da_question.title);
			// Ten shots cost ten pellets: 40 - 10 = 30.
			Assert.Equal((30, 0), ServerPellets());
		}

		// J25: the number keys add no shots to a match
		[Fact]
		public void NumberKeysAddNoShotsToAMatch()
		{
			Online(40, 0);
			RealMatch();
			Shot(4f);
			float score = GM.MATCH_SCORE;
			UnityHost.Key("1");
			UnityHost.Key("6");
			UnityHost.Run(1f);
			// Still one shot made, one register entry, and 19 of the 20 pellets to spend.
			Assert.Equal((1, 1, 19), (GM.shots_made, GM.GAME_MONITOR.shotRegister.Count, GM.PELLETS_to_spend));
			Assert.Equal(score, GM.MATCH_SCORE);
		}

		// J26: a warm-up ends when its time is up
		[Fact]
		public void WarmupEndsWhenItsTimeIsUp()
		{
			Persist.savefile.HAS_VISITED_TOURNAMENT = 1;
			Enter("monthly", "qualify");
			Assert.True(UnityHost.Press(SWC_LangSet.instance.GetTranslationById("GAME.main game.Common.0")));
			// Five seconds before warmup_time.x minutes the warm-up still runs. Six more seconds
			// cross the limit.
			UnityHost.Run(Persist.options.warmup_time.x * 60 - 5);
			Assert.False(GM.GAME_OVER);
			UnityHost.Run(6f);
			Assert.True(GM.GAME_OVER);
			Assert.Equal("warmup_over", Quest.da_question.name);
		}
	}
}
