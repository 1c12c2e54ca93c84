using System;
using UnityEngine;
using Xunit;

namespace SWC.Tests
{
	// J3-J8 through the player's menu builder, against the game-server stand-in
	public class MenuTests : ServerTest
	{
		// J3: name through the keyboard, country through the selector, continue (then create_profile -> saved)
		void EnterProfile(string name)
		{
			Click("name_button");
			// Field 0 is the name field.
			UnityHost.Type(0, name);
			Ask("OK");
			Click("country_button");
			Ask("Europe");
			Ask("Croatia");
			UnityHost.Run(0.5f);
			Click("profile_continue");
		}

		/// <summary>
		/// Continue leaves the welcome, and the last OK confirms the entered profile.
		/// </summary>
		void MakeProfile(string name)
		{
			Ask("Continue");
			EnterProfile(name);
			Ask("OK");
		}

		[Fact]
		public void ProfileIsMadeFromNameAndCountryAndAShortOrLongNameIsRefused()
		{
			BootToMenu();
			Ask("Continue");
			// 2 and 15 characters are both refused, while "Ivana" (5) is accepted.
			foreach (string refused in new[] { "Iv", "Ivana Horvatova" })
			{
				Click("name_button");
				UnityHost.Type(0, refused);
				Ask("OK");
				Assert.False(Find<profileEditorTable>("profile_table").name_is_ok);
				// The continue button stays hidden while the name is refused.
				Assert.False(UnityHost.Find("profile_continue").activeSelf);
			}

			EnterProfile("Ivana");
			Assert.True(UnityHost.ScreenShows("Username: Ivana"));
			Ask("OK");
			Assert.Equal(1, persist.savefile.HAS_SET_PROFILE);
			base_savefile saved = new base_savefile();
			saved.LoadGAMESTUFF();
			Assert.Equal("Ivana", saved.PLAYER_NAME);
			// The selector's Croatia is saved as "HR".
			Assert.Equal("HR", saved.PLAYER_COUNTRY);
			Assert.Equal(1, saved.PLAYER_LEVEL);
		}

		// J3: a continent's column with a blank cell keeps the countries in the rows after it
		[Fact]
		public void CountryTableKeepsTheCountriesAfterABlankCell()
		{
			BootToMenu();
			countryInfo countries = Find<countryInfo>("countries");
			// Africa's second row is blank and its third names Kenya; an empty last row ends the table, as in Data/countries
			string rows = "";
			foreach (string africa in new[] { "Africa", "Egypt", "", "Kenya", "" })
				rows += (rows == "" ? "" : ",") + "{\"id\":\"\",\"africa\":\"" + africa + "\",\"asia\":\"\",\"europe\":\"\",\"northamerica\":\"\",\"southamerica\":\"\",\"oceania\":\"\"}";
			countries.JSONdatafile = new TextAsset("{\"CONTINENTS\":[" + rows + "]}");
			countries.GoParseJSON();
			// The blank cell is skipped, Kenya is still read, and the count is 2, not 3.
			Assert.Equal(new[] { "Egypt", "Kenya" }, countries.earth.continent[0].country.ConvertAll(c => c.name));
			Assert.Equal(2, countries.earth.continent[0].countries);
		}

		// J4 and J5: no tournament access asks to buy the game; with access the account is made on the server and
		// logged in; at the next start a wrong password gives the FAIL message and the right one (a quote and a
		// backslash in it) logs in
		[Fact]
		public void AccountIsRegisteredWithAccessAndLoggedIntoAtTheNextStart()
		{
			BootToMenu();
			MakeProfile("Ivana");
			Click("register_button");
			Assert.True(UnityHost.ScreenShows("You need tournament access"));
			Ask("Cancel");

			// Given, like Purchased, allows registering.
			persist.savefile.HAS_TOURNAMENT = base_savefile.TournamentStatus.Given;
			Click("register_button");
			UnityHost.Type(0, "ivana@example.com");
			// Fields 1 and 2 are password and repeat; the quote and backslash must survive the
			// trip to the server to log in later.
			UnityHost.Type(1, "se\"cr\\et");
			UnityHost.Type(2, "se\"cr\\et");
			Ask("Continue");
			Assert.True(UnityHost.RunUntil(() => persist.server.user_logged_in, 5));
			int id = persist.savefile.PLAYER_ID;
			Assert.True(id > 0);

			UnityHost.Reset();
			persistence next = persistence.instance;
			// The server's prefix ends in '/', and serverURL is kept without it.
			next.server.serverURL = server.Prefix.TrimEnd('/');
			BootToMenu();
			Assert.False(next.server.user_logged_in);
			Click("login_button");
			// Only the password is retyped; the e-mail field keeps its value.
			UnityHost.Type(1, "wrong");
			Ask("Login");
			Assert.True(UnityHost.RunUntil(() => UnityHost.ScreenShows("wrong e-mail or password"), 5));
			Assert.False(next.server.user_logged_in);
			Ask("Back");
			UnityHost.Type(1, "se\"cr\\et");
			Ask("Login");
			Assert.True(UnityHost.RunUntil(() => next.server.user_logged_in, 5));
			Assert.Equal(id, next.savefile.PLAYER_ID);
			Assert.Equal("ivana@example.com", next.server.logged_as_user);
			Assert.True(UnityHost.Find("award_1").activeSelf);
		}

