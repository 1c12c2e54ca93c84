// The host's builder of "2_SHOOT" (not the game's code): the range. The GAMEMASTER object with the camera animator
// (whose clips' events and curves the host's `send` and `set` stand for), the player's and the shooting gun, the
// target, the score monitor, the boards, the UIs and the hall. Prefabs with parts (a rifle per rifle, a hall per
// hall) are kept under the inactive "prefabs" holder, out of play, as a prefab is outside the scene.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The rifle preloaders make one entry per rifle and read the rifle table at indexes 1 to 12
	/// (rifle i reads entry i + 1), so the table's "GUNDAT" array needs at least 13 entries; its
	/// first entry is never read.
	/// </summary>
	public const int RifleCount = 12;

	/// <summary>
	/// The order of steps matters: the language set comes first because the questionnaire, the
	/// monitor labels and the tutorial notices are written into it further down, and Tasks and
	/// ShootSetup run last because they take the game master, gun and target once these are wired.
	/// </summary>
	static void Shoot()
	{
		SWC_LangSet lang = RangeLang();
		// Inactive holder for the placeholder rifles and halls; Preloader looks for "rifle_N"
		// under it before building one, so the second preloader reuses the rifles the first one
		// made.
		GameObject prefabs = Obj("prefabs", null, null, false);

		GameObject gmo = Obj("GAMEMASTER", null, "GAMEMASTER");
		gamemaster gm = gmo.AddComponent<gamemaster>();
		gm.LIK_animator = gmo.AddComponent<Animator>();
		// Each AddComponent<AudioSource> adds a separate source, so the breath sound, the
		// questionnaire's applause and the game master's applause each get their own on the same
		// object.
		gmo.AddComponent<likZvuk>().izdah = gmo.AddComponent<AudioSource>();
		questionare quest = gmo.AddComponent<questionare>();
		quest.GM = gm;
		quest.audioApplause = gmo.AddComponent<AudioSource>();
		// The data file is applied after GM and audioApplause are set, on top of the component as
		// wired.
		Apply(quest, "Data/range_questionare");
		gmo.AddComponent<notifyGUI_bar>().icons = NotifyIcons();
		gmo.AddComponent<scoreWriter>().GM = gm;
		lang.in_game.quest = quest;
		gm.applause = gmo.AddComponent<AudioSource>();
		gm.show_monitor_after_shoot = true;

		// the player's view: camera and the rifle in hand (the master preloader)
		Camera playerCam = MainCamera();
		// One camera serves as both player_cam and anim_cam.
		playerCam.name = "player_cam";
		playerCam.transform.position = new Vector3(0, 0.1f, -0.5f);
		gm.player_cam = playerCam.gameObject;
		gm.anim_cam = playerCam;
		gm.suba_cam = Add<Camera>("suba_cam", gm.player_cam);
		gm.player_gun = Obj("player_gun");
		gm.player_gun.transform.position = new Vector3(0.2f, -0.2f, 0.3f);
		// The master preloader sits under player_gun, so its rifle entries take player_gun's
		// position.
		gm.gun_preloader = Preloader("gun_preloader", gm.player_gun, prefabs);

		// the shooting gun: it turns to the aim point; the shot lands at the target offset under the aim point
		GameObject target = Obj("target");
		// With the gun at the origin and unturned, the aim point's local (0, 0, 10) and the
		// target's (0, 0, 10) coincide at the start.
		target.transform.position = new Vector3(0, 0, 10);
		gunMovement gun = Add<gunMovement>("gun_movement");
		gm.GUN_kontrole = gun;
		gun.GM = gm;
		gun.target_look = Obj("target_look").transform;
		gun.target_look.position = target.transform.position;
		gun.target_look.localScale = new Vector3(0.05f, 0.05f, 0.05f);
		// The offset marker is a child of the look point, tagged "targetOFFSET", and carries the
		// trail; the monitor's gunpoint and metaposition's hit mark point at this same transform.
		gun.target_offseter = Obj("target_offset", gun.target_look.gameObject, "targetOFFSET").transform;
		gun.target_offseter.gameObject.AddComponent<TrailRenderer>();
		gun.target_point = Obj("aim_point", gun.gameObject).transform;
		gun.target_point.localPosition = new Vector3(0, 0, 10);
		gun.recordedMovement = new List<Vector3>();
		gun.recordedDistraction = new List<float>();
		// The air bar colours: green at 1, yellow at 0.5, red at 0.
		gun.air_color = new aircolors { ful = Color.green, mid = Color.yellow, low = Color.red, ful_p = 1f, mid_p = 0.5f, low_p = 0f };
		// Scatter runs for 30 at normal speed; n rises from 0.6 at time 0 to 1 at time 3, while x
		// and y stay flat at 0, so no sideways drift is added.
		gun.scatt.duration = 30;
		gun.scatt.play_speed = 1;
		gun.scatt.n = new AnimationCurve(new Keyframe(0, 0.6f), new Keyframe(3, 1f));
		gun.scatt.x = new AnimationCurve(new Keyframe(0, 0));
		gun.scatt.y = new AnimationCurve(new Keyframe(0, 0));

		gm.shooting_gun = Obj("shooting_gun", gun.gameObject);
		gm.shooting_cam = Add<Camera>("shooting_cam", gun.gameObject).gameObject;
		nishanTreptaj treptaj = Add<nishanTreptaj>("sight_cover", gm.shooting_cam);
		treptaj.pokrov = treptaj.gameObject.AddComponent<MeshRenderer>();
		gun.treptaj = treptaj;
		gun.bar = Add<SpriteRenderer>("air_bar", gm.shooting_cam).transform;
		gun.shootMonitoMarker = Add<SpriteRenderer>("shoot_marker", gm.shooting_cam);
		gun.shootViewCam = gm.shooting_cam.transform;
		gun.targetTextMesh = Text("pellets_display", gm.player_gun);

		// the trigger view camera, placed by the slave rifle at its "03_okidach"; the trigger fills its view
		GameObject nishanCam = Obj("trigger_cam", gm.shooting_gun, "MainCamera", false);
		Camera triggerCam = nishanCam.AddComponent<Camera>();
		gun.triggerViewCam = nishanCam;
		gunTrigger trig = Button("trigger", nishanCam).AddComponent<gunTrigger>();
		trig.transform.localPosition = new Vector3(0, 0, 1);
		// The trigger's collider, 3 by 2 and 1 unit in front of the trigger camera, is what the
		// player clicks.
		trig.GetComponent<BoxCollider>().size = new Vector3(3, 2, 0.05f);
		trig.GM = gm;
		trig.gunMove = gun;
		trig.kamera = triggerCam;
		trig.triggerSound = trig.gameObject.AddComponent<AudioSource>();
		trig.actualTrigger = trig.gameObject;
		// The trigger's press zones as the game reads them: start 0.5, end 0.2, and 0.3 for both
		// the accepted click and the firing point.
		trig.area = new areja { start = 0.5f, end = 0.2f, ok_click = 0.3f, triger = 0.3f };
		trig.make_bang = true;
		trig.animButton = Add<anim_buttonTrigger>("trigger_button", trig.gameObject);
		trig.animButton.anim = trig.animButton.gameObject.AddComponent<Animator>();
		trig.trigger_button = trig.animButton.transform;
		trig.measureBarSprite = Add<SpriteRenderer>("trigger_measure", trig.gameObject);
		trig.measureBarObject = trig.measureBarSprite.transform;
		// The back button sends "RUN_back" to the GAMEMASTER object and sits 5 units to the left
		// of the shooting gun.
		trig.backButton = AnimButton("shoot_back", gm.shooting_gun, gmo, "RUN_back");
		trig.backButton.transform.localPosition = new Vector3(-5, 0, 0);
		gm.gun_trigger = trig;
		gun.GT = trig;
		// The slave preloader is built from the same prefabs holder, so it reuses the rifle
		// objects the master created; the master then holds it through has_slave and
		// slave_preloader.
		puskaPreloader slave = Preloader("gun_preloader_slave", gm.shooting_gun, prefabs);
		slave.slave = true;
		slave.nishan_cam = nishanCam;
		gm.gun_preloader.has_slave = true;
		gm.gun_preloader.slave_preloader = slave;

		metaposition meta = target.AddComponent<metaposition>();
		// The hit marker and both score texts hang on the target itself.
		meta.calibration = 0.5f;
		meta.T_ref = target.transform;
		meta.pogodakMark_real = gun.target_offseter;
		meta.T_mesh = Text("score_mark", target);
		meta.T_mesh_small = Text("score_mark_small", target);

		gm.GAME_MONITOR = Monitor(gm, gun, meta, lang);
		// The monitor camera object is taken from the camera that Monitor made, so Monitor has to
		// run first.
		gm.monitor_cam = gm.GAME_MONITOR.camera_Monitor.gameObject;

		match_timeBoard board = Add<match_timeBoard>("match_board");
		board.monitor = gm.GAME_MONITOR;
		board.started_m = Text("match_started", board.gameObject);
		board.duration_m = Text("match_duration", board.gameObject);
		board.score_m = Text("match_score", board.gameObject);
		// Two empty places that the board moves between for training and for a match.
		board.transform_trainingPosition = Obj("match_board_training_pos").transform;
		board.transform_matchPosition = Obj("match_board_match_pos").transform;
		gm.match_board = board;

		// the player's and the setup buttons, each an anim_button that sends its message
		nUI_playerInGame playerUI = Add<nUI_playerInGame>("player_ui");
		nUI_setupInGame setupUI = Add<nUI_setupInGame>("setup_ui");
		playerUI.GM = setupUI.GM = gm;
		playerUI.taskMonitor = Obj("task_monitor", playerUI.gameObject);
		// Most buttons message the player UI; "pellets" sends "ADD_PELLET" to the setup UI
		// instead.
		playerUI.playerUIs = new[] {
			AnimButton("shoot", playerUI.gameObject, playerUI.gameObject, "RUN_shoot"),
			AnimButton("pellets", playerUI.gameObject, setupUI.gameObject, "ADD_PELLET"),
			AnimButton("setup", playerUI.gameObject, playerUI.gameObject, "RUN_setup"),
			AnimButton("monitor", playerUI.gameObject, playerUI.gameObject, "RUN_monitor"),
			AnimButton("exit", playerUI.gameObject, playerUI.gameObject, "RUN_exit"),
			AnimButton("restart", playerUI.gameObject, playerUI.gameObject, "RUN_restart"),
			AnimButton("back", playerUI.gameObject, playerUI.gameObject, "RUN_back"),
			AnimButton("tasks", playerUI.gameObject, playerUI.gameObject, "RUN_tasks") };
		setupUI.playerUIs = new[] {
			AnimButton("setup_pellets", setupUI.gameObject, setupUI.gameObject, "ADD_PELLET"),
			AnimButton("setup_back", setupUI.gameObject, setupUI.gameObject, "CUSTOMISE_EXIT"),
			AnimButton("optics", setupUI.gameObject, setupUI.gameObject, "CustomiseOptics"),
			AnimButton("sight", setupUI.gameObject, setupUI.gameObject, "CustomiseSight"),
			AnimButton("setup_exit", setupUI.gameObject, setupUI.gameObject, "RUN_exit") };
		gm.playerUI = playerUI;
		gm.setupUI = setupUI;

		notificationManager notes = Add<notificationManager>("notifications");
		// Each notice's text object goes into the language set's tutorial slots 1 to 3 through the
		// out parameter.
		notes.reload_notification = Notice("reload_notification", notes.gameObject, out lang.in_tutorial.tut_1);
		notes.shoot_notification = Notice("shoot_notification", notes.gameObject, out lang.in_tutorial.tut_2);
		notes.setup_notification = Notice("setup_notification", notes.gameObject, out lang.in_tutorial.tut_3);
		gm.notify_manager = notes;

		setSuit_shooting suit = Add<setSuit_shooting>("suit_cam");
		// The suit camera is marked with the "SUIT_SHOOTING_CAM" tag.
		suit.tag = "SUIT_SHOOTING_CAM";
		suit.gameObject.AddComponent<Camera>();
		suit.suit_color_A = Button("suit_color_A", suit.gameObject);
		suit.suit_color_B = Button("suit_color_B", suit.gameObject);
		suit.suit_player_flag = Button("suit_flag", suit.gameObject);
		suit.suit_player_name = Text("suit_name", suit.gameObject);
		suit.suit_player_cnty = Text("suit_country", suit.gameObject);

		shootingGallery_manager sgm = Add<shootingGallery_manager>("gallery");
		// One room record per name in the gallery's own rooms array as the component starts; an
		// empty array builds no halls. Each record gets an empty place under the gallery and a
		// placeholder hall named "hall_" plus the room name.
		sgm.roomData = new instroomdata[sgm.rooms.Length];
		for (int i = 0; i < sgm.rooms.Length; i++)
			sgm.roomData[i] = new instroomdata { ime = sgm.rooms[i], ime_objekta = "hall_" + sgm.rooms[i], ref_object = Obj("hall_" + sgm.rooms[i] + "_place", sgm.gameObject), prefab_obj = Hall(sgm.rooms[i], prefabs) };
		// Target, monitor and ads prefabs come from Resources under "Prefabs/".
		sgm.roomAssembly = new roomassemblies { target_ob = Prefab("target_assembly"), player_monitor = Prefab("player_monitor"), default_monitor = Prefab("default_monitor"), hanging_ads = Prefab("hanging_ads") };
		sgm.ref_monitor_screen = gm.GAME_MONITOR.transform;
		sgm.ref_monitor_button = Obj("monitor_button_place").transform;
		sgm.likovi_lomesh = Obj("shooters_beside");
		sgm.mete_competition = Obj("competition_targets");
		gm.SGM = sgm;

		// The screenshot button sits at the scene root, tagged "ScreenshotBUTTON", and points at
		// the same monitor as the game master.
		screenshotButton shot = Button("screenshot", null).AddComponent<screenshotButton>();
		shot.tag = "ScreenshotBUTTON";
		shot.monitor = gm.GAME_MONITOR;
		shot.zvuk = shot.gameObject.AddComponent<AudioSource>();

		Tasks(gm);
		ShootSetup(gm, gun, target);
	}

	/// <summary>
	/// Shared by the "3_LOAD" and "2_SHOOT" builders: the language set tagged "LANGOO" with its
	/// language files.
	/// </summary>
	static SWC_LangSet RangeLang()
	{
		SWC_LangSet lang = Obj("SWC_LangSet", null, "LANGOO").AddComponent<SWC_LangSet>();
		lang.lang_json = LanguageFiles();
		return lang;
	}

	/// <summary>
	/// Returns the animator, and hands back its text through text so the caller can store it in the
	/// language set.
	/// </summary>
	static notificationAnimator Notice(string name, GameObject parent, out TextMesh text)
	{
		notificationAnimator n = Add<notificationAnimator>(name, parent);
		n.anim = n.gameObject.AddComponent<Animator>();
		text = Text(name + "_text", n.gameObject);
		return n;
	}

	static monitorRegister Monitor(gamemaster gm, gunMovement gun, metaposition meta, SWC_LangSet lang)
	{
		monitorRegister m = Add<monitorRegister>("score_monitor");
		GameObject go = m.gameObject;
		m.GM = gm;
		m.gun_movement = gun;
		m.metapos = meta;
		// The monitor's own component values as the scene held them: a recalibration of 0.1 and an
		// empty shot register.
		m.recalibrate = 0.1f;
		m.shotRegister = new List<sreg>();
		m.gunpoint = gun.target_offseter;
		m.pinpoint = Obj("pinpoint", go).transform;
		m.pointObject = Obj("shot_point", go);
		m.showPoint = Obj("shown_point", go);
		m.white_blitzPlane = Obj("white_blitz", go, null, false);
		m.camera_Monitor = Add<Camera>("monitor_cam", go);
		m.rend_camera = Add<Camera>("monitor_render_cam", go).gameObject;
		m.rend_camera2 = Add<Camera>("monitor_render_cam2", go).gameObject;
		m.monitorModel = Obj("monitor_model", go).transform;
		m.transform_monitorTraining = Obj("monitor_training_pos", go).transform;
		m.transform_monitorTournament = Obj("monitor_tournament_pos", go).transform;
		m.applause_small = go.AddComponent<AudioSource>();
		m.applause_medium = go.AddComponent<AudioSource>();
		m.applause_big = go.AddComponent<AudioSource>();
		m.shotsFired_info = Text("shots_fired", go);
		m.gameMode_info = Text("game_mode", go);
		m.overallScore = Text("overall_score", go);
		m.monitor_playerName = Text("monitor_player", go);
		m.monitor_gameMode = Text("monitor_mode", go);
		m.timedate_info = Text("monitor_date", go);
		m.serie_one = Text("series_one", go);
		m.serie_two = Text("series_two", go);
		m.event_time = Text("event_time", go);
		// The monitor's label texts and buttons are stored in the language set's monitor section,
		// not on the monitor.
		in_game_monitor_class labels = lang.monitor_gui;
		labels.player_name_box = Text("player_label", go);
		labels.shots_fired = Text("shots_label", go);
		labels.main_score = Text("score_label", go);
		labels.series_1 = Text("series_one_label", go);
		labels.series_2 = Text("series_two_label", go);
		// The back button is not a slot; it sends "back_shoot".
		labels.back_button = MonitorButton("back_shoot", go, m, "back_shoot", false);
		m.option_TRAINING = Obj("option_training", go);
		m.option_preSHOOT = Obj("option_warmup", go);
		m.option_SHOOT = Obj("option_match", go);
		// Training, warm-up and match each have their own group, and the button in every one sends
		// "back_restart".
		labels.retry_practice = MonitorButton("retry_practice", m.option_TRAINING, m, "back_restart", false);
		labels.start_button = MonitorButton("start_match", m.option_preSHOOT, m, "back_restart", false);
		labels.retry_button = MonitorButton("retry_match", m.option_SHOOT, m, "back_restart", false);
		// Twenty slot buttons, each with its index as its command ("0" to "19") and slotButton
		// set.
		m.slot = new sloo[20];
		for (int i = 0; i < m.slot.Length; i++)
		{
			TextMesh t = MonitorButton("slot_" + i, go, m, "" + i, true);
			// MonitorButton returns the label, whose parent is the button, so the slot keeps the
			// button object and its text.
			m.slot[i] = new sloo { go = t.transform.parent.gameObject, textMesh = t };
		}
		return m;
	}

	// a monitorButton with its label
	static TextMesh MonitorButton(string name, GameObject parent, monitorRegister m, string command, bool slot)
	{
		monitorButton b = Button(name, parent).AddComponent<monitorButton>();
		b.MONITOR = m;
		b.command = command;
		b.slotButton = slot;
		return Text(name + "_text", b.gameObject);
	}

	// a rifle preloader with an entry per rifle, each a placeholder rifle prefab of its level in the rifle table
	static puskaPreloader Preloader(string name, GameObject parent, GameObject prefabs)
	{
		puskaPreloader p = Add<puskaPreloader>(name, parent);
		p.OVERRIDE_GUN_LOAD = false;
		p.puska = new puskapamtipoz[RifleCount];
		using JsonDocument guns = JsonDocument.Parse(Resources.Load<TextAsset>("Data/guns").text);
		JsonElement table = guns.RootElement.GetProperty("GUNDAT");
		for (int i = 0; i < RifleCount; i++)
		{
			// The level is stored as a string in the table and parsed to an int, so an entry
			// without a numeric "level" throws here.
			GameObject rifle = prefabs.transform.Find("rifle_" + i)?.gameObject ?? Rifle(i, int.Parse(table[i + 1].GetProperty("level").GetString()), prefabs);
			// Every entry takes the preloader's position at build time, no rotation and unit
			// scale.
			p.puska[i] = new puskapamtipoz { objekt = p.gameObject, prefab = rifle, A_pozicija = p.transform.position, rotacija = Quaternion.identity, velicina = Vector3.one };
		}
		return p;
	}

	// a placeholder rifle: gunBase with its sights and trigger, and the camera positions with the optics and sight setup
	static GameObject Rifle(int id, int level, GameObject prefabs)
	{
		gunBase gb = Add<gunBase>("rifle_" + id, prefabs);
		gb.gunname = "rifle " + (id + 1);
		// Integer arithmetic: level 1 gives 0, 2 gives 10 / 3 = 3, 3 gives 20 / 3 = 6, and 4 gives
		// 30 / 3 = 10.
		gb.gun_level = (level - 1) * 10 / 3;	// the rifle table's levels 1-4 on gunBase's 0-10 scale
		gb.targetSprite = new[] { Add<SpriteRenderer>("sight_0", gb.gameObject), Add<SpriteRenderer>("sight_1", gb.gameObject), Add<SpriteRenderer>("sight_2", gb.gameObject) };
		gb.trigger_ob = Obj("okidach", gb.gameObject).transform;
		gb.trigger_maxRot = 20;
		GameObject poz = Obj("pozicije_cam", gb.gameObject);
		gun_cameraSetup setup = poz.AddComponent<gun_cameraSetup>();
		setup.campos = new camsetpos[3];
		string[] places = { "00_pogled", "01_stimung", "02_nishan" };
		for (int i = 0; i < 3; i++)
		{
			setup.campos[i] = new camsetpos { name = places[i], pos = Obj(places[i], poz).transform, fov = 40, spd = 2 };
			// The three places step 0.1 to the side: place 2 is at (0.2, 0.05, -0.2); each has a
			// field of view of 40 and speed 2.
			setup.campos[i].pos.localPosition = new Vector3(0.1f * i, 0.05f, -0.2f);
		}
		// No field holds this place; only its name and position under "pozicije_cam" mark it.
		Obj("03_okidach", poz).transform.localPosition = new Vector3(0, -0.1f, 0.1f);
		// The setup camera is built inactive.
		setup.setupCamera = Obj("setup_cam", poz, null, false);
		setup.setupCamera.AddComponent<Camera>();

		gun_opticStimer gos = Add<gun_opticStimer>("optics_tuner", poz);
		gos.GUNbase = gb;
		// The horizontal panel is built with vertical false and the vertical one with vertical
		// true, both pointing back at the same tuner.
		gos.panel_H = OpticsPanel("optics_panel_H", gos, false);
		gos.panel_V = OpticsPanel("optics_panel_V", gos, true);
		gos.H_obj = Obj("optics_wheel_H", gos.gameObject);
		gos.V_obj = Obj("optics_wheel_V", gos.gameObject);
		gos.H_bar = TunerBar("optics_bar_H", gos.gameObject);
		gos.V_bar = TunerBar("optics_bar_V", gos.gameObject);
		gos.optics_back = Add<SpriteRenderer>("optics_back", gos.gameObject);
		gos.sights_back = Add<SpriteRenderer>("sights_back", gos.gameObject);
		gos.optic_info = Obj("optics_info", gos.gameObject);
		gos.optic_direction = Add<gun_opticDirections>("optics_arrow", gos.gameObject);
		gos.optic_direction.arrow = gos.optic_direction.transform;
		gos.optic_direction.sprit = gos.optic_direction.gameObject.AddComponent<SpriteRenderer>();
		// Four arrow directions, a quarter turn apart about the z axis.
		gos.optic_direction.directions = new[] { Quaternion.Euler(0, 0, 0), Quaternion.Euler(0, 0, 90), Quaternion.Euler(0, 0, 180), Quaternion.Euler(0, 0, 270) };
		setup.GOS = gos;
		// The done buttons message the camera setup object, while the left and right sight buttons
		// message the optics tuner.
		setup.opticsBackButton = AnimButton("optics_done", poz, poz, "TravelFromOptics");
		setup.sightBackButton = AnimButton("sight_done", poz, poz, "GoBackFromSightSetup");
		setup.sightLeftButton = AnimButton("sight_left", poz, gos.gameObject, "ChangeSight_L");
		setup.sightRightButton = AnimButton("sight_right", poz, gos.gameObject, "ChangeSight_R");
		return gb.gameObject;
	}

	static GameObject OpticsPanel(string name, gun_opticStimer gos, bool vertical)
	{
		// The panel gets a collider through Button, so it can take clicks.
		gun_opticStimerPanel p = Button(name, gos.gameObject).AddComponent<gun_opticStimerPanel>();
		p.GOS = gos;
		p.vertical = vertical;
		return p.gameObject;
	}

	static tuner_bar TunerBar(string name, GameObject parent)
	{
		tuner_bar bar = Add<tuner_bar>(name, parent);
		bar.tuner_text = Text(name + "_text", bar.gameObject);
		bar.upper_bar = Add<MeshRenderer>(name + "_upper", bar.gameObject).gameObject;
		bar.lower_bar = Add<MeshRenderer>(name + "_lower", bar.gameObject).gameObject;
		bar.kliktaj = bar.gameObject.AddComponent<AudioSource>();
		// Each bar gets its label, upper and lower parts and click sound, with calculation
		// switched on.
		bar.do_calculate_bar = true;
		return bar;
	}

	// a placeholder hall: its assembler with a place for the target and two monitors
	static GameObject Hall(string name, GameObject prefabs)
	{
		room_assembler hall = Add<room_assembler>("hall_" + name, prefabs);
		GameObject h = hall.gameObject;
		// Frames, ads and flags get empty arrays, so a placeholder hall offers places only for one
		// target and two monitors.
		hall.assemblyPosition = new assemblypositions { lcd_frame = new Transform[0], hanging_ads = new Transform[0], table_flag = new Transform[0],
			target_ob = new[] { Obj("target_place", h).transform }, player_monitor = new[] { Obj("monitor_place_0", h).transform, Obj("monitor_place_1", h).transform } };
		return h;
	}
}
