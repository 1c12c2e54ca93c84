/*
 * Checks the gamemaster's rules for pellets, game types, the match timer, rank messages and
 * achievements on a loaded range scene. For each test, the constructor first puts a
 * practice/training hall into "2_SHOOT". Each test then sets savefile or gamemaster fields and
 * calls the method under test. Save state is shared through persistence.instance, so one call's
 * results are read by the next.
 */
using UnityEngine;
using Xunit;

namespace SWC.Tests
{
	// the rules the range rests on, on the gamemaster of the built range
	public class RangeRuleTests : RangeTest
	{
		public RangeRuleTests()
		{
			Hall("practice", "training");
			UnityHost.LoadScene("2_SHOOT");
			// The scene runs briefly so that its gamemaster exists before GM looks it up by tag.
			UnityHost.Run(1.5f);
		}

		/// <summary>
		/// The daily pellets are spent first and the rest comes from the player's own. In the
		/// second row, 15 daily cover part of the 20 taken, so the player's 30 lose 5 and end at
		/// 25. In the third row, taking 30 from 10+15 leaves both at 0.
		/// </summary>
		[Theory]
		[InlineData(30, 50, 20, 30, 30)]
		[InlineData(30, 15, 20, 25, 0)]
		[InlineData(10, 15, 30, 0, 0)]
		[InlineData(40, 0, 15, 25, 0)]
		[InlineData(10, 0, 15, 0, 0)]
		public void PelletsAreTakenFromTheDailyOnesFirst(int player, int daily, int take, int playerAfter, int dailyAfter)
		{
			Persist.savefile.PLAYER_PELLETS = player;
			Persist.savefile.DAILY_PELLETS = daily;
			GM.TakePelletMechanism(take);
			Assert.Equal(playerAfter, Persist.savefile.PLAYER_PELLETS);
			Assert.Equal(dailyAfter, Persist.savefile.DAILY_PELLETS);
		}

		[Fact]
		public void GameTypesSetTheirTimesAndPelletTaking()
		{
			GM.SetGameType("warmup");
			Assert.Equal((2, true, 5, 0), (GM.GAMETYPE, GM.PELLETS_take, GM.MATCH_TIME_MAX.minute, GM.MATCH_TIME_MAX.second));
			GM.SetGameType("matched");
			Assert.Equal((3, true, 30, 0), (GM.GAMETYPE, GM.PELLETS_take, GM.MATCH_TIME_MAX.minute, GM.MATCH_TIME_MAX.second));
			GM.SetGameType("practice");
			Assert.Equal((1, false, 0, 0), (GM.GAMETYPE, GM.PELLETS_take, GM.MATCH_TIME_MAX.minute, GM.MATCH_TIME_MAX.second));
			TaskData task = ScriptableObject.CreateInstance<TaskData>();
			// The task's allowed seconds become the match time unnormalized: 420 s gives 6 min 60
			// s, not 7:00, and 90 s gives 1:30.
			foreach ((float allowed, int minute, int second) in new[] { (420f, 6, 60), (90f, 1, 30) })
			{
				task.allowedTime = allowed;
				GM.StartTask(task);
				Assert.Equal((4, false, minute, second), (GM.GAMETYPE, GM.PELLETS_take, GM.MATCH_TIME_MAX.minute, GM.MATCH_TIME_MAX.second));
			}
		}

		[Fact]
		public void MatchBoardEndsItsTimeAfterTheMatchTime()
		{
			match_timeBoard board = GM.match_board;
			// The (6, 60) case shows that a seconds value above 59 still adds in full. The
			// one-second tolerance covers the clock moving between Startup and the read.
			foreach ((int minute, int second) in new[] { (30, 0), (6, 60) })
			{
				GM.MATCH_TIME_MAX.minute = minute;
				GM.MATCH_TIME_MAX.second = second;
				board.Startup(false);
				Assert.Equal(board.time_started.AddMinutes(minute).AddSeconds(second), board.time_max, System.TimeSpan.FromSeconds(1));
			}
		}

		[Fact]
		public void RankMessageFollowsThePlayerLevelScores()
		{
			LitJson.JsonData t = SWC_LangSet.instance.Current["TaskUpdate"];
			Assert.Equal(string.Format(t["excScore"].ToString(), "195.0"), GM.GetMeScoredRankMessage(195f));
			Assert.Equal(string.Format(t["vgoodScore"].ToString(), "180.5"), GM.GetMeScoredRankMessage(180.5f));
			Assert.Equal(string.Format(t["goodScore"].ToString(), "150.0"), GM.GetMeScoredRankMessage(150f));
			Assert.Equal(string.Format(t["stdScore"].ToString(), "149.9"), GM.GetMeScoredRankMessage(149.9f));
		}

		[Fact]
		public void AchievementsRaiseTheLevelOneStepWhenTheScoreIsReached()
		{
			notifyGUI_bar bar = GM.GetComponent<notifyGUI_bar>();
			// The level rises by only one step per check. 196 lifts level 1 only to 2, then 174
			// misses and 175 reaches 3. The final level 4 must survive a fresh load, and "level 4"
			// must appear in the shown or queued messages.
			Persist.savefile.PLAYER_LEVEL = 1;
			Persist.CheckAchievements(149f, bar);
			Assert.Equal(1, Persist.savefile.PLAYER_LEVEL);
			Persist.CheckAchievements(196f, bar);
			Assert.Equal(2, Persist.savefile.PLAYER_LEVEL);
			Persist.CheckAchievements(174f, bar);
			Assert.Equal(2, Persist.savefile.PLAYER_LEVEL);
			Persist.CheckAchievements(175f, bar);
			Assert.Equal(3, Persist.savefile.PLAYER_LEVEL);
			Persist.CheckAchievements(195f, bar);
			Assert.Equal(4, Persist.savefile.PLAYER_LEVEL);
			Persist.CheckAchievements(200f, bar);
			Assert.Equal(4, Persist.savefile.PLAYER_LEVEL);
			base_savefile saved = new base_savefile();
			saved.LoadGAMESTUFF();
			Assert.Equal(4, saved.PLAYER_LEVEL);
			Assert.Contains("level 4", bar.message_shown.txt + string.Join("|", bar.messageStream.ConvertAll(m => m.txt)));
		}
	}
}
