// The host's builder of "1_MENU" (not the game's code): the menu room. The menuMaster object (tag GAMEMASTER)
// holds the menu's questionare, notification bar, camera notices, buy-the-game window and score check, as the
// scene held them; the camera's animator sends its clips' events to camMenuMessenger (the player's `send`).
using UnityEngine;

public static partial class Scenes
{
	// the data tables the room's parts read, built first: each parses its file when it starts
	static countryInfo countries;
	/// <summary>
	/// These statics are set again each time Menu builds "1_MENU". MenuProfile later reads
	/// countries and flags, and MenuBoards reads federations and rankings, so Menu must set them
	/// before calling those helpers.
	/// </summary>
	static flagcodesInfo flags;
	static gundatInfo guns;
	static saveziInfo federations;
	static worldrankInfo rankings;
	static LCDboard statsLCD;

	/// <summary>
	/// The order matters. The data tables and stats board come first, then the camera rig,
	/// menuMaster and its parts, and the language set. The helpers run last: MenuProfile, then
	/// MenuRoom, then MenuBoards, then Langoo. MenuBoards looks up objects by name and through
	/// Camera.main, so everything it finds must be built before it runs.
	/// </summary>
	static void Menu()
	{
		GameObject data = Obj("menu_data");
		countries = Add<countryInfo>("countries", data);
		countries.tag = "countryInfo";
		countries.JSONdatafile = Resources.Load<TextAsset>("Data/countries");
		flags = Add<flagcodesInfo>("flag_codes", data);
		flags.JSONdatafile = Resources.Load<TextAsset>("Data/flagcodes");
		guns = Add<gundatInfo>("gun_data", data);
		guns.JSONdatafile = Resources.Load<TextAsset>("Data/guns");
		federations = Add<saveziInfo>("federations_data", data);
		federations.JSONdatafile = Resources.Load<TextAsset>("Data/savezi");
		rankings = Add<worldrankInfo>("rankings_data", data);
		rankings.JSONdatafile = Resources.Load<TextAsset>("Data/worldrank");

		// the stats board starts before menuMaster, whose start sets the language and so starts the board's ticker
		statsLCD = Add<LCDboard>("stats_board");

		GameObject rig = Obj("menu_camera");
		// The camera is a child of the rig and is tagged MainCamera. That tag is how Camera.main
		// finds it later, when MenuBoards sets the slider's camera and the book rail's positions.
		MainCamera(rig);
		camMenuMessenger cam = rig.AddComponent<camMenuMessenger>();
		cam.anim = rig.AddComponent<Animator>();
		cam.camOverlay = Sprite("cam_overlay", rig);

		GameObject mmGo = Obj("menuMaster", null, "GAMEMASTER");
		menuMaster mm = mmGo.AddComponent<menuMaster>();
		mm.persist_prefab = Prefab("_PERSISTENCE_PRO");
		mm.persist_debug = true;
		mm.savezi_debug = true;
		mm.cam_menu = cam;
		// menuMaster and camMenuMessenger each hold the other.
		cam.MM = mm;

		questionare quest = mmGo.AddComponent<questionare>();
		quest.MM = mm;
		quest.skins = new GUISkin();
		quest.audioApplause = mmGo.AddComponent<AudioSource>();
		// Apply fills the questionare from the JSON in Data/menu_questionare. This happens after
		// its references to MM, skins and the applause source are already set.
		Apply(quest, "Data/menu_questionare");

		notifyGUI_bar bar = mmGo.AddComponent<notifyGUI_bar>();
		bar.icons = NotifyIcons();
		camNotifications notes = mmGo.AddComponent<camNotifications>();
		CamNotices(notes, rig);
		buy_game_GUI buy = mmGo.AddComponent<buy_game_GUI>();
		BuyGameWindow(buy);
		mm.score_check = mmGo.AddComponent<scoreCheck>();
		mm.score_check.MM = mm;

		// The language set is tagged LANGOO and gets the English and German files. Each of its
		// sub-holders gets references to parts built above; buy_game_GUI is shared by two of them.
		// Its room texts get their own objects under "room_texts".
		SWC_LangSet lang = Add<SWC_LangSet>("SWC_LangSet");
		lang.tag = "LANGOO";
		lang.lang_json = LanguageFiles();
		lang.default_ref.menumaster = mm;
		lang.some_gui.buy_game_gui = buy;
		lang.notifications.buy_game_gui = buy;
		lang.notifications.cam_notify = notes;
		// The "server_unavailable" notice starts inactive on the camera rig.
		lang.notifications.server_unav = Obj("server_unavailable", rig, null, false);
		lang.profile_screen.quest = quest;
		FillTexts(lang.room_text, Obj("room_texts"));

		MenuProfile(mm, cam, lang);
		MenuRoom(mm, cam, lang, quest, buy);
		MenuBoards(mm, cam, lang, quest);
		Langoo(quest);
	}

