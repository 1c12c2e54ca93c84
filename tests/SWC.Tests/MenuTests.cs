using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

namespace SWC.Tests
{
	// J3-J8 through the player's menu builder, against the game-server stand-in
	public class MenuTests : ServerTest
	{
		static void Click(string name) { UnityHost.Click(UnityHost.Find(name)); }

		static void Ask(string words) { Assert.True(UnityHost.Press(words), "no button: " + words); }

		// J3: name through the keyboard, country through the selector, continue, create_profile -> saved
		void MakeProfile(string name)
		{
			Ask("Continue");
			Click("name_button");
			UnityHost.Type(0, name);
			Ask("OK");
			Click("country_button");
			Ask("Europe");
			Ask("Croatia");
			UnityHost.Run(0.5f);
			Click("profile_continue");
			Ask("OK");
		}

		[Fact]
		public void ProfileIsMadeFromNameAndCountryAndAShortNameIsRefused()
		{
			BootToMenu();
			Ask("Continue");
			Click("name_button");
			UnityHost.Type(0, "Iv");
			Ask("OK");
			Assert.False(Find<profileEditorTable>("profile_table").name_is_ok);
			Assert.False(UnityHost.Find("profile_continue").activeSelf);

			Click("name_button");
			UnityHost.Type(0, "Ivana");
			Ask("OK");
			Click("country_button");
			Ask("Europe");
			Ask("Croatia");
			UnityHost.Run(0.5f);
			Click("profile_continue");
			Assert.True(UnityHost.ScreenShows("Username: Ivana"));
			Ask("OK");
			Assert.Equal(1, persist.savefile.HAS_SET_PROFILE);
			base_savefile saved = new base_savefile();
			saved.LoadGAMESTUFF();
			Assert.Equal("Ivana", saved.PLAYER_NAME);
			Assert.Equal("HR", saved.PLAYER_COUNTRY);
			Assert.Equal(1, saved.PLAYER_LEVEL);
		}

		// J4 and J5: no tournament access asks to buy the game; with access the account is made on the server and
		// logged in; at the next start a wrong password gives the FAIL message and the right one logs in
		[Fact]
		public void AccountIsRegisteredWithAccessAndLoggedIntoAtTheNextStart()
		{
			BootToMenu();
			MakeProfile("Ivana");
			Click("register_button");
			Assert.True(UnityHost.ScreenShows("You need tournament access"));
			Ask("Cancel");

			persist.savefile.HAS_TOURNAMENT = base_savefile.TournamentStatus.Given;
			Click("register_button");
			UnityHost.Type(0, "ivana@example.com");
			UnityHost.Type(1, "secret");
			UnityHost.Type(2, "secret");
			Ask("Continue");
			Assert.True(UnityHost.RunUntil(() => persist.server.user_logged_in, 5));
			int id = persist.savefile.PLAYER_ID;
			Assert.True(id > 0);

			UnityHost.Reset();
			persistence next = persistence.instance;
			next.server.serverURL = server.Prefix.TrimEnd('/');
			BootToMenu();
			Assert.False(next.server.user_logged_in);
			Click("login_button");
			UnityHost.Type(1, "wrong");
			Ask("Login");
			Assert.True(UnityHost.RunUntil(() => UnityHost.ScreenShows("wrong e-mail or password"), 5));
			Assert.False(next.server.user_logged_in);
			Ask("OK");
			UnityHost.Type(1, "secret");
			Ask("Login");
			Assert.True(UnityHost.RunUntil(() => next.server.user_logged_in, 5));
			Assert.Equal(id, next.savefile.PLAYER_ID);
			Assert.Equal("ivana@example.com", next.server.logged_as_user);
			Assert.True(UnityHost.Find("award_1").activeSelf);
		}
	}
}
