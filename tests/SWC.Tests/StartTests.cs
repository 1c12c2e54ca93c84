using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace SWC.Tests
{
	// J1 and J2 through the player's own scene builders
	public class StartTests : ServerTest
	{
		public StartTests() { Scenes.Register(); }

		// the boot board as it was when the menu replaced it
		string[] BootBoard()
		{
			string[] board = null;
			// The board is read as the boot scene unloads, because its meshes are gone once the
			// menu is in. Index 5 is the green lamp's state as "True" or "False".
			UnityHost.SceneUnloading += s => board = new[] { "board_title", "board_text", "status_board_up", "status_board_down", "version_board_down" }
				.Select(n => Find<TextMesh>(n).text).Append(UnityHost.Find("status_board_lamp_green").activeSelf + "").ToArray();
			UnityHost.LoadScene("0_BOOT");
			Assert.True(UnityHost.RunUntil(() => UnityHost.CurrentScene == "1_MENU", 10));
			return board;
		}

		[Fact]
		public void BootFindsTheServerShowsItOnlineAndLoadsMenu()
		{
			string[] board = BootBoard();
			Assert.Equal("ONLINE mode", board[0]);
			Assert.Equal("server: ONLINE", board[2]);
			Assert.Equal("name: SWC server stand-in", board[3]);
			Assert.Equal("server version: " + server.Version, board[4]);
			Assert.Equal("True", board[5]);
			Assert.True(persist.server.is_online);
			// The server's time must be within a minute of the local clock.
			Assert.InRange((persist.server.server_dateTime - DateTime.Now).TotalMinutes, -1, 1);
		}

		// nothing answering, or a server of another version: the game starts offline and says why
		[Theory]
		[InlineData(false, "1.4.6", "couldn't connect to host")]
		[InlineData(true, "1.4.5", "server and game versions mismatch!")]
		public void WithoutAServerOfItsVersionTheGameStartsOffline(bool serverUp, string gameVersion, string reason)
		{
			// A port just freed, so nothing answers there.
			if (!serverUp) persist.server.serverURL = "http://localhost:" + FreePort() + "/swc";
			// 1.4.5 is expected to differ from the server's version. The unreachable case uses
			// 1.4.6, so only the connection fails.
			persist.server.gameVersion = gameVersion;
			string[] board = BootBoard();
			Assert.Equal("OFFLINE mode", board[0]);
			Assert.Contains(reason, board[1]);
			Assert.Equal("server: OFFLINE", board[2]);
			Assert.Equal("False", board[5]);
			Assert.False(persist.server.is_online);
		}

		// an answer that is not JSON (here a page of the stand-in that answers plain text) starts the game offline too
		[Fact]
		public void AnAnswerThatIsNotJsonStartsTheGameOffline()
		{
			// This page answers plain text in place of JSON.
			persist.server.server_check_path = "/php/profiler_check.php";
			string[] board = BootBoard();
			Assert.Equal("OFFLINE mode", board[0]);
			Assert.Contains("no server or connection problem", board[1]);
			Assert.False(persist.server.is_online);
		}

		[Fact]
		public void AgreementIsKeptSoTheNextStartShowsRegisterAtOnce()
		{
			UnityHost.LoadScene("0_INIT");
			UnityHost.Run(0.2f);
			Assert.True(UnityHost.Find("agreement_layer").activeSelf);
			UnityHost.Click(UnityHost.Find("agree"));
			Assert.True(UnityHost.Find("register_layer").activeSelf);
			Assert.False(UnityHost.Find("agreement_layer").activeSelf);

			// After a new start the kept agreement skips straight to registering.
			UnityHost.Reset();
			UnityHost.LoadScene("0_INIT");
			UnityHost.Run(0.2f);
			Assert.False(UnityHost.Find("agreement_layer").activeSelf);
			Assert.True(UnityHost.Find("register_layer").activeSelf);
		}

		// J2: the profile layer after agree and register, its check answered
		profileMenu ProfileLayer()
		{
			UnityHost.LoadScene("0_INIT");
			UnityHost.Click(UnityHost.Find("agree"));
			UnityHost.Click(UnityHost.Find("register"));
			UnityHost.Run(0.3f);
			return Find<profileMenu>("profile_layer");
		}

		// J2: the profile layer's country selector, cancelled, leaves the country as it was
		[Fact]
		public void CancelledCountrySelectionLeavesTheProfileCountry()
		{
			profileMenu pm = ProfileLayer();
			UnityHost.Click(UnityHost.Find("country_field"));
			Ask("Cancel");
			// Entry 2 of inputi is the country field.
			InputMesh country = pm.inputi[2];
			Assert.False(country.edited);
			Assert.Equal("", country.tMesh.text);
		}

		// J2: from the country straight to the name, the device name is put in once; the name typed then stays
		// when the user goes to the age and back
		[Fact]
		public void NameTypedAfterComingFromAnotherFieldStays()
		{
			profileMenu pm = ProfileLayer();
			UnityHost.Click(UnityHost.Find("country_field"));
			UnityHost.Click(UnityHost.Find("name_field"));
			UnityHost.Type(0, "Marko");
			// The device name is put in first, so the field ends with the typed name rather than
			// equalling it.
			string typed = pm.inputi[0].tData;
			Assert.EndsWith("Marko", typed);
			UnityHost.Click(UnityHost.Find("age_field"));
			UnityHost.Click(UnityHost.Find("name_field"));
			Assert.Equal(typed, pm.inputi[0].tData);
		}

		// J2: the profile fetch (as after "ISCREATED") answered with an error shows the fields again, creation open
		[Fact]
		public void FailedProfileFetchShowsTheFieldsAgain()
		{
			profileMenu pm = ProfileLayer();
			// Started directly. The server has no profile for it and answers with an error.
			pm.StartCoroutine(pm.ProceedWithLoadingUser());
			Assert.True(UnityHost.RunUntil(() => UnityHost.Logged("ERROR! no profile"), 5));
			Assert.True(pm.visualities.activeSelf);
			Assert.False(pm.CREATING_PROFILE);
		}
	}
}
