// The host's builder of "0_INIT" (not the game's code): the first-run front-end of GAME_INIT with its
// agreement, register, login and profile layers.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds "0_INIT". GAME_INIT gets the persistence singleton and a loader object. The four
	/// layers are built one after another and listed in InputLayers at the very end, once all of
	/// them exist.
	/// </summary>
	static void Init()
	{
		MainCamera();
		GAME_INIT gi = Add<GAME_INIT>("GAME_INIT");
		gi.persist = persistence.instance;
		gi.LOADER_anim = Obj("loader_anim");

		GameObject agreement = Obj("agreement_layer");
		welcomeMenu welcome = agreement.AddComponent<welcomeMenu>();
		welcome.main = gi;
		Text("agreement_text", agreement, "Terms of use");
		// The agree button holds the welcomeMenu, and that welcomeMenu holds GAME_INIT as main. A
		// click's command "agree" therefore reaches GAME_INIT only through welcomeMenu.
		welcomeMenu_button agree = Button("agree", agreement).AddComponent<welcomeMenu_button>();
		agree.wMENU = welcome;
		agree.command = "agree";
		Text("agree_label", agree.gameObject, "I agree");

		GameObject register = Obj("register_layer");
		ProfileSwitch("register", register, gi);
		GameObject login = Obj("login_layer");
		ProfileSwitch("login", login, gi);

		GameObject profile = Obj("profile_layer");
		profileMenu pm = profile.AddComponent<profileMenu>();
		pm.main = gi;
		// Four fields are built in this order. Name has type 0. Age has type 2 and starts at "18".
		// Country and team have type 3. Each field is clicked through an object named after it
		// plus "_field", for example "age_field".
		pm.inputi = new InputMesh[] { Field(pm, "name", 0, ""), Field(pm, "age", 2, "18"), Field(pm, "country", 3, ""), Field(pm, "team", 3, "") };
		// The message box starts inactive. The team options built below also start inactive.
		pm.messageObject = Obj("message", profile, null, false);
		pm.messageText = Text("message_text", pm.messageObject);
		pm.teamButton = ProfileButton(pm, "team", "team_button");
		pm.teamOptions = Obj("team_options", profile, null, false);
		foreach (string comm in new[] { "join_team", "create_team", "cancel_team" }) ProfileButton(pm, comm, comm, pm.teamOptions);
		foreach (string comm in new[] { "age_take", "age_add", "done" }) ProfileButton(pm, comm, comm);
		pm.visualities = Obj("visualities", profile);
		// The loaded-profile display is a plain object created with new. Its three texts sit under
		// an inactive "loaded_profile" object.
		pm.loded = new loadedoptionsdisplay();
		pm.loded.LoadedProfileObject = Obj("loaded_profile", profile, null, false);
		pm.loded.LoadedProfile_name = Text("loaded_name", pm.loded.LoadedProfileObject);
		pm.loded.LoadedProfile_country = Text("loaded_country", pm.loded.LoadedProfileObject);
		pm.loded.LoadedProfil_team = Text("loaded_team", pm.loded.LoadedProfileObject);

		countryInfo countries = Add<countryInfo>("countries");
		countries.tag = "countryInfo";
		// The countries table is tagged countryInfo and reads Data/countries. Its selector GUI
		// goes on the same object and points back at it.
		countries.JSONdatafile = Resources.Load<TextAsset>("Data/countries");
		countries.gameObject.AddComponent<countrySelectorGUI>().info = countries;

		// The order here is agreement, register, login, profile.
		gi.InputLayers = new GameObject[] { agreement, register, login, profile };
	}

	// the register and login layers' buttons, which sent TrySwitchToProfile to GAME_INIT
	static void ProfileSwitch(string name, GameObject layer, GAME_INIT gi)
	{
		// The anim_button uses the BoxCollider that Button added as its trigger. Its Animator is
		// added to the same object.
		GameObject go = Button(name, layer);
		anim_button b = go.AddComponent<anim_button>();
		b.anim = go.AddComponent<Animator>();
		b.triger_colider = go.GetComponent<BoxCollider>();
		b.objectForMessage = gi.gameObject;
		b.messageItself = "TrySwitchToProfile";
		Text(name + "_label", go, name);
	}

	static InputMesh Field(profileMenu pm, string name, int type, string data)
	{
		InputMesh field = new InputMesh();
		field.name = name;
		field.type = type;
		field.tData = data;
		field.selektor = ProfileButton(pm, name, name + "_field");
		// The text is a child of the field's button and shows the field's starting data, for
		// example "18" for age.
		field.tMesh = Text(name + "_text", field.selektor, data);
		return field;
	}

	static GameObject ProfileButton(profileMenu pm, string command, string name, GameObject parent = null)
	{
		// When no parent is given, the button hangs under the profileMenu's own object.
		GameObject go = Button(name, parent ?? pm.gameObject);
		profileMenu_button b = go.AddComponent<profileMenu_button>();
		b.pMENU = pm;
		b.command = command;
		return go;
	}
}
