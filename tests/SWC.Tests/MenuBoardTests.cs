using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace SWC.Tests
{
	// J18-J22 through the player's menu builder, against the game-server stand-in
	public class MenuBoardTests : ServerTest
	{
		/// <summary>
		/// Read once, so every day and month this class builds comes from one moment.
		/// </summary>
		static readonly DateTime now = DateTime.Now;

		static void CameraEvent(string name) { UnityHost.Find("menu_camera").SendMessage(name); UnityHost.Frame(); }
		static string Question() { questionare q = Find<questionare>("menuMaster"); return q.view_question ? q.da_question.name : ""; }

		// the menu started again on that day of this month (by the server's date)
		void MenuOn(int day)
		{
			// Days 2, 10 and 21 exist in every month, so this never overflows.
			persist.server.server_dateTime = new DateTime(now.Year, now.Month, day, 12, 0, 0);
			UnityHost.LoadScene("1_MENU");
			UnityHost.Run(1f);
		}

		static GameServer.Score Score(int user, string hall, string type, int monthsAgo, double score)
		{
			// AddMonths crosses years: one month before January gives December of the year before.
			return new GameServer.Score { hall = hall, type = type, month = now.AddMonths(-monthsAgo).ToString("yyyy-MM"), user_id = user, score = score };
		}

		// the login window, then the profile table's continue into the room
		void LogInAndEnter(string mail)
		{
			LogIn(mail);
			UnityHost.Run(1f);
			Click("profile_continue");
		}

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

		// a match score sent from the range (scoreWriter, set_scores) for that player, hall and game mode
		void SendScore(int player, string hall, string gamemode, float score)
		{
			scoreWriter sw = Make<scoreWriter>("range");
			// Disabled, so its own updates stay out of the way; scoreWriter only reads GM.persist.
			sw.GM = Make<gamemaster>("range", sw.gameObject);
			sw.GM.enabled = false;
			sw.GM.persist = persist;
			// These are what AssembleMeJSON sends as user_id, command (the hall) and type.
			persist.savefile.PLAYER_ID = player;
			persist.level.dvorana = hall;
			persist.level.gamemode = gamemode;
			// Counted before sending, so the wait below needs a new "server says" line. A failed
			// connection logs none, so it makes the assert fail.
			int said = Said();
			sw.StartCoroutine(sw.WriteScore(score));
			Assert.True(UnityHost.RunUntil(() => Said() > said, 5));
		}

		static int Said() { lock (UnityHost.Log) return UnityHost.Log.Count(e => e.message.StartsWith("server says")); }

		// J26 -> J18: scores sent from the range come back on the results board after login, best first with the
		// player's own row ahead; its buttons show the monthly final, the top 100 (dragged by its slider), the
		// special lists and back; on a special final day the special final; with the server down the offline panel
		[Fact]
		public void ResultsBoardListsTheScoresSentAndGoesOfflineWithoutTheServer()
		{
			BootToMenu();
			MenuOn(10);
			string[] names = { "Ana", "Ben", "Eva", "Ivo", "Jan", "Kai", "Leo", "Mia", "Ola", "Pia", "Rok", "Tea" };
			int[] ids = names.Select(n => CreateAccount(n, "HR")).ToArray();
			// Scores run 90 to 101 in name order, so Eva (92) ranks 10th of 12.
			for (int i = 0; i < names.Length; i++) SendScore(ids[i], "monthly", "qualify", 90 + i);
			SendScore(ids[1], "monthly", "finale", 100.4f);
			SendScore(ids[2], "special", "qualify", 99.5f);
			SendScore(ids[0], "special", "qualify", 98f);

			LogInAndEnter("Eva@example.com");
			LCD_leaderboard lcd = Find<LCD_leaderboard>("results_board");
			tour_three_LCD three = lcd.tour_THREE_LCD;
			Assert.True(UnityHost.RunUntil(() => lcd.board_status, 5));
			// The player's own row comes first, then the twelve scores.
			Assert.Equal(13, lcd.LEADERBOARD.MQ_board.Length);
			Assert.Equal(("Eva", "92.0", "10. "), (three.name_p.text, three.score_p.text, three.rank_p.text));
			Assert.Equal("Tea\nRok\nAna\n", three.name_s.text);
			Assert.False(UnityHost.Find("results_mon_fin").activeInHierarchy);

			Click("trigger_to_results");
			CameraEvent("LCD_leaderboard_SHOW");
			Click("results_top100");
			tour_hundred_LCD hundred = lcd.tour_HUNDRED_LCD;
			Assert.True(hundred.gameObject.activeSelf);
			// The top-100 page lists the twelve names without the own row.
			Assert.Equal(12, hundred.name_s.text.Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
			Assert.Contains("<Eva>", hundred.name_s.text);
			UnityHost.Drag(UnityHost.Find("results_hundred_slider"), 0, 100, 0.5f);	// 100 of 800 pixels up: the list 4 x 0.125 up
			Assert.Equal(0.5f, hundred.name_s.transform.localPosition.y, 2);
			Click("results_mon_fin");
			Assert.Equal(("not participated", "Ben\n"), (three.name_p.text, three.name_s.text));
			Assert.StartsWith("(F)", three.naslov.text);
			Click("results_top100");
			Assert.StartsWith("(F)", hundred.naslov.text);
			Click("results_jalrato_qual");
			Assert.Equal(("Eva", "<color=yellow>Eva</color>\nAna\n"), (three.name_p.text, three.name_s.text));
			Click("results_jalrato_fin");
			Assert.Equal("SQ", lcd.looking_at);
			Click("results_back");
			Assert.Equal(("MQ", "Tea\nRok\nAna\n"), (lcd.looking_at, three.name_s.text));

			persist.server.server_dateTime = new DateTime(now.Year, now.Month, 21);
			SendScore(ids[2], "special", "finale", 101f);
			MenuOn(21);
			Click("profile_continue");
			lcd = Find<LCD_leaderboard>("results_board");
			Assert.True(UnityHost.RunUntil(() => lcd.board_status, 5));
			CameraEvent("LCD_leaderboard_SHOW");
			Click("results_jalrato_fin");
			Assert.Equal(("SF", "(F) Finale - special tournament", "Eva\n", "101.0"),
				(lcd.looking_at, lcd.tour_THREE_LCD.naslov.text, lcd.tour_THREE_LCD.name_s.text, lcd.tour_THREE_LCD.score_p.text));

			// Stopping the server and booting again makes the menu start with no server to reach.
			server.Stop();
			UnityHost.LoadScene("0_BOOT");
			Assert.True(UnityHost.RunUntil(() => UnityHost.CurrentScene == "1_MENU", 10));
			UnityHost.Run(1f);
			Click("profile_continue");
			lcd = Find<LCD_leaderboard>("results_board");
			Assert.True(lcd.tour_OFFLINE_LCD.gameObject.activeSelf);
			Assert.Equal("Log in to see the results.", lcd.tour_OFFLINE_LCD.main_message.text);
			Assert.False(lcd.tour_THREE_LCD.gameObject.activeSelf || lcd.board_status);
		}

		// J19: not logged in, the monthly tournament asks to go online; logged in, it opens the qualification (the
		// month bar shows the month gone), keeps the final closed, asks for pellets, and with enough loads the hall
		[Fact]
		public void MonthlyTournamentOpensTheQualificationAndLoadsWithEnoughPellets()
		{
			Seed(1, 5, 10, now.AddMonths(1));
			BootToMenu();
			MenuOn(10);
			Ask("Continue");
			CameraEvent("ZoomFALSE");
			Click("trigger_monthly");
			Assert.Equal("server_offline_play", Question());
			Ask("OK");

			LogInAndEnter("ivana@example.com");
			UnityHost.Run(1f);
			Click("choose_first_rifle");
			CameraEvent("ZoomFALSE");
			Click("trigger_monthly");
			UnityHost.Run(1.5f);
			tourOperator op = Find<tourOperator>("monthly_tournament");
			Assert.Equal("qualify", persist.level.gamemode);
			Assert.True(op.qualify_collider.enabled && !op.finale_collider.enabled);
			// Day 10 of a 30-day month fills the bar to 10/30, about 0.333.
			Assert.Equal(10f / DateTime.DaysInMonth(now.Year, now.Month), op.pBar.bar.localScale.x, 3);
			Assert.Equal("01." + now.Month + "." + now.Year + " - " + DateTime.DaysInMonth(now.Year, now.Month) + "." + now.Month + "." + now.Year, op.monthly_date_text.text);
			// In a 30-day month, on day 10, this reads 20 more days.
			Assert.Equal("Final open for [" + (DateTime.DaysInMonth(now.Year, now.Month) - 10) + "] more days", op.tourInfo.text);

			CameraEvent("ZoomTRUE");
			Click("trigger_button_finale");
			Click("trigger_button_qualify");
			Assert.Equal("missing_pellets", Question());
			Ask("OK");
			Assert.NotEqual("2_SHOOT", persist.level.LEVEL);
			persist.savefile.PLAYER_PELLETS = 40;
			Click("trigger_button_qualify");
			Assert.Equal("2_SHOOT", persist.level.LEVEL);
			Assert.Equal("to_play_hall", Find<Animator>("menu_camera").lastTrigger);
			CameraEvent("StartLoadingPracticeLevel");
			UnityHost.Run(0.5f);
			Assert.True(UnityHost.Logged("3_LOAD"));
		}

		// the monthly tournament's check_pass on the first two days of a month, for last month's final: code 0 (no
		// qualification score) opens the qualification, 1 the final (codes 2 and 3 take code 0's branch)
		[Theory]
		[InlineData(0, "qualify")]
		[InlineData(1, "finale")]
		public void CheckPassCodeOpensTheQualificationOrTheFinal(int code, string gamemode)
		{
			GameServer.Score[] scores = {
				Score(2, "monthly", "qualify", 1, 104), Score(3, "monthly", "qualify", 1, 103), Score(4, "monthly", "qualify", 1, 102),
				Score(1, "monthly", "qualify", 1, 105) };
			// For code 0, player 1's own score is left out, so check_pass finds none. For code 1,
			// it is included, and player 1 leads on 105.
			Seed(1, 40, 10, now.AddMonths(1), scores.Take(code == 0 ? 3 : 4).ToArray());
			BootToMenu();
			MenuOn(2);
			LogInAndEnter("ivana@example.com");
			UnityHost.Run(1f);
			CameraEvent("ZoomFALSE");
			Click("trigger_monthly");
			Assert.True(UnityHost.RunUntil(() => UnityHost.Logged("tourOperator] " + (gamemode == "finale" ? "we have passed" : "no finale date")), 5));
			Assert.Equal(gamemode, persist.level.gamemode);
			Assert.Equal(gamemode == "finale", Find<tourOperator>("monthly_tournament").finale_collider.enabled);
		}

		// J20: on a qualification day the special tournament opens with its calendar, and sign-in loads the hall; on
		// a final day sign-in checks the pass online: qualified, the final loads
		[Fact]
		public void SpecialTournamentSignsInToQualificationAndToTheFinalWithAPass()
		{
			Seed(1, 40, 10, now.AddMonths(1), Score(1, "special", "qualify", 0, 99));
			BootToMenu();
			MenuOn(10);
			LogInAndEnter("ivana@example.com");
			UnityHost.Run(1f);
			CameraEvent("ZoomFALSE");
			Click("trigger_special");
			UnityHost.Run(1.5f);
			specialTour_composition sp = Find<specialTour_composition>("special_tournament");
			Assert.Equal(("qualify", "open"), (sp.tournament_mode, sp.ani.lastTrigger));
			Assert.Equal("<color=cyan>" + now.Month + "</color>", sp.month_indicator[now.Month - 1].indicator_text.text);
			Assert.Equal("Qualification Available", sp.jalratoBAR.bar_mark.button_text.text);
			Click("special_back");
			Assert.Equal("close", sp.ani.lastTrigger);
			Click("trigger_special");
			UnityHost.Run(1.5f);
			Click("special_sign_in");
			Assert.Equal(("2_SHOOT", "qualify", "to_play_hall"), (persist.level.LEVEL, persist.level.gamemode, Find<Animator>("menu_camera").lastTrigger));

			MenuOn(21);
			Click("profile_continue");
			CameraEvent("ZoomFALSE");
			Click("trigger_special");
			UnityHost.Run(1.5f);
			sp = Find<specialTour_composition>("special_tournament");
			Assert.Equal("finale", sp.tournament_mode);
			// Cleared so the wait below sees the final being loaded, not the earlier
			// qualification.
			persist.level.LEVEL = "";
			Click("special_sign_in");
			Assert.True(UnityHost.RunUntil(() => persist.level.LEVEL == "2_SHOOT", 5));
			Assert.Equal(("finale", "Qualification passed"), (persist.level.gamemode, Find<questionare>("menuMaster").question[14].ask));
		}

		// the special tournament's calendar: month before or after, a day before and one in the qualification, a
		// final day, and the day after the final
		[Theory]
		[InlineData(5, 10, "Tournament NOT Available", false, false)]
		[InlineData(7, 10, "Tournament NOT Available", false, false)]
		[InlineData(6, 4, "Qualification Not Available", false, false)]
		[InlineData(6, 5, "Qualification Available", true, false)]
		[InlineData(6, 20, "Finale Available", false, true)]
		[InlineData(6, 23, "Tournament is over", false, false)]
		public void CalendarTellsTheTournamentDayByMonthAndDay(int month, int day, string button, bool tourDay, bool finaleDay)
		{
			BootToMenu();
			specialTour_BAR bar = Find<specialTour_BAR>("special_bar");
			// The rows probe around these bounds. Months 5 and 7 lie outside June, and day 4 is
			// the day before start_day 5.
			bar.tourinfo = new tinfo { month = 6, start_day = 5, end_day = 20, finale_days = 3, year = 2026 };
			bar.my_month = month;
			bar.my_day = day;
			bar.CheckWritePassability("test");
			Assert.Equal((button, tourDay, finaleDay), (bar.bar_mark.button_text.text, bar.tour_day_ok, bar.finale_day_ok));
		}

		// the special tournament's calendar: a qualification that ends on the month's last day marks its end on that day
		[Fact]
		public void CalendarMarksAQualificationEndingOnTheMonthsLastDay()
		{
			BootToMenu();
			specialTour_composition sp = Find<specialTour_composition>("special_tournament");
			tour_elementos tour = sp.tour[sp.actual_tournament];
			int last = DateTime.DaysInMonth(tour.year, tour.month);
			tour.end_day = last;
			sp.jalratoBAR.AssembleTourData();
			Assert.True(UnityHost.RunUntil(() => sp.jalratoBAR.is_setup, 1));
			barmarks marks = sp.jalratoBAR.bar_mark;
			// For a 31-day month, last is 31 and its bar is day_bars[30].
			Assert.Equal(tour.month + "/" + last + "/" + tour.year + "\nqualify end", marks.e_text.text);
			Assert.Equal(sp.jalratoBAR.day_bars[last - 1].transform.localPosition.x - marks.e_offset, marks.endmark.transform.localPosition.x, 3);
		}

		// J21: the world rankings book pages through a category (no empty page after the last), switches category
		// to its first page, shows the detail page, and leaves through the camera rail
		[Fact]
		public void RankingsBookPagesCategoriesAndLeaves()
		{
			BootToMenu();
			ranglistaMonitor rm = Find<ranglistaMonitor>("rankings");
			Assert.Equal(("0-10 / 20", "Ivan Horvat"), (rm.watchingInfoText.text, rm.monitorBar[0].NAME.text));
			// The second press at the last page stays there, so a single press back returns to the
			// first page.
			Click("rankings_go_next");
			Click("rankings_go_next");
			Assert.Equal(("10-20 / 20", "Luka Kranjc", "Hugo Meier"), (rm.watchingInfoText.text, rm.monitorBar[0].NAME.text, rm.monitorBar[9].NAME.text));
			Click("rankings_go_back");
			Assert.Equal("0-10 / 20", rm.watchingInfoText.text);
			Click("rankings_go_next");
			Click("rankings_category_1");
			Assert.Equal(("0-3 / 3", "Ana Kovac", "( 1 )", "[ CRO ]"), (rm.watchingInfoText.text, rm.monitorBar[0].NAME.text, rm.monitorBar[0].RANK.text, rm.monitorBar[0].NATION.text));
			Click("rankings_showRanks");
			Assert.True(UnityHost.Find("book_rankings_detail").activeSelf && !UnityHost.Find("book_federations_detail").activeSelf);
			Click("rankings_exit_book");
			UnityHost.Run(1.5f);
			Assert.Equal((2, false), (rm.CAM_CHANGER.camPozition, rm.CAM_CHANGER.amZoomed));
		}

		// J22: the federations book pages, a row's link asks to connect and opens the federation's page
		[Fact]
		public void FederationsBookPagesAndOpensALink()
		{
			BootToMenu();
			saveziMonitor sm = Find<saveziMonitor>("federations");
			Assert.Equal("0-10 / 12", sm.watchingInfoText.text);
			Click("federations_go_next");
			Click("federations_go_next");
			// Twelve federations at ten a page leave two rows on the last page, so index 1 is its
			// last row.
			Assert.Equal(("10-12 / 12", "USA Shooting"), (sm.watchingInfoText.text, sm.monitorBar[1].NAME.text));
			Click("federation_2_link");
			Assert.Equal("connect_to_web", Question());
			Assert.True(UnityHost.ScreenShows("USA Shooting\nhttps://www.usashooting.org"));
			Ask("OK");
			Assert.Equal(new[] { "https://www.usashooting.org" }, UnityHost.OpenedURLs);
			Click("federations_showSavez");
			Assert.True(UnityHost.Find("book_federations_detail").activeSelf);
		}
	}
}
