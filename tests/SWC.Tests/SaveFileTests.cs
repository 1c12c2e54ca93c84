using System;
using UnityEngine;
using Xunit;

namespace SWC.Tests
{
	public class SaveFileTests : HostTest
	{
		// J9: progress saved by one start comes back in the next (a name and e-mail with quotes or a backslash as
		// typed, the setup tutorial's flag and the last award's date too), and PlayerPrefs holds it encrypted; the
		// password is kept for this run only, not in the save
		[Fact]
		public void SavedProgressLoadsInANewStartAndIsKeptEncrypted()
		{
			base_savefile saved = new base_savefile();
			// The quotes and the backslash check that the stored text is escaped and read back as
			// typed.
			saved.PLAYER_NAME = "Iva \"K\" \\o/";
			saved.PLAYER_MAIL = "\"iva\"@example.com";
			saved.PLAYER_PASS = "secret";
			saved.setup_tutorial_done = 1;
			saved.DATE_AWARDED = new DateTime(2026, 3, 5, 10, 20, 30);
			saved.PLAYER_LEVEL = 3;
			saved.BEST_SCORE = 98.5f;
			saved.PLAYER_PELLETS = 240;
			saved.PLAYER_COLORS = new[] { "112233", "AABBCC" };
			saved.PURCHASED_GUNS[4] = true;
			saved.tasksComplete[2] = true;
			saved.HAS_TOURNAMENT = base_savefile.TournamentStatus.Given;
			saved.SaveGAMESTUFF();

			string stored = PlayerPrefs.GetString(saved.GetSavefileName());
			// Neither a value nor a field name is readable in the stored text.
			Assert.DoesNotContain("Iva", stored);
			Assert.DoesNotContain("PLAYER_NAME", stored);

			base_savefile loaded = new base_savefile();
			Assert.True(loaded.CheckSavefileExistance());
			loaded.LoadGAMESTUFF();
			Assert.Equal("Iva \"K\" \\o/", loaded.PLAYER_NAME);
			Assert.Equal("\"iva\"@example.com", loaded.PLAYER_MAIL);
			// The password stays on the instance that saved it. A loaded copy gets an empty
			// string.
			Assert.Equal("secret", saved.PLAYER_PASS);
			Assert.Equal("", loaded.PLAYER_PASS);
			Assert.Equal(1, loaded.setup_tutorial_done);
			Assert.Equal(new DateTime(2026, 3, 5, 10, 20, 30), loaded.DATE_AWARDED);
			Assert.Equal(3, loaded.PLAYER_LEVEL);
			Assert.Equal(98.5f, loaded.BEST_SCORE);
			Assert.Equal(240, loaded.PLAYER_PELLETS);
			Assert.Equal(new[] { "112233", "AABBCC" }, loaded.PLAYER_COLORS);
			Assert.True(loaded.PURCHASED_GUNS[4]);
			// Only the entry that was set comes back true.
			Assert.False(loaded.PURCHASED_GUNS[5]);
			Assert.True(loaded.tasksComplete[2]);
			Assert.Equal(base_savefile.TournamentStatus.Given, loaded.HAS_TOURNAMENT);
		}
	}
}
