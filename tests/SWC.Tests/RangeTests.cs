using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace SWC.Tests
{
	// J24-J26 (practice), J29-J34 through the player's builders of "3_LOAD" and "2_SHOOT"
	public class RangeTests : RangeTest
	{
		// J23: practice from the menu (refused with no rifle), counted and saved; the loading screen shows the
		// shooter's level and the next score, then loads the range
		[Fact]
		public void PracticeFromTheMenuGoesThroughTheLoadingScreenToTheRange()
		{
			// The first practice is refused with the first_buy_gun question. After a rifle is
			// chosen in the gun shop, the practice is tried again.
			BootToMenu();
			Event("ZoomTRUE", "menu_camera");
			Click("trigger_practice");
			Assert.True(UnityHost.Logged("question found [first_buy_gun]"));
			Click("trigger_gunshop");
			Event("CheckGUNSstatus", "menu_camera");
			Click("choose_first_rifle");
			Event("ZoomTRUE", "menu_camera");
			Click("trigger_practice");
			Assert.Equal(("2_SHOOT", "practice", "training"), (Persist.level.LEVEL, Persist.level.dvorana, Persist.level.gamemode));
			base_savefile saved = new base_savefile();
			saved.LoadGAMESTUFF();
			Assert.Equal((1, 1), (saved.PRACTICES_VISITED, saved.HAS_PRACTICED));
			// Level 2 is set after the save is checked. The loading screen then shows level 2's
			// name and 175.0, the score that reaches level 3.
			Persist.savefile.PLAYER_LEVEL = 2;
			string welcome = null, info = null;
			// The texts are read while "3_LOAD" unloads, because its objects are gone once
			// "2_SHOOT" is loaded.
			UnityHost.SceneUnloading += s => { if (s == "3_LOAD") { welcome = O("welcome_text").GetComponent<TextMesh>().text; info = O("info_text").GetComponent<TextMesh>().text; } };
			Event("StartLoadingPracticeLevel", "menu_camera");
			Assert.True(UnityHost.RunUntil(() => UnityHost.CurrentScene == "2_SHOOT", 5f));
			Assert.Contains(SWC_LangSet.instance.Current["TaskUpdate"]["PlayerLevels"][1].ToString(), welcome);
			Assert.Contains("175.0", info);
		}

		// J24: the chosen rifle in both preloaders, as strong as the other rifles of its level in the rifle table and
		// weaker than a higher level's; the suit's colours, name and flag, the practice hall
		[Fact]
		public void EnteringTheRangeSetsChosenRifleSuitAndHall()
		{
			// 5 is the sixth rifle, "rifle 6".
			Persist.savefile.CHOOSEN_GUN = 5;
			Persist.savefile.PLAYER_NAME = "Ana";
			Persist.savefile.PLAYER_COUNTRY = "HR";
			Persist.savefile.PLAYER_COLORS = new[] { "FF0000", "00FF00" };
			Enter();
			Assert.Equal("rifle 6", GM.master_gun_base.gunname);
			Assert.Equal("rifle 6", GM.slave_gun_base.gunname);
			float strength = GM.master_gun_base.GetGunLevelStrength();
			puskapamtipoz[] rifles = GM.gun_preloader.puska;
			// Entries 1 and 3 of the table are rifles 2 and 4.
			Assert.Equal(rifles[1].prefab.GetComponent<gunBase>().GetGunLevelStrength(), strength);	// rifles 2 and 6: level 2
			Assert.True(strength < rifles[3].prefab.GetComponent<gunBase>().GetGunLevelStrength());	// rifle 4: level 4
			Assert.Equal(O("gun_preloader").transform, GM.master_gun_base.transform.parent);
			// The trigger view camera rides on the slave rifle.
			Assert.Equal(GM.slave_gun_base.transform, GM.GUN_kontrole.triggerViewCam.transform.parent);
			Assert.Equal(Color.red, O("suit_color_A").GetComponent<Renderer>().sharedMaterial.color);
			Assert.Equal(Color.green, O("suit_color_B").GetComponent<Renderer>().sharedMaterial.color);
			// The flag texture is named by the country code in lower case.
			Assert.Equal("hr", O("suit_flag").GetComponent<Renderer>().sharedMaterial.mainTexture.name);
			Assert.Equal("Ana", O("suit_name").GetComponent<TextMesh>().text);
			Assert.NotNull(O("gallery").transform.Find("hall_practice(Clone)"));
			Assert.False(O("competition_targets").activeSelf);
			Assert.Equal("Ana", O("monitor_player").GetComponent<TextMesh>().text);
			Assert.Equal(1, GM.GAMETYPE);
		}

		/// <summary>
		/// This is the score expected for a shot. A distance times calibration above 1 is a foul.
		/// Otherwise the score runs linearly from 1 at the rim to 10.8 at the centre, plus 0.1,
		/// capped at 10.9. For example, 0.5 gives 5.9 and shows as "6.0".
		/// </summary>
		static string Score(float distance, float calibration)
		{
			if (distance * calibration > 1f) return "FOUL";
			float s = Mathf.Lerp(1f, 10.8f, 1f - distance * calibration);
			return s >= 10.81f ? "10.9" : Mathf.Clamp(s + 0.1f, 0f, 10.9f).ToString("F1");
		}

		// J25: each shot scores where the aim and the trigger put it on the target; a quick pull throws it off; the
		// character exhales as the rifle is raised
		[Fact]
		public void PracticeShotsScoreFromAimTargetAndTrigger()
		{
			Enter();
			gunMovement gun = GM.GUN_kontrole;
			metaposition target = O("target").GetComponent<metaposition>();
			float[] pulls = { 4f, 4f, 1f };
			float total = 0;
			for (int i = 0; i < pulls.Length; i++)
			{
				// Cleared so that the bad_triggering check sees only this shot's log.
				UnityHost.Log.Clear();
				Vector3 aim = Shot(pulls[i]);
				Vector3 off = gun.shot_position - aim;
				if (pulls[i] > 2f) Assert.True(off.magnitude < 1e-4f, "a slow pull lands where the rifle aims");
				else Assert.True(Mathf.Abs(off.x) > 0.01f && Mathf.Abs(Mathf.Abs(off.x) - Mathf.Abs(off.y)) < 1e-4f, "a quick pull throws the shot off");
				// The bad_triggering question comes exactly when the pull takes under 2 s.
				Assert.Equal(pulls[i] < 2f, UnityHost.Logged("question found [bad_triggering]"));
				Assert.True(GM.GetComponent<likZvuk>().izdah.isPlaying);
				Assert.DoesNotContain(UnityHost.Log, e => e.type == LogType.Error);
				string expected = Score(Vector3.Distance(gun.shot_position, target.T_ref.position), target.calibration);
				Assert.Equal(expected, GM.GAME_MONITOR.shotRegister[i].SCORE_STRING);
				Assert.Contains(expected, GM.GAME_MONITOR.slot[i].textMesh.text);
				total += GM.GAME_MONITOR.shotRegister[i].SCORE;
			}
			Assert.Equal(3, GM.shots_made);
			// 20 - 3 = 17 pellets are left, and none stays in the rifle after a shot.
			Assert.Equal(17, GM.PELLETS_to_spend);
			Assert.False(GM.gun_has_pellet);
			// The match score is the sum of the shot scores.
			Assert.Equal(total, GM.MATCH_SCORE, 3);
			Assert.Equal(total.ToString("F1"), O("overall_score").GetComponent<TextMesh>().text);
			Assert.True(UnityHost.ScreenShows("shots fired: 3"));
		}

		// J26: twenty shots end the practice: game over with the rank message, last and best score saved
		[Fact]
		public void PracticeEndsAfterItsShotsWithRankMessageAndSavedScores()
		{
			// A best score of 1 is beaten by any real match, so the match's score must become the
			// saved best.
			Persist.savefile.BEST_SCORE = 1f;
			Enter();
			for (int i = 0; i < 20; i++) Shot(4f);
			Assert.True(GM.GAME_OVER);
			float score = GM.MATCH_SCORE;
			Assert.Equal("game_over", Quest.da_question.name);
			Assert.True(Quest.view_question);
			Assert.Equal(GM.GetMeScoredRankMessage(score), Quest.da_question.ask);
			Assert.True(UnityHost.ScreenShows(score.ToString()));
			base_savefile saved = new base_savefile();
			saved.LoadGAMESTUFF();
			Assert.Equal(score, saved.LAST_SCORE, 3);
			Assert.Equal(score, saved.BEST_SCORE, 3);
		}

		// J29: the monitor reviewed, a slot's shot pointed at, back to shooting
		[Fact]
		public void ScoreMonitorReviewsTheShotsAndGoesBack()
		{
			Enter();
			Shot(4f);
			Shot(4f);
			Click("monitor");
			// Gives the monitor camera time to take over.
			UnityHost.Run(0.6f);
			Assert.True(GM.monitor_cam.activeSelf);
			Assert.False(GM.anim_cam.enabled);
			Click("slot_0");
			Assert.Equal(GM.GAME_MONITOR.shotRegister[0].ob.transform.position, GM.GAME_MONITOR.showPoint.transform.position);
			// The series text is the sum of the first two shots, with one decimal.
			Assert.Equal((GM.GAME_MONITOR.shotRegister[0].SCORE + GM.GAME_MONITOR.shotRegister[1].SCORE).ToString("F1"), O("series_one").GetComponent<TextMesh>().text);
			Click("back_shoot");
			Assert.False(GM.monitor_cam.activeSelf);
			Assert.True(GM.anim_cam.enabled);
		}

		// J30: the optics tuned by dragging the panel and the sight changed, both saved
		[Fact]
		public void OpticsAndSightAreTunedAndSaved()
		{
			Enter();
			Click("setup");
			UnityHost.Run(1.5f);
			Assert.Equal("gotoCUSTOMIZE", GM.LIK_animator.lastTrigger);
			// The customise clip's end event, sent by hand.
			Event("Set_CUSTOMISE_HAS_STARTED");
			GM.zoomed_out = true;
			Click("optics");
			UnityHost.Run(1f);
			Assert.True(O("optics_panel_H").activeInHierarchy);
			UnityHost.Drag(O("optics_panel_H"), 100, 0, 1f);
			float tuned = GM.master_gun_base.opticsTune.x;
			// A 100-pixel drag moves the optics to 43. The target offset follows as (tuned − 40) /
			// 40 × 8, so 43 gives 0.6.
			Assert.Equal(43f, tuned, 1);
			Assert.Equal((tuned - 40) / 40 * 8, GameObject.FindWithTag("targetOFFSET").transform.localPosition.y, 3);
			Click("optics_done");
			UnityHost.Run(1f);
			// "Done" saves the tune and copies it to the slave rifle.
			Assert.Equal(tuned, Persist.savefile.GUN_CUSTOMISE_OPTICS.x);
			Assert.Equal(tuned, GM.slave_gun_base.opticsTune.x);

			Click("sight");
			UnityHost.Run(1f);
			Click("sight_right");
			Click("sight_done");
			UnityHost.Run(1f);
			// One step right from sight 0 gives sight 1, and only that sprite shows.
			Assert.Equal(1, Persist.savefile.GUN_CUSTOMISE_SIGHT);
			Assert.True(GM.slave_gun_base.targetSprite[1].enabled);
			Assert.False(GM.slave_gun_base.targetSprite[0].enabled);
			base_savefile saved = new base_savefile();
			saved.LoadGAMESTUFF();
			Assert.Equal(tuned, saved.GUN_CUSTOMISE_OPTICS.x);
			Assert.Equal(1, saved.GUN_CUSTOMISE_SIGHT);
			Click("setup_back");
			Assert.Equal("gobackCUSTOMIZE", GM.LIK_animator.lastTrigger);
		}

		// J31: the exit question leads through "3_LOAD" to the menu; the restart question reloads the range
		[Fact]
		public void LeavingGoesThroughLoaderToMenuAndRestartReloadsTheRange()
		{
			Enter();
			Click("restart");
			Assert.Equal("restart_game", Quest.da_question.name);
			// Cleared so that "scene loaded: 2_SHOOT" can only come from the restart.
			UnityHost.Log.Clear();
			Assert.True(UnityHost.Press(SWC_LangSet.instance.GetTranslationById("MENU.common words.0")));
			Assert.True(UnityHost.RunUntil(() => UnityHost.Logged("scene loaded: 2_SHOOT"), 5f));
			UnityHost.Run(3f);
			// The reloaded range needs its opening event again.
			Event("Set_GAME_HAS_STARTED");
			UnityHost.Run(3.5f);
			Click("exit");
			Assert.Equal("quit_game", Quest.da_question.name);
			Assert.True(UnityHost.Press(SWC_LangSet.instance.GetTranslationById("MENU.common words.0")));
			Assert.True(UnityHost.RunUntil(() => UnityHost.CurrentScene == "3_LOAD", 5f));
			// LEVEL already names the menu while the loader is showing.
			Assert.Equal("1_MENU", Persist.level.LEVEL);
			Assert.True(UnityHost.RunUntil(() => UnityHost.CurrentScene == "1_MENU", 5f));
		}

		// J32: first time: reload and shoot notices, pre- and post-shot questions, the tutorial kept as done
		[Fact]
		public void FirstTimeTutorialShowsNoticesAndQuestionsAndIsKept()
		{
			Enter(tutorialDone: false);
			Animator reload = O("reload_notification").GetComponent<Animator>(), shoot = O("shoot_notification").GetComponent<Animator>();
			Assert.Equal("GO_open", reload.lastTrigger);
			Click("shoot");
			// Shooting without a pellet leaves the reload notice open.
			Assert.Equal("GO_open", reload.lastTrigger);
			Reload();
			Assert.Equal("GO_close", reload.lastTrigger);
			UnityHost.Run(3.5f);
			Assert.Equal("GO_open", shoot.lastTrigger);
			Click("shoot");
			Assert.Equal("GO_close", shoot.lastTrigger);
			Event("Set_START_SHOOTING_MODE");
			Assert.Equal("pre_shoot", Quest.da_question.name);
			// The pre-shot question slows time, and answering it brings time back to 1.
			Assert.True(Time.timeScale < 1f);
			Assert.True(UnityHost.Press(SWC_LangSet.instance.GetTranslationById("MENU.common words.0")));
			Assert.Equal(1f, Time.timeScale);
			UnityHost.Drag(O("trigger"), 0, -170, 4f);
			Assert.Equal("post_shoot", Quest.da_question.name);
			Assert.True(UnityHost.Press(SWC_LangSet.instance.GetTranslationById("MENU.common words.0")));
			base_savefile saved = new base_savefile();
			saved.LoadGAMESTUFF();
			Assert.Equal(1, saved.shooting_tutorial_done);
			Assert.True(Persist.tutorial.first_shot_made);
		}

		// J33: the screenshot button's question writes the picture to disk
		[Fact]
		public void ScreenshotIsWrittenToDisk()
		{
			Enter();
			Click("screenshot");
			Assert.Equal("take_screenshot", Quest.da_question.name);
			Assert.True(UnityHost.Press(SWC_LangSet.instance.GetTranslationById("MENU.common words.0")));
			UnityHost.Run(1f);
			// Exactly one picture is expected in the data folder.
			string file = Assert.Single(Directory.GetFiles(dataPath, "*.png"));
			// The name is screen_name followed by eight digits, an underscore and six digits.
			Assert.Matches("^" + Regex.Escape(O("screenshot").GetComponent<screenshotButton>().screen_name) + @"\d{8}_\d{6}\.png$", Path.GetFileName(file));
		}

		// J34: a tournament's start requests an ad; picking from the game-type question plays it, and it closes
		[Fact]
		public void TournamentStartRequestsAnAdThatPlaysWhenAnsweredAndCloses()
		{
			Persist.savefile.HAS_VISITED_TOURNAMENT = 1;
			Enter("monthly", "qualify");
			Assert.Equal("game_type", Quest.da_question.name);
			// Gives the requested ad time to load.
			UnityHost.Run(0.2f);
			Assert.Equal(AdManager.ManagerState.AdLoaded, AdManager.instance.State);
			// The first button picks the warm-up (GAMETYPE 2) and plays the ad.
			Assert.True(UnityHost.Press(SWC_LangSet.instance.GetTranslationById("GAME.main game.Common.0")));
			UnityHost.Run(0.3f);
			Assert.True(UnityHost.Logged("AdManager: HandleAdClosed event received"));
			Assert.Equal(AdManager.ManagerState.Idle, AdManager.instance.State);
			Assert.Equal(2, GM.GAMETYPE);
			Assert.Equal((int)Persist.options.warmup_time.x, GM.MATCH_TIME_MAX.minute);
		}

		// J34: an ad that fails to load (no fill) is cleaned up, so the manager is free for the next request
		[Fact]
		public void AdThatFailsToLoadIsCleanedUp()
		{
			Enter();
			AdManager ads = AdManager.instance;
			ads.RequestAd(AdManager.AdType.TaskSuccess);
			// The failure handler is called directly, with a no-fill message and no sender.
			ads.HandleOnAdFailedToLoad(null, new GoogleMobileAds.Api.AdFailedToLoadEventArgs { Message = "No fill" });
			UnityHost.Run(0.2f);
			Assert.Equal(AdManager.ManagerState.Idle, ads.State);
		}
	}
}
