using System;
using Store;
using UnityEngine;
using Xunit;

namespace SWC.Tests
{
	// J11-J17 and J35 through the player's menu builder, against the game-server and store stand-ins
	public class MenuRoomTests : ServerTest
	{
		/// <summary>
		/// Product ids that AppStore.SetPaidForTest marks paid; the tournament id also appears in
		/// the logged unpaid message.
		/// </summary>
		const string Pack500 = "com.shootingworldcup.rifle.500_pellet", Tournament = "com.shootingworldcup.rifle.tournament_participation";

		public override void Dispose()
		{
			// Clears the paid products so a product set paid in one test does not leave the store
			// answering paid in the next.
			AppStore.ClearForTest();
			base.Dispose();
		}

		/// <summary>
		/// With no time given, the words must be on screen at once, so a false result here means
		/// "not shown yet", not "never shown".
		/// </summary>
		static bool Shows(string words, float seconds = 0) { return UnityHost.RunUntil(() => UnityHost.ScreenShows(words), seconds); }

		// an event that the camera animator's clip fires on camMenuMessenger
		static void Send(string method)
		{
			UnityHost.Find("menu_camera").SendMessage(method);
			// One frame lets the messaged component act before the test asserts on it.
			UnityHost.Frame();
		}

		// the next start: the same save and servers, a new run of the game
		persistence Restart()
		{
			string url = persist.server.serverURL;
			UnityHost.Reset();
			persistence next = persistence.instance;
			next.server.serverURL = url;
			BootToMenu();
			return next;
		}

		static base_savefile Saved()
		{
			// A fresh save loaded from storage, so asserts check what was written and not only
			// what is in memory.
			base_savefile saved = new base_savefile();
			saved.LoadGAMESTUFF();
			return saved;
		}

		// J11: the navigation buttons move the camera by where it is; its clips' events show the notice the save calls for
		[Fact]
		public void CameraEventsShowTheNoticeTheSaveCallsFor()
		{
			BootToMenu();
			Animator cam = Find<Animator>("menu_camera");
			Send("SetForCustomize");
			// HAS_SET_SUIT is still unset, so the customize event opens the suit notice.
			Assert.Equal("GO_open", Find<Animator>("suit_notification").lastTrigger);
			Click("_next");
			Assert.Equal("exit", cam.lastTrigger);
			Send("SetForExit");
			// Checked without waiting: the exit clip's event shows no range hint.
			Assert.False(Shows("Tap here to go to the range"));
			Click("_back");
			Assert.Equal("customize", cam.lastTrigger);
			persist.savefile.HAS_SET_SUIT = 1;
			// With the suit set, the same event shows the rifle hint instead.
			Send("SetForCustomize");
			Assert.True(Shows("Tap a rifle to choose it.", 0.5f));
		}

		// J12: the first rifle is drawn from the three level-1 rifles, saved, and on the rack at the next start
		[Fact]
		public void FirstRifleIsALevelOneRifleKeptAtTheNextStart()
		{
			BootToMenu();
			persist.savefile.PLAYER_LEVEL = 1;	// a new profile's level (J3)
			Send("CheckGUNSstatus");
			UnityEngine.Random.InitState(0);	// the draw falls on the last of the three
			Click("choose_first_rifle");
			int gun = persist.savefile.CHOOSEN_GUN;
			gun_dat rifle = Find<gundatInfo>("gun_data").GUNS[gun];
			Assert.Equal(1, rifle.level);
			Assert.True(Shows("You got: " + rifle.name));

			persistence next = Restart();
			Assert.Equal(1, next.savefile.HAS_CHOOSEN_GUN);
			Assert.Equal(gun, next.savefile.CHOOSEN_GUN);
			Assert.True(next.savefile.PURCHASED_GUNS[gun]);
			gunMenu gm = Find<gunMenu>("gun_shop");
			// The flag stands at the chosen rifle's position; the level-1 player has the first
			// light green and the second red.
			Assert.Equal(gm.gunPositions[gun].flag_position.position, gm.flagMark.transform.position);
			Assert.True(gm.led_levels.vleha[0].grn_light.enabled);
			Assert.True(gm.led_levels.vleha[1].red_light.enabled);
		}

