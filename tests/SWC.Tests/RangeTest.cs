using UnityEngine;

namespace SWC.Tests
{
	// the range through the player's builders, with the game-server stand-in; the host fires what the camera
	// animator's clips would
	public abstract class RangeTest : ServerTest
	{
		protected RangeTest()
		{
			Scenes.Register();
			// A fixed seed, so the random parts of a shot repeat from run to run.
			Random.InitState(11);
		}

		// the game's own request to the server, and its answer
		protected static string Ask(string page, string json)
		{
			// The JSON is posted as the form field UNITY_json, and the answer is awaited for up to
			// five seconds.
			WWWForm form = new WWWForm();
			form.AddField("UNITY_json", json);
			WWW w = new WWW(Persist.server.serverURL + Persist.server.GetMePath(page), form);
			UnityHost.RunUntil(() => w.isDone, 5);
			return w.text;
		}

		// an online shooter: the account created as the account window does, logged in with these pellets
		protected static void Online(int pellets, int daily)
		{
			base_savefile sf = Persist.savefile;
			sf.PLAYER_NAME = "Ana";
			sf.PLAYER_MAIL = "ana@example.com";
			sf.PLAYER_PASS = "secret";
			sf.PLAYER_PELLETS = pellets;
			sf.DAILY_PELLETS = daily;
			sf.PLAYER_LEVEL = 1;
			// The third field of the create answer is the new account's id.
			sf.PLAYER_ID = int.Parse(Persist.prase.DecomposeUserCreate(Ask("account", Persist.prase.ComposeUserManagementJSON(Persist.server, sf, "create")))[2]);
			// Set directly in place of going through the login window.
			Persist.server.user_logged_in = Persist.server.is_online = true;
		}

		// the pellets and daily pellets the server keeps for the shooter, from a login answer
		protected static (int, int) ServerPellets()
		{
			string[] login = Persist.prase.DecomposeUserLogin(Ask("account", Persist.prase.ComposeUserLoginJSON(Persist.server, Persist.savefile, "login", "no", 1, 100)));
			// Fields 7 and 11 of the login answer are the pellets and the daily pellets.
			return (int.Parse(login[7]), int.Parse(login[11]));
		}

		protected static persistence Persist { get { return persistence.instance; } }
		/// <summary>
		/// Looked up on every use, because a scene reload replaces the gamemaster.
		/// </summary>
		protected static gamemaster GM { get { return GameObject.FindWithTag("GAMEMASTER").GetComponent<gamemaster>(); } }
		protected static GameObject O(string name) { return UnityHost.Find(name); }
		// a click, and the tenth of a second that an anim_button waits before it sends its message
		protected static new void Click(string name)
		{
			UnityHost.Click(O(name));
			// 0.15 s leaves a twentieth of a second over the button's wait.
			UnityHost.Run(0.15f);
		}

		// an animation event of the camera animator, as the player's `send`
		protected static void Event(string method, string name = "GAMEMASTER")
		{
			O(name).SendMessage(method);
			// One frame, so the handler's effects are in place before the next step.
			UnityHost.Frame();
		}

		protected static void Hall(string dvorana, string gamemode, bool tutorialDone = true)
		{
			Persist.level.LEVEL = "2_SHOOT";
			Persist.level.dvorana = dvorana;
			Persist.level.gamemode = gamemode;
			Persist.level.full_gamename = dvorana == "practice" ? "Practice" : "Monthly Tournament";
			// Both tutorial flags are set so that no notice or question interrupts. The tutorial
			// test passes false.
			if (tutorialDone) Persist.savefile.shooting_tutorial_done = Persist.savefile.setup_tutorial_done = 1;
		}

		// into the range and past the opening zoom, whose clip ends with Set_GAME_HAS_STARTED
		protected static void Enter(string dvorana = "practice", string gamemode = "training", bool tutorialDone = true)
		{
			Hall(dvorana, gamemode, tutorialDone);
			UnityHost.LoadScene("2_SHOOT");
			UnityHost.Run(3f);
			// Sent by hand, since no clip plays. The 3.5 s after it let the player's buttons come
			// back.
			Event("Set_GAME_HAS_STARTED");
			UnityHost.Run(3.5f);
		}

		// the pellets button; the loading clip's curve puts the pellet in and its end shows the player's buttons again
		protected static void Reload()
		{
			Click("pellets");
			// Set directly, because the clip's curve does not run.
			GM.gun_has_pellet = true;
			Event("ContinueToGameShootingMode");
		}

		// shoot: the rifle raised (the clip's Set_START_SHOOTING_MODE), the trigger pulled down over `pull` seconds;
		// returns the point the rifle aimed at when the trigger broke
		protected static Vector3 Shot(float pull)
		{
			Reload();
			Click("shoot");
			Event("Set_START_SHOOTING_MODE");
			UnityHost.Run(0.5f);
			UnityHost.Drag(O("trigger"), 0, -170, pull);
			Transform gun = GM.GUN_kontrole.transform;
			// This is where the rifle's forward ray meets the target's z plane: the ray is scaled
			// by the z distance over forward.z. It is read straight after the drag, before the
			// four seconds that follow.
			Vector3 aim = gun.position + gun.forward * ((O("target").transform.position.z - gun.position.z) / gun.forward.z);
			UnityHost.Run(4f);
			Event("ContinueToGameShootingMode");
			UnityHost.Run(3.5f);		// the player's buttons come back one after another
			return aim;
		}

		protected static questionare Quest { get { return questionare.instance; } }
	}
}