		// J6: a day after the last award the daily pellets are topped up, sent and saved; within a day nothing
		[Theory]
		[InlineData(30, 50)]
		[InlineData(2, 10)]
		public void DailyPelletsAreToppedUpOnlyWhenADayHasPassed(int hoursAgo, int daily)
		{
			// 30 hours is past a day, so the daily pellets go from 10 to 50; 2 hours is within a
			// day, so they stay at 10.
			Seed(1, 40, 10, DateTime.Now.AddHours(-hoursAgo));
			BootToMenu();
			LogIn();
			UnityHost.Run(1f);
			Assert.Equal(daily, persist.savefile.DAILY_PELLETS);
			Assert.Equal(daily, Kept().daily_pellets);
			Assert.Equal(daily == 50, UnityHost.ScreenShows("Daily award: 50"));
		}

		// J7: ranked 5th in last month's final: the award question names the top-100 reward, which is given,
		// counted, sent and saved
		[Fact]
		public void MonthlyFinalRewardIsAskedAndGivenAtLogin()
		{
			DateTime now = DateTime.Now;
			string last = now.AddMonths(-1).ToString("yyyy-MM");
			GameServer.Score[] final = new GameServer.Score[5];
			// Scores 105 down to 101; user 1 holds the fifth, 101.
			for (int i = 0; i < 5; i++) final[i] = new GameServer.Score { hall = "monthly", type = "finale", month = last, user_id = i == 4 ? 1 : 10 + i, score = 105 - i };
			Seed(1, 40, 10, now, final);
			BootToMenu();
			// The server's date is set inside the current month before the login checks last
			// month's final.
			persist.server.server_dateTime = new DateTime(now.Year, now.Month, 10, 12, 0, 0);
			LogIn();
			Assert.True(UnityHost.RunUntil(() => UnityHost.ScreenShows("top 100 of the monthly final! You get 100 pellets"), 10));
			int pellets = persist.savefile.PLAYER_PELLETS;
			Ask("OK");
			UnityHost.Run(0.5f);
			Assert.Equal(pellets + 100, persist.savefile.PLAYER_PELLETS);
			Assert.Equal(1, persist.savefile.TOURNAMENTS_WON);
			// The server keeps last month as awarded.
			Assert.Equal(new[] { last }, Kept().awarded);
			Assert.Equal(pellets + 100, Kept().pellets);
		}

		// J8: the profile erased: save and prefs cleared, the menu starts again with no profile
		[Fact]
		public void ErasedProfileClearsTheSaveAndReloadsTheMenu()
		{
			BootToMenu();
			MakeProfile("Ivana");
			Click("erase_button");
			Assert.True(UnityHost.ScreenShows("Erase your profile"));
			Ask("OK");
			// Both the menu's reload and the removal of the save's pref key are waited for.
			Assert.True(UnityHost.RunUntil(() => UnityHost.Logged("scene loaded: 1_MENU") && !PlayerPrefs.HasKey(persist.savefile.GetSavefileName()), 5));
			UnityHost.Run(0.5f);
			// Read through persistence.instance after the reload.
			Assert.Equal(0, persistence.instance.savefile.HAS_SET_PROFILE);
			Assert.True(UnityHost.ScreenShows("Welcome, shooter"));
		}

		[Fact]
		public void AccountFieldsFollowTheMailAndPasswordRules()
		{
			BootToMenu();
			menuUserManagement mum = Find<menuUserManagement>("user_management");
			Assert.True(mum.CheckMailValidity("ivana@example.com"));
			Assert.False(mum.CheckMailValidity("ivana.example.com"));
			// Refused even though it has an '@' and a dot.
			Assert.False(mum.CheckMailValidity("i@e.hr"));
			Assert.True(mum.CheckPassValidity("secret", "secret"));
			Assert.False(mum.CheckPassValidity("secret", "secreT"));
			// Matching passwords are still refused when they are this short.
			Assert.False(mum.CheckPassValidity("abc", "abc"));
		}
	}
}