		// J12: a level-2 rifle is refused to a level-1 player; another level-1 rifle is taken and saved
		[Fact]
		public void RifleAboveThePlayerLevelIsRefusedAndOneAtItIsChosen()
		{
			BootToMenu();
			persist.savefile.PLAYER_LEVEL = 1;	// a new profile's level (J3)
			Send("CheckGUNSstatus");
			Click("choose_first_rifle");
			UnityHost.Find("rifle_notifier").SendMessage("Set_Level_ONE_off");
			gunMenu gm = Find<gunMenu>("gun_shop");
			// A second rifle for the test to take: 0, or 4 when the draw gave 0. Buttons are
			// numbered from 1, so rifle_2_button is index 1.
			int first = persist.savefile.CHOOSEN_GUN, other = first == 0 ? 4 : 0;

			Click("rifle_2_button");
			// The card is only chosen once the 3D preview takes clicks.
			Assert.True(UnityHost.RunUntil(() => gm.preview_3D_is_clickable, 5));
			Click("card_choose");
			Assert.True(Shows("Rifle locked"));
			Ask("OK");
			Assert.Equal(first, persist.savefile.CHOOSEN_GUN);
			Click("card_back");
			// The card must be back before another rifle button is clicked.
			Assert.True(UnityHost.RunUntil(() => !gm.guncard_is_out, 5));

			Click("rifle_" + (other + 1) + "_button");
			Assert.True(UnityHost.RunUntil(() => gm.preview_3D_is_clickable, 5));
			Click("card_choose");
			Assert.True(Shows("Take rifle"));
			Ask("OK");
			// Read from storage, so the taken rifle is proven saved.
			Assert.Equal(other, Saved().CHOOSEN_GUN);
		}

		// J13: a colour picked on the wheel (a blank placeholder: white) is saved with the suit flag and loaded at the next start
		[Fact]
		public void SuitColoursAreSavedAndLoadedAtTheNextStart()
		{
			BootToMenu();
			Send("ShowSuitColorOptions");
			// Gives the colour options time to show before the wheel is used.
			UnityHost.Run(1.5f);
			Ask("color_wheel");
			Send("HideSuitColorOptions");
			base_savefile saved = Saved();
			Assert.Equal(1, saved.HAS_SET_SUIT);
			Assert.Equal(new[] { "FFFFFF", "FFBA27" }, saved.PLAYER_COLORS);

			Restart();
			colorpickerGUI picker = Find<colorpickerGUI>("color_picker");
			Assert.Equal(Color.white, picker.color_A);
			Assert.Equal("FFBA27", picker.cHex_B);
			// The loaded hex reaches the suit's material, not only the picker's field.
			Assert.Equal(new hex_convert().HexToRGB("FFBA27"), picker.suit_B.GetComponent<Renderer>().sharedMaterial.color);
		}

		// J14: the store answers unpaid and nothing is granted; a pack set paid adds its pellets, sent and saved,
		// from the webshop and from the billing test panel alike
		[Fact]
		public void UnpaidPurchaseGrantsNothingAndAPaidPackAddsPelletsSentAndSaved()
		{
			// Starts at 40 pellets: 40 + 500 = 540, then 540 + 2250 = 2790.
			Seed(1, 40, 50, DateTime.Now);
			BootToMenu();
			LogIn();
			Click("shop_buy_500");
			// Gives the unpaid answer time to arrive before the pellets are checked.
			UnityHost.Run(0.5f);
			Assert.Equal(40, persist.savefile.PLAYER_PELLETS);

			AppStore.SetPaidForTest(Pack500);
			Click("shop_buy_500");
			// The grant arrives later, so the stored save is polled for up to 5 seconds.
			Assert.True(UnityHost.RunUntil(() => Saved().PLAYER_PELLETS == 540, 5));
			Assert.Equal(540, Kept().pellets);
			Assert.True(Shows("500 pellets added."));

			AppStore.SetPaidForTest("com.shootingworldcup.rifle.2250_pellets");
			new GameObject("billing_test").AddComponent<SWC_BillingTest>().BM = UnityHost.Find("BM");
			Ask("2250");
			Assert.True(UnityHost.RunUntil(() => Saved().PLAYER_PELLETS == 2790, 5));
			Assert.Equal(2790, Kept().pellets);
		}

		// J14: the billing test panel of "TOOLS" buys through the billing manager, which the store answers unpaid
		[Fact]
		public void BillingTestPanelBuysThroughTheManager()
		{
			Scenes.Register();
			UnityHost.LoadScene("TOOLS");
			Ask("tournament");
			Assert.True(UnityHost.Logged("purchase of " + Tournament + " is not paid"));
		}

