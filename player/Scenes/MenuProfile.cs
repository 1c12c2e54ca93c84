// The host's builder of "1_MENU" (not the game's code): the profile table with its name keyboard, country
// selector and flags, the online account windows, the language list, the suit colours and the exit controls.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds the profile table and the keyboard, country selector, language list, account windows,
	/// suit colours and exit controls. Each is wired into the table, menuMaster, camMenuMessenger
	/// or the language set. It reads the statics countries and flags, so Menu must set them first.
	/// </summary>
	static void MenuProfile(menuMaster mm, camMenuMessenger cam, SWC_LangSet lang)
	{
		GameObject table = Obj("profile_table");
		profileEditorTable pet = table.AddComponent<profileEditorTable>();
		pet.MM = mm;
		pet.skins = new GUISkin();
		pet.name_text = Text("name_text", table);
		pet.country_text = Text("country_text", table);
		pet.country_plane = Button("country_plane", table);
		pet.hangingFlag = Button("hanging_flag", table);
		pet.player_info = Text("player_info", table);
		// The forms are coloured red for name, yellow for age and green for country.
		pet.name_form = Form("name_form", table, new Color(1, 0, 0, 1));
		pet.age_form = Form("age_form", table, new Color(1, 1, 0, 1));
		pet.country_form = Form("country_form", table, new Color(0, 1, 0, 1));
		// The continue button calls ContinueToMenuCheck. It gets its label and Animator while
		// inactive, so it stays hidden until something turns it on.
		pet.continue_button = ProfileEditorButton(pet, "profile_continue", "ContinueToMenuCheck");
		pet.continue_button.SetActive(false);
		pet.animate_flag_continue_button = false;
		Text("continue_label", pet.continue_button, "continue");
		pet.green_continue_button = pet.continue_button.AddComponent<Animator>();
		pet.panel_login = Obj("panel_login", table);
		pet.GO_online_button = Obj("online_button", table);
		pet.online_setup_buttons = Obj("online_setup_buttons", table);
		pet.profile_global_collider = table.AddComponent<BoxCollider>();
		// Only the name and country forms get local colliders; the age form has none. The table
		// itself gets the global collider.
		pet.profile_local_colliders = new BoxCollider[] { pet.name_form.gameObject.AddComponent<BoxCollider>(), pet.country_form.gameObject.AddComponent<BoxCollider>() };
		ProfileEditorButton(pet, "name_button", "edit_NameForm");
		ProfileEditorButton(pet, "country_button", "edit_CountryForm");
		ProfileEditorButton(pet, "language_button", "edit_LanguageForm");
		ProfileEditorButton(pet, "erase_button", "CheckEraseUserProfile");
		mm.profil_kontrole = pet;
		cam.PET = pet;
		FillTexts(lang.profile_screen, table);

		// The name keyboard starts inactive. The table and the keyboard each hold the other.
		keyboardManager keys = Add<keyboardManager>("name_keyboard", table);
		keys.PET = pet;
		keys.skins = new GUISkin();
		keys.gameObject.SetActive(false);
		pet.keyManager = keys;

		// The country selector goes on the countries object built in Menu, and its info points at
		// that same table.
		pet.coselect_gui = countries.gameObject.AddComponent<countrySelectorGUI>();
		pet.coselect_gui.info = countries;
		pet.coselect_gui.skins = new GUISkin();
		pet.flagCodes = flags;

		pet.language_set = Add<SWC_LangGUI>("language_list", table);
		pet.language_set.langset = lang;
		pet.language_set.skins = new GUISkin();

		GameObject account = Obj("user_management", table);
		menuUserManagement mum = account.AddComponent<menuUserManagement>();
		mum.PET = pet;
		mum.skins = new GUISkin();
		mum.mumGUI = account.AddComponent<menuUserManagementGUI>();
		mum.mumGUI.MUM = mum;
		mum.autologin_mark = Sprite("autologin_mark", account);
		mum.create_text = Obj("create_text", account);
		mum.create_options = Obj("create_options", account, null, false);
		// The create button sends "comm_CREATE_NEW" to the account object itself. That is the same
		// function the register button calls.
		mum.create_button = AnimButton("create_online", account, account, "comm_CREATE_NEW");
		AccountButton(mum, "register_button", "comm_CREATE_NEW", "register");
		AccountButton(mum, "login_button", "comm_USE_EXISTING", "login");
		pet.MUM = mum;
		mm.menu_user_management = mum;
		lang.profile_screen.mmGUI = mum.mumGUI;
		lang.notifications.m_management = mum.mumGUI;

		// One suit colour menu is shared by the table, menuMaster and the camera messenger.
		suitColor sc = SuitColorMenu();
		pet.suit_color = sc;
		mm.suit_setup = sc;
		cam.SC = sc;

		exitMenuKontrole exits = Add<exitMenuKontrole>("exit_controls");
		exits.anim = exits.gameObject.AddComponent<Animator>();
		mm.exit_kontrole = exits;
		cam.EMC = exits;
	}

	// the suit colour menu (suitColor) with its colour wheels (colorpickerGUI), also on the PS3 camera rail
	static suitColor SuitColorMenu()
	{
		GameObject suit = Obj("suit");
		suitColor sc = suit.AddComponent<suitColor>();
		sc.GUI_components = Obj("suit_gui", suit);
		// see_pos is 0 and no_see_pos is 3. The suit camera starts inactive.
		sc.see_pos = 0;
		sc.no_see_pos = 3;
		sc.suitCam = Obj("suit_camera", suit, null, false);
		sc.playerName_mesh = Text("suit_name", suit);
		sc.playerCountry_m = Text("suit_country", suit);
		colorpickerGUI picker = Add<colorpickerGUI>("color_picker", suit);
		picker.skins = new GUISkin();
		picker.suit_A = Button("suit_part_A", suit);
		picker.suit_B = Button("suit_part_B", suit);
		sc.cPickerGUI = picker;
		return sc;
	}

	static SpriteRenderer Form(string name, GameObject parent, Color color)
	{
		SpriteRenderer form = Sprite(name, parent);
		form.color = color;
		return form;
	}

	static GameObject ProfileEditorButton(profileEditorTable pet, string name, string function)
	{
		// function_to_call names what a click runs on the table, for example "edit_NameForm" for
		// the name button.
		profileEditorButton b = Button(name, pet.gameObject).AddComponent<profileEditorButton>();
		b.PET = pet;
		b.function_to_call = function;
		return b.gameObject;
	}

	static void AccountButton(menuUserManagement mum, string name, string function, string label)
	{
		menuUserManagement_button b = Button(name, mum.gameObject).AddComponent<menuUserManagement_button>();
		b.MUM = mum;
		b.function_to_call = function;
		Text(name + "_label", b.gameObject, label);
	}

	static anim_button AnimButton(string name, GameObject parent, GameObject target, string message)
	{
		// This uses the same setup as ProfileSwitch in "0_INIT". The collider Button added is the
		// trigger, and the message goes to target.
		GameObject go = Button(name, parent);
		anim_button b = go.AddComponent<anim_button>();
		b.anim = go.AddComponent<Animator>();
		b.triger_colider = go.GetComponent<BoxCollider>();
		b.objectForMessage = target;
		b.messageItself = message;
		return b;
	}
}
