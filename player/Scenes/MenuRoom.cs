// The host's builder of "1_MENU" (not the game's code): the room's stats board, rifle notifier and gun shop,
// suit notice, pellet indicator, award shelf, webshop, debug console, navigation buttons and hotspots.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Wires the room's components to each other and to the shared mm, cam and lang objects. Many
	/// parts are registered with several of these, so each holder refers to the same instance. It
	/// reads mm.menu_user_management and mm.profil_kontrole, so both must be set before it runs.
	/// </summary>
	static void MenuRoom(menuMaster mm, camMenuMessenger cam, SWC_LangSet lang, questionare quest, buy_game_GUI buy)
	{
		// The stats board is taken from statsLCD, not added here; its ticker text and a detail
		// page are placed under it.
		LCDboard lcd = statsLCD;
		GameObject stats = lcd.gameObject;
		lcd.data_TextMesh = Text("stats_ticker", stats);
		lcd.animated_LCD = lcd.data_TextMesh.gameObject;
		detail_STATS_LCD detail = Add<detail_STATS_LCD>("stats_detail", stats);
		detail.MM = mm;
		FillTexts(detail, detail.gameObject);
		// The detail page starts hidden and is kept in lcd.detail_LCD.
		detail.gameObject.SetActive(false);
		lcd.detail_LCD = detail.gameObject;
		// The same board is then registered with the language set, menuMaster and the camera
		// messenger.
		FillTexts(lang.stats_lcd, stats);
		lang.stats_lcd.lcd = lcd;
		mm.lcd_board = lcd;
		cam.LCD = lcd;

		GameObject shop = Obj("gun_shop");
		gunMenu gm = shop.AddComponent<gunMenu>();
		gm.MM = mm;
		gm.cam_menu = cam;
		gm.GI = guns;
		gm.flagMark = Obj("flag_mark", shop);
		gm.panel = Obj("gun_card", shop);
		gm.panelPosition = gm.panel.transform;
		gm.panelAnimation = gm.panel.AddComponent<Animator>();
		gm.CARD_gun_position = Obj("card_gun_position", gm.panel).transform;
		gm.GUN_models_bin = Obj("gun_models", shop);
		// Five card texts in the fixed order model, info, length, weight, name.
		gm.dataRef = new TextMesh[] { Text("card_model", gm.panel), Text("card_info", gm.panel), Text("card_length", gm.panel), Text("card_weight", gm.panel), Text("card_name", gm.panel) };
		// The nav bin sits at the root rather than under the shop. The back and next buttons made
		// at the end are placed in it, so it must exist before they are.
		gm.NAVbuttons = Obj("nav_buttons");
		gm.ROOM_lights = Obj("room_lights", shop);
		gm.GUN_lights = Obj("gun_lights", shop);
		gm.pricetag = Text("card_price", gm.panel);
		gm.icon_buy = Sprite("icon_buy", gm.panel);
		gm.icon_pick = Sprite("icon_pick", gm.panel);
		gm.gun_on_locker = Sprite("gun_on_locker", shop);
		gm.GPC = Add<gunPreviewControl>("gun_preview", gm.panel);
		gm.GPC.gMenu = gm;
		gm.GPC.skins = new GUISkin();
		gm.GPC.pelletTrigger = gm.GPC.gameObject.AddComponent<BoxCollider>();
		gm.led_levels = Add<LED_gunLevels>("level_leds", gm.panel);
		// Four level LEDs, each given a red and a green sprite.
		gm.led_levels.vleha = new LED_gunLevel[4];
		for (int i = 0; i < 4; i++)
		{
			gm.led_levels.vleha[i] = Add<LED_gunLevel>("level_led_" + (i + 1), gm.led_levels.gameObject);
			gm.led_levels.vleha[i].red_light = Sprite("red", gm.led_levels.vleha[i].gameObject);
			gm.led_levels.vleha[i].grn_light = Sprite("green", gm.led_levels.vleha[i].gameObject);
		}
		// These commands share gunMenu_button.command with the rifle buttons, which use 0-11, so
		// card codes must stay outside that range.
		CardButton(gm, "card_choose", 711);
		CardButton(gm, "card_preview", 777);
		CardButton(gm, "card_back", 404);
		gm.gunPositions = new gpos[12];
		cam.touch_circles_gunmenu = new GameObject[12];
		// Twelve slots, where index i is the same in gunPositions, in the button's command and in
		// touch_circles_gunmenu.
		for (int i = 0; i < 12; i++)
		{
			gpos g = gm.gunPositions[i] = new gpos();
			g.name = "rifle_" + (i + 1);
			g.level = i % 4 + 1;	// three rows of four, levels 1-4: the level-1 rifles are 0, 4 and 8
			g.position_onBoard = Obj(g.name + "_place", shop).transform;
			// x = 0.3i - 1.65 lays the slots in one row: slot 0 at -1.65, slot 5 at -0.15, slot 11
			// at 1.65.
			g.position_onBoard.localPosition = new Vector3(i * 0.3f - 1.65f, 0, 0);
			g.gun_sprite = Obj(g.name, g.position_onBoard.gameObject);
			g.gun_sprite.AddComponent<SpriteRenderer>();
			g.gun_model = Obj(g.name + "_model", gm.GUN_models_bin);
			g.flag_position = Obj(g.name + "_flag", g.position_onBoard.gameObject).transform;
			gunMenu_button b = Button(g.name + "_button", g.position_onBoard.gameObject).AddComponent<gunMenu_button>();
			b.GM = gm;
			b.command = i;
			cam.touch_circles_gunmenu[i] = Obj(g.name + "_touch", g.position_onBoard.gameObject);
		}
		mm.gun_menu = gm;

		GameObject notifier = Obj("rifle_notifier");
		gun_notificator gn = notifier.AddComponent<gun_notificator>();
		gn.gm = gm;
		gn.anim = notifier.AddComponent<Animator>();
		gn.titleInfo = Text("rifle_notifier_title", notifier);
		gn.textInfo = Text("rifle_notifier_text", notifier);
		gn.infoInfo = Text("rifle_notifier_info", notifier);
		// Only the title's renderer is listed to hide.
		gn.objects_to_hide = new MeshRenderer[] { gn.titleInfo.GetComponent<MeshRenderer>() };
		gn.gun_preview_sprite = Sprite("rifle_notifier_preview", notifier);
		gun_notificatorButton choose = Button("choose_first_rifle", notifier).AddComponent<gun_notificatorButton>();
		choose.gNotify = gn;
		choose.button = "random";
		// The notifier is handed to the gun menu, menuMaster, the camera messenger and the
		// notification texts.
		gm.gunNotify = gn;
		mm.gun_notify = gn;
		cam.gunNotify = gn;
		lang.notifications.gun_notify = gn;
		FillTexts(lang.notifications, notifier);

		menuNotification_suit suitNote = Add<menuNotification_suit>("suit_notification");
		suitNote.anim = suitNote.gameObject.AddComponent<Animator>();
		mm.suit_notify = suitNote;
		cam.suitNotify = suitNote;
		// The suit notice's text is handed to the language set's menu notifications.
		lang.menu_notifications.suit_color_obj = Text("suit_notification_text", suitNote.gameObject);

		GameObject pellets = Obj("pellet_indicator");
		PELLETinfo pi = pellets.AddComponent<PELLETinfo>();
		pi.indikator = Obj("pellet_display", pellets);
		pi.pellets_text = Text("pellets", pi.indikator);
		pi.daily_text = Text("daily_pellets", pi.indikator);
		mm.pellet_indikator = pi;
		cam.pellets_info = pi;

		GameObject shelf = Obj("award_shelf");
		awardsGUI awards = shelf.AddComponent<awardsGUI>();
		awards.question = quest;
		awards.aWard = new GameObject[4];
		awards.aButton = new anim_button[4];
		for (int i = 0; i < 4; i++)
		{
			awards.aWard[i] = Obj("award_" + (i + 1), shelf, null, false);
			awards.aButton[i] = AnimButton("award_button_" + (i + 1), shelf, shelf, i == 0 ? "" : "Level_" + (i + 1));	// no explanation for the first level
			awards.aButton[i].triger_colider.enabled = false;	// hidden until the shelf shows its buttons
		}
		// Unlike the award buttons, which are aimed at the shelf, the back button targets the
		// camera messenger's object with HIDE_awardGUI.
		awards.back_button = AnimButton("award_back", shelf, cam.gameObject, "HIDE_awardGUI");
		cam.awardUI = awards;
		lang.notifications.awards = awards;

		GameObject webshop = Obj("webshop");
		shopMonitor sm = webshop.AddComponent<shopMonitor>();
		sm.MM = mm;
		// The five buy_ commands carry the same pellet amounts as the billing manager's
		// AddPellets_ methods.
		foreach (string item in new[] { "buy_500", "buy_1250", "buy_2250", "buy_3500", "buy_5000", "tour", "rifles", "riflespellets" })
		{
			shopMonitorButton b = Button("shop_" + item, webshop).AddComponent<shopMonitorButton>();
			b.command = item;
		}
		FillTexts(lang.webshop, webshop);
		mm.shop = sm;
		buy.shop = sm;
		buy.shopObject = webshop;
		buy.UserManagement = mm.menu_user_management.gameObject;
		Add<SWC_BillingManager>("BM");

		GameObject console = Obj("debug_console");
		info_debug dbg = console.AddComponent<info_debug>();
		dbg.console = console.AddComponent<info_console>();
		// Five console rows, each an icon text and a line text, numbered 0-4.
		dbg.console.console_display = new consoleDISPLAY[5];
		for (int i = 0; i < 5; i++) dbg.console.console_display[i] = new consoleDISPLAY { console_display_icon = Text("console_icon_" + i, console), console_display_info = Text("console_line_" + i, console) };
		dbg.purchases = console.AddComponent<info_purchases>();
		FillTexts(dbg.purchases, console);
		GUIconsoleButton cb = Button("console_button", console).AddComponent<GUIconsoleButton>();
		cb.console = dbg.console;
		mm.debug_console = dbg;
		mm.debug_console_debug = true;

		// Back and next go into the gun menu's nav bin and drive the camera messenger through cam
		// and cam.anim.
		foreach (string nav in new[] { "_back", "_next" })
		{
			menuNAVbutton b = Button(nav, gm.NAVbuttons).AddComponent<menuNAVbutton>();
			b.CNN = cam;
			b.Anim = cam.anim;
		}
		cam.touch_circles_profile = new GameObject[] { Obj("touch_profile", mm.profil_kontrole.gameObject) };
		cam.touch_circles_exits = new GameObject[] { Obj("touch_exit") };
		// The first six hotspots are in-menu places and the last six are game-mode starters.
		Hotspot(cam, "to_suit", false);
		Hotspot(cam, "gunshop", false);
		Hotspot(cam, "to_shop", false);
		Hotspot(cam, "to_results", false);
		Hotspot(cam, "to_awards", false);
		Hotspot(cam, "to_stats", false);
		Hotspot(cam, "exit", true);
		Hotspot(cam, "practice", true);
		Hotspot(cam, "monthly", true);
		Hotspot(cam, "special", true);
		Hotspot(cam, "button_qualify", true);
		Hotspot(cam, "button_finale", true);
	}

	// a button on the gun card: choose the rifle (711), turn the 3D preview (777), put the card back (404)
	static void CardButton(gunMenu gm, string name, int command)
	{
		gunMenu_button b = Button(name, gm.panel).AddComponent<gunMenu_button>();
		b.GM = gm;
		b.command = command;
	}

	// a place in the room the camera goes to (in-menu), or a panel button that starts a game mode (starter)
	static triggerInMenu Hotspot(camMenuMessenger cam, string place, bool starter)
	{
		// Each trigger hangs under the camera messenger's object and shares its animator; callers
		// here ignore the returned component.
		triggerInMenu t = Button("trigger_" + place, cam.gameObject).AddComponent<triggerInMenu>();
		t.place = place;
		t.CNN = cam;
		t.Anim = cam.anim;
		t.starter_panel = starter;
		return t;
	}
}