		// J14 and the notification bar (J35): paid tournament access is granted with its pellets, the bar plays its
		// messages one after another, and the billing manager restores the access at the next start
		[Fact]
		public void PaidTournamentAccessIsGrantedAndRestoredAtTheNextStart()
		{
			BootToMenu();
			Click("shop_tour");
			Assert.Equal(base_savefile.TournamentStatus.NoAccess, persist.savefile.HAS_TOURNAMENT);

			AppStore.SetPaidForTest(Tournament);
			Click("shop_tour");
			Assert.Equal(base_savefile.TournamentStatus.Purchased, persist.savefile.HAS_TOURNAMENT);
			// The access brings 1000 pellets with it.
			Assert.Equal(1000, persist.savefile.PLAYER_PELLETS);
			Assert.True(Shows("Tournament access unlocked!"));
			// The bar shows one message at a time: the second one is not up yet, but appears
			// within 6 seconds.
			Assert.False(Shows("You can now create your online account."));
			Assert.True(Shows("You can now create your online account.", 6));
			Assert.True(Shows("1000 pellets added to your account.", 6));

			// a save without the access: only the store, which owns the product, brings it back
			persist.savefile.HAS_TOURNAMENT = base_savefile.TournamentStatus.NoAccess;
			// Written so the next start reads a save without the access.
			persist.savefile.SaveGAMESTUFF();
			Assert.Equal(base_savefile.TournamentStatus.Purchased, Restart().savefile.HAS_TOURNAMENT);
		}

		// J35: messages that come while the bar shows wait their turn: a pellet pack, tournament access and another pack,
		// bought one after another, show each of their messages, and no waiting check is left with an empty queue
		[Fact]
		public void BarShowsEachMessageOfPurchasesMadeWhileItShows()
		{
			BootToMenu();
			AppStore.SetPaidForTest(Pack500);
			AppStore.SetPaidForTest(Tournament);
			Click("shop_buy_500");
			Click("shop_tour");
			Click("shop_buy_500");
			// Each message is given 6 seconds, in the order the purchases queued them.
			foreach (string message in new[] { "500 pellets added.", "Tournament access unlocked!", "You can now create your online account.",
				"1000 pellets added to your account.", "500 pellets added." })
				Assert.True(Shows(message, 6), message);
			// Lets the bar empty its queue, then checks that no out-of-range error was logged.
			UnityHost.Run(6f);
			Assert.False(UnityHost.Logged("ArgumentOutOfRangeException"));
		}

		// J16: the shelf holds an award for each player level; an award button that the shelf shows explains it, the
		// others stay hidden
		[Fact]
		public void AwardShelfFollowsThePlayerLevel()
		{
			Seed(3, 40, 50, DateTime.Now);
			BootToMenu();
			LogIn();
			// Seeded at level 3: award 3 shows after login and award 4 stays hidden.
			Assert.True(UnityHost.RunUntil(() => UnityHost.Find("award_3").activeSelf, 3));
			Assert.False(UnityHost.Find("award_4").activeSelf);
			Send("SHOW_awardGUI");
			UnityHost.Run(1f);
			Click("award_button_4");
			// A hidden award's button explains nothing.
			Assert.False(Shows("Master shooter", 0.5f));
			Click("award_button_3");
			Assert.True(Shows("Great shooter: you reached player level 3.", 0.5f));
		}

		// J17: the ticker runs from the start; the detail board and the pellet indicator show the save, the indicator
		// only once there is a profile
		[Fact]
		public void StatsBoardAndPelletIndicatorShowTheSave()
		{
			BootToMenu();
			Assert.True(Shows("stats_ticker: elcome!!", 4));
			Send("SHOW_pelletInfo");
			// Without a profile the indicator stays hidden even when asked for.
			Assert.False(UnityHost.Find("pellet_display").activeSelf);

			base_savefile sf = persist.savefile;
			sf.HAS_SET_PROFILE = 1;
			sf.PLAYER_PELLETS = 120;
			sf.PLAYER_LEVEL = 2;
			sf.BEST_SCORE = 104.5f;
			Send("SHOW_pelletInfo");
			Assert.True(Shows("pellets: 120"));
			Send("ShowDetail_LCD_small");
			Assert.True(Shows("best_t: 104.5"));
			Assert.True(Shows("level_i: LEVEL 2"));
			Assert.True(Shows("level_t: Good"));
		}

		// J35: the console button opens and closes the console, which holds menuMaster's debug lines
		[Fact]
		public void DebugConsoleShowsTheMenuLogWhileOpen()
		{
			BootToMenu();
			const string line = "menuMaster.[menuMaster] assigning persistence to needed objects:";
			// The line is logged while booting, but the closed console does not show it.
			Assert.False(Shows(line));
			Click("console_button");
			Assert.True(Shows(line));
			Click("console_button");
			Assert.False(Shows(line));
		}
	}
}