	static SpriteRenderer Sprite(string name, GameObject parent)
	{
		return Obj(name, parent).AddComponent<SpriteRenderer>();
	}

	static TextAsset[] LanguageFiles()
	{
		// English is index 0 and German is index 1.
		return new TextAsset[] { Resources.Load<TextAsset>("Lang/0_english"), Resources.Load<TextAsset>("Lang/1_german") };
	}

	// every TextMesh field of a holder gets its own text object, as the scene's texts were
	static void FillTexts(object holder, GameObject parent)
	{
		// Type.GetFields() with no flags returns only public fields. A TextMesh field that already
		// holds a value is skipped. So a text assigned before the call is kept and not replaced.
		foreach (System.Reflection.FieldInfo f in holder.GetType().GetFields())
			if (f.FieldType == typeof(TextMesh) && f.GetValue(holder) == null) f.SetValue(holder, Text(f.Name, parent));
	}

	static notifyicons[] NotifyIcons()
	{
		// There are seven icons, in this order. Each one's texture is loaded from "icons/notify_"
		// plus its name; for example, index 4 loads "icons/notify_bronze".
		string[] names = { "thumb", "error", "notify", "success", "bronze", "silver", "gold" };
		notifyicons[] icons = new notifyicons[names.Length];
		for (int i = 0; i < names.Length; i++) icons[i] = new notifyicons { nme = names[i], ico = Resources.Load<Texture2D>("icons/notify_" + names[i]) };
		return icons;
	}

	static void CamNotices(camNotifications notes, GameObject rig)
	{
		GameObject note = Obj("cam_notification", rig);
		notes.note_position = note.transform;
		notes.notification.not_pos = note.transform;
		notes.notification.notify = note.AddComponent<Animator>();
		notes.notification.tekst = Text("cam_notification_text", note);
		// ears holds ear_left, ear_right and ear_down at positions 0, 1 and 2. Those are the ear
		// numbers the three versions below carry.
		notes.notification.ears = new SpriteRenderer[] { Sprite("ear_left", note), Sprite("ear_right", note), Sprite("ear_down", note) };
		notes.notification.bars = Sprite("bars", note);
		notes.notification.versions = new notez[] {
			new notez { name = "rifle", anim_in = "show", anim_out = "hide", pos = new Vector3(-1, 0.5f, 2), ear = 0, bar_visible = true },
			new notez { name = "practice", anim_in = "show", anim_out = "hide", pos = new Vector3(1, 0.5f, 2), ear = 1, bar_visible = true },
			new notez { name = "test_practice", anim_in = "show", anim_out = "hide", pos = new Vector3(0, 0.5f, 2), ear = 2, bar_visible = false } };
	}

	static void BuyGameWindow(buy_game_GUI buy)
	{
		buy.skins = new GUISkin();
		// features gets four empty slots. The resolutions run from "small" to "huge", and margins
		// and font sizes grow with each one: the top margin goes 60, 90, 150, 200.
		buy.features = new string[4];
		buy.intro_pic = Resources.Load<Texture2D>("gui/buy_game_intro");
		buy.resolutions = new resolution_version[] {
			new resolution_version { nme = "small", top_margin = 60, bottom_margin = 40, title_font_size = 17, sidebar_font_size = 11 },
			new resolution_version { nme = "mid", top_margin = 90, bottom_margin = 60, title_font_size = 23, sidebar_font_size = 13 },
			new resolution_version { nme = "big", top_margin = 150, bottom_margin = 80, title_font_size = 29, sidebar_font_size = 15 },
			new resolution_version { nme = "huge", top_margin = 200, bottom_margin = 100, title_font_size = 33, sidebar_font_size = 17 } };
	}
}
