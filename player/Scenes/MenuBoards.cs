// The host's builder of "1_MENU" (not the game's code): the results board, the monthly and special
// tournament panels, and the federations and world rankings books.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds the results board, the monthly and special tournament panels, and the book. It relies
	/// on state set earlier by Menu: mm.score_check, the statics federations and rankings, the
	/// tagged main camera, and the hotspots it finds by name.
	/// </summary>
	static void MenuBoards(menuMaster mm, camMenuMessenger cam, SWC_LangSet lang, questionare quest)
	{
		GameObject results = Obj("results_board");
		LCD_leaderboard board = results.AddComponent<LCD_leaderboard>();
		board.MM = mm;
		// The board's own texts are filled first. Each tournament LCD then gets its texts under
		// its own object.
		FillTexts(board, results);
		board.tour_THREE_LCD = Add<tour_three_LCD>("results_three", results);
		FillTexts(board.tour_THREE_LCD, board.tour_THREE_LCD.gameObject);
		board.tour_HUNDRED_LCD = Add<tour_hundred_LCD>("results_hundred", results);
		FillTexts(board.tour_HUNDRED_LCD, board.tour_HUNDRED_LCD.gameObject);
		board.tour_HUNDRED_LCD.THS = Add<tour_hundred_slider>("results_hundred_slider", board.tour_HUNDRED_LCD.gameObject);
		// sliding_list is the name_s text that FillTexts created two lines above. This line must
		// follow that call, or name_s is still empty.
		board.tour_HUNDRED_LCD.THS.sliding_list = board.tour_HUNDRED_LCD.name_s.gameObject;
		board.tour_HUNDRED_LCD.THS.kamera = Camera.main;
		board.tour_HUNDRED_LCD.THS.gameObject.AddComponent<BoxCollider>().size = new Vector3(4, 4, 0.1f);	// over the whole list
		// The hundred and offline panels are fully wired before being switched off. The
		// three-tournament panel is the only one left active.
		board.tour_HUNDRED_LCD.gameObject.SetActive(false);
		board.tour_OFFLINE_LCD = Add<tour_offline_LCD>("results_offline", results);
		FillTexts(board.tour_OFFLINE_LCD, board.tour_OFFLINE_LCD.gameObject);
		board.tour_OFFLINE_LCD.gameObject.SetActive(false);
		board.button_group = Obj("results_buttons", results, null, false);
		// There are six buttons, each named "results_" plus its command, for example
		// "results_top100". They sit in a group that starts inactive.
		foreach (string comm in new[] { "mon_qual", "mon_fin", "jalrato_qual", "jalrato_fin", "top100", "back" })
		{
			button_resultPanel b = Button("results_" + comm, board.button_group).AddComponent<button_resultPanel>();
			b.command = comm;
			b.lcd = board;
		}
		// must_be_logged is assigned before FillTexts runs on the same holder. FillTexts therefore
		// skips it, and it stays the offline LCD's main_message.
		lang.results_lcd.must_be_logged = board.tour_OFFLINE_LCD.main_message;
		FillTexts(lang.results_lcd, results);
		lang.results_lcd.lcd = board;
		mm.score_check.lcd_leaderboard = board;
		cam.lcd_board = board;
		cam.lcd_trigr = Obj("results_trigger", results);

		GameObject tour = Obj("monthly_tournament");
		tourOperator op = tour.AddComponent<tourOperator>();
		op.MM = mm;
		FillTexts(op, tour);
		op.pBar = Add<percentageBar>("month_bar", tour);
		op.pBar.bar = Obj("month_bar_fill", op.pBar.gameObject).transform;
		op.pBar.percent_text = Text("month_bar_text", op.pBar.gameObject);
		// the panel's qualify and final buttons (the room's starter hotspots) are what the access opens and closes
		op.qualify_collider = UnityHost.Find("trigger_button_qualify").GetComponent<BoxCollider>();
		// If no object with either name has been built, Find comes back null before GetComponent
		// is called.
		op.finale_collider = UnityHost.Find("trigger_button_finale").GetComponent<BoxCollider>();
		lang.tour_gui.tour = op;
		FillTexts(lang.tour_gui, tour);
		mm.tour_operator = op;

		// The special tournament panel starts inactive. Apply fills its tours from
		// Data/special_tournaments, and each tour then gets a hidden logo and rifle object. A
		// tour's name and month build the object names: "logo_" plus name, "_", month.
		GameObject special = Obj("special_tournament", null, null, false);
		specialTour_composition sp = special.AddComponent<specialTour_composition>();
		sp.MM = mm;
		sp.ani = special.AddComponent<Animator>();
		Apply(sp, "Data/special_tournaments");
		foreach (tour_elementos t in sp.tour)
		{
			t.logo = Obj("logo_" + t.name + "_" + t.month, special, null, false);
			t.rifle = Obj("rifle_" + t.name + "_" + t.month, special, null, false);
		}
		GameObject calendar = Obj("calendar", special);
		// month_indicator must already have at least 12 slots. Index i gets the text "month_" + (i
		// + 1); index 0 is "month_1" and shows "1".
		for (int i = 0; i < 12; i++) sp.month_indicator[i] = new monthindicator { indicator_text = Text("month_" + (i + 1), calendar, "" + (i + 1)) };
		sp.calendar = calendar;
		sp.tourDescript = Obj("tour_description", special).AddComponent<MeshRenderer>();
		sp.specialTourBar = Obj("special_bar", special);
		specialTour_BAR bar = sp.specialTourBar.AddComponent<specialTour_BAR>();
		bar.tour_comp = sp;
		bar.day_bar = Obj("day_bar", sp.specialTourBar);
		bar.day_bar.AddComponent<SpriteRenderer>();
		bar.bar_bin = Obj("day_bars", sp.specialTourBar);
		bar.tourdata = Text("tour_data", sp.specialTourBar);
		bar.bar_mark.startmark = Obj("start_mark", sp.specialTourBar);
		bar.bar_mark.endmark = Obj("end_mark", sp.specialTourBar);
		bar.bar_mark.finalmark = Obj("final_mark", sp.specialTourBar);
		bar.bar_mark.s_text = Text("start_text", bar.bar_mark.startmark);
		bar.bar_mark.e_text = Text("end_text", bar.bar_mark.endmark);
		bar.bar_mark.f_text = Text("final_text", bar.bar_mark.finalmark);
		bar.bar_mark.button_text = Text("sign_in_text", sp.specialTourBar);
		// The four bar colours are grey for an ordinary day, green for a tour day, yellow for the
		// final day and red for mayday.
		bar.bar_colors = new barcolore { classic = Color.grey, tourday = Color.green, finlday = Color.yellow, mayday = Color.red };
		sp.jalratoBAR = bar;
		foreach (string comm in new[] { "sign_in", "back" })
		{
			specialTour_button b = Button("special_" + comm, special).AddComponent<specialTour_button>();
			b.jalrato = sp;
			b.comm = comm;
		}
		// The monthly operator and menuMaster both hold the same special tournament.
		op.SP = sp;
		mm.jalrato_tour_comp = sp;

		GameObject book = Obj("book");
		biljeznica teka = book.AddComponent<biljeznica>();
		teka.rank_page = Obj("book_rankings_detail", book, null, false);
		teka.savez_page = Obj("book_federations_detail", book, null, false);
		FillTexts(lang.inbook, book);
		cam.fromBookTrigg = Hotspot(cam, "to_book", false);
		camMenuChanger rail = BookRail(book);

		GameObject fed = Obj("federations", book);
		saveziMonitor sm = fed.AddComponent<saveziMonitor>();
		sm.sinfo = federations;
		sm.teka = teka;
		sm.question = quest;
		sm.watchingInfoText = Text("federations_watching", fed);
		// Ten rows are built, "federation_1" through "federation_10".
		sm.monitorBar = new savezi_monitor_bar[10];
		sm.CAM_CHANGER = rail;
		for (int i = 0; i < 10; i++)
		{
			GameObject row = Obj("federation_" + (i + 1), fed);
			sm.monitorBar[i] = new savezi_monitor_bar();
			FillTexts(sm.monitorBar[i], row);
			// each row's link reads the row's own texts
			saveziMonitorURL_button url = Button("federation_" + (i + 1) + "_link", row).AddComponent<saveziMonitorURL_button>();
			url.savezi = sm;
			// The link holds the very TextMesh objects FillTexts just created for this row. That
			// is why it is built after FillTexts.
			url.savez_title = sm.monitorBar[i].NAME;
			url.savez_alias = sm.monitorBar[i].ALIAS;
			url.savez_link = sm.monitorBar[i].WEB;
		}
		foreach (string comm in new[] { "go_next", "go_back", "exit_book", "showSavez" })
		{
			saveziMonitorButton b = Button("federations_" + comm, fed).AddComponent<saveziMonitorButton>();
			b.MONITOR = sm;
			b.command = comm;
		}
		mm.savezi_monitor = sm;

		GameObject ranks = Obj("rankings", book);
		ranglistaMonitor rm = ranks.AddComponent<ranglistaMonitor>();
		rm.rinfo = rankings;
		rm.teka = teka;
		rm.watchingInfoText = Text("rankings_watching", ranks);
		// The rankings book follows the federations book, with ten rows, but its rows have no link
		// buttons and it has no question reference.
		rm.monitorBar = new worldrank_monitor_bar[10];
		rm.CAM_CHANGER = rail;
		for (int i = 0; i < 10; i++)
		{
			rm.monitorBar[i] = new worldrank_monitor_bar();
			FillTexts(rm.monitorBar[i], Obj("ranking_" + (i + 1), ranks));
		}
		foreach (string comm in new[] { "go_next", "go_back", "exit_book", "showRanks" })
		{
			ranglistaMonitorButton b = Button("rankings_" + comm, ranks).AddComponent<ranglistaMonitorButton>();
			b.MONITOR = rm;
			b.command = comm;
		}
		for (int c = 0; c < 2; c++)	// the category tabs: men, women
		{
			// The two tabs have slotButton set and the command "category". com holds 0 or 1 to
			// pick the tab.
			ranglistaMonitorButton tab = Button("rankings_category_" + c, ranks).AddComponent<ranglistaMonitorButton>();
			tab.MONITOR = rm;
			tab.slotButton = true;
			tab.command = "category";
			tab.com = c;
		}
	}

	// the camera rail (camMenuChanger) the books leave through, only as far as they use it: position 2 with its
	// sub-positions, where the camera already stands
	static camMenuChanger BookRail(GameObject book)
	{
		// There are three positions, each with three sub-positions. Every sub-position reuses its
		// parent position's transform and has an empty switchAddons array.
		camMenuChanger rail = Add<camMenuChanger>("book_camera_rail", book);
		rail.camOverlay = Sprite("book_rail_overlay", rail.gameObject);
		rail.NAVbuttons = Obj("book_rail_nav", rail.gameObject);
		rail.camPozitions = new menucampos[3];
		for (int i = 0; i < 3; i++)
		{
			menucampos p = rail.camPozitions[i] = new menucampos { name = "position_" + i, pozicija = Obj("rail_position_" + i, rail.gameObject).transform };
			// This reads Camera.main, so it needs the tagged camera that Menu built before
			// MenuBoards.
			p.pozicija.position = Camera.main.transform.position;
			p.trigger_specifics = Obj("rail_triggers_" + i, rail.gameObject);
			p.subPozicija = new menucamsubpos[3];
			for (int j = 0; j < 3; j++) p.subPozicija[j] = new menucamsubpos { name = "sub_" + j, pozicija = p.pozicija, switchAddons = new GameObject[0] };
		}
		return rail;
	}
}
