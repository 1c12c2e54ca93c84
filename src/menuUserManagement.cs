/*
 * Runs the account creation and login menu as an IMGUI overlay whose current panel is the delegate
 * in shown_window, swapped among mumGUI panels picked by screen height. The Try* methods check the
 * input and build JSON with prase. Coroutines then POST that JSON as a UNITY_json form field to
 * serverURL plus a path. Each reply is split into a string array whose first element, SUCCESS or
 * FAIL, picks the branch that updates PET.persist savefile fields and the server login state.
 * PET.message_is_shown is a shared gate that the comm_* entry points check before acting, and it
 * is cleared again once a request finishes. ComposeAndShowMessageWindow can keep the previous
 * panel in back_window so the Back button can restore it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

[Serializable]
public class menuUserManagement : MonoBehaviour {

public profileEditorTable PET;
public menuUserManagementGUI mumGUI;
[HideInInspector]
public jsonPRASE prase = new jsonPRASE();
	public GUISkin skins;
	public anim_button create_button;
	public GameObject create_text;
	public GameObject create_options;
	public bool show_input_screen = false;
	public SpriteRenderer autologin_mark;
	/// <summary>
	/// Panel drawn on every OnGUI pass through DynamicInvoke with no arguments, so each assigned
	/// target must take no parameters.
	/// </summary>
	public Delegate shown_window;
	/// <summary>
	/// Panel restored by the Back button; it is only updated when a message is composed with
	/// to_back true, otherwise it keeps its old value.
	/// </summary>
	public Delegate back_window;
	[HideInInspector]
	public float gui_width;
	[HideInInspector]
	public float center_gui;
	[HideInInspector]
	public float field_width;
	[HideInInspector]
	public float right_button_w;
	[HideInInspector]
	public string user_mail;
	[HideInInspector]
	public string user_pass;
	[HideInInspector]
	public string rept_pass;
	[HideInInspector]
	public string message_title;
	[HideInInspector]
	public string message_content;
	[HideInInspector]
	public float message_timer = 3.0f;
	[HideInInspector]
	public bool show_back;
	[HideInInspector]
	public bool show_forward;
	public float login_timeout = 5.0f;
	

	public string daily_awards_sub = "daily award: ";
	public string pellets_sub = " pellets";
	

	public bool debug = true;

	/// <summary>
	/// Gives shown_window a target from construction, so BaseGUI_background has something to invoke
	/// even before any comm_ method picks a panel.
	/// </summary>
	public menuUserManagement () {
		shown_window = new Action(CreateUserGUI_big);
	}
	
	public virtual void Start () {
		baseGUI_sizes();

	}



	/// <summary>
	/// Screen.width is an int, so the halving is integer division before conversion to float; for
	/// width 1280: gui_width 640, center_gui 320, field_width 620, right_button_w (1280-620)/2 =
	/// 330.
	/// </summary>
	public virtual void baseGUI_sizes () {
		gui_width = Screen.width/2;
		center_gui = Screen.width/2 - gui_width/2;
		field_width = gui_width - 20;
		right_button_w = (Screen.width - field_width)/2;
	}

	/// <summary>
	/// Height 800 or more picks the big panel, 600 to 799 the mid one, below 600 the small one; the
	/// same thresholds are used wherever a panel is chosen below.
	/// </summary>
	public virtual void  ShowWelcomeMessage () {
		baseGUI_sizes();
		if( Screen.height >= 800 ) {
		shown_window = new Action(mumGUI.helloGUI_big);
		}
		else if (Screen.height >= 600 ) {
		shown_window = new Action(mumGUI.helloGUI_mid);
		}
		else {
		shown_window = new Action(mumGUI.helloGUI_small);
		}
		show_input_screen = true;
		// Closes the gate so the comm_ entry points ignore clicks while the greeting is up.
		PET.message_is_shown = true;
		
	}

	public virtual void CheckIfUserIsLoggedIn () {
		Dbg("checking if user is logged in and colorising autologin marker properly");
		if( PET.persist.server.user_logged_in ) {
		autologin_mark.color = Color.green;
		}
		else {
		autologin_mark.color = Color.red;
		}
	}

	public virtual void OnGUI () {
		    GUI.skin = skins;
			// Nothing is drawn while show_input_screen is false, but shown_window keeps its last
			// panel for the next time the overlay opens.
			if( show_input_screen ) {
				BaseGUI_background();
	
			}
	}

	public virtual void BaseGUI_background () {
	GUI.Box(new Rect(0,0,Screen.width,Screen.height), string.Empty);
	GUI.Box(new Rect(0,0,Screen.width,Screen.height), string.Empty);
	// Central column is 20 wider on each side than the field area; with width 1280 it spans x 300
	// to 960.
	GUI.Box(new Rect(center_gui-20,0,field_width+40,Screen.height), string.Empty, "Button");
		// Runs whichever panel is current; swapping shown_window from a button handler takes
		// effect on the next GUI pass.
		shown_window.DynamicInvoke(null);
	}

	

	public virtual void CreateUserGUI_small () {

	}

	public virtual void CreateUserGUI_big () {

	}

	public virtual void LoginUserGUI_small () {

	}

	public virtual void LoginUserGUI_big () {

	}

	/// <summary>
	/// Back restores back_window and keeps the overlay open; Continue hides the whole overlay but
	/// leaves shown_window on this message panel.
	/// </summary>
	public virtual void ShowMessageGUI () {
	GUI.Label( new Rect(center_gui-20, 50, field_width+40, 25), message_title, "Button");
	GUI.Label( new Rect(center_gui-20, 80, field_width+40, 200), message_content, "Button");
		if( show_back ) {
		if(GUI.Button (new Rect (0, Screen.height/2, right_button_w - 30, 40), "Back", "Button")) {
		shown_window = back_window;
		}
		}
		if( show_forward ) {
		// Continue is placed so its right edge meets the screen edge; with width 1280 and
		// right_button_w 330 it spans x 960 to 1280.
		if(GUI.Button (new Rect (Screen.width - right_button_w + 10 , Screen.height/2, right_button_w - 10, 40), "Continue", "Button")) {
			show_input_screen = false;
		}
		}

	}

	public virtual void TryCreateNewAccount () {

		Dbg("trying to create new account");
		// The account request is sent only when both the mail and the matching passwords pass the
		// checks below.
		if( CheckMailValidity(user_mail) && CheckPassValidity(user_pass, rept_pass) ) {

			if( PET.persist != null ) {
			PET.persist.savefile.PLAYER_MAIL = user_mail;
			PET.persist.savefile.PLAYER_PASS = user_pass;
			PET.persist.savefile.PLAYER_NAME = PET.name_text.text;
			PET.persist.savefile.PLAYER_AGE = 0;
			PET.persist.savefile.PLAYER_COUNTRY = PET.country_text.text;

			}

		// Action "create" tells the server which account operation the JSON carries.
		string json = prase.ComposeUserManagementJSON(PET.persist.server, PET.persist.savefile, "create");


		StartCoroutine(UserCreate(PET.persist.server, json));
		
		}
		else {
		
		// Back is enabled so the user can return to the form, and the gate is reopened so the
		// entry points react again.
		ComposeAndShowMessageWindow("WARNING", "Please enter a valid e-mail, and the same password of at least 4 characters twice", true, false);
		PET.message_is_shown = false;

		}
	}

	/// <summary>
	/// Shows a wait prompt, suspends at yield until the request completes, hides the prompt on
	/// either path, then hands the error or body to the matching handler.
	/// </summary>
	public virtual IEnumerator  UserCreate (base_server server, string json) {
		PET.MM.gameObject.SendMessage("ShowQuestion", "please_wait");
		Dbg("ONLINER: trying to create user profile");
		
		WWWForm form = new WWWForm();
		form.AddField("UNITY_json", json);

		string server_login_path = server.GetMePath("account");
		string URL_loginRegister = server.serverURL + server_login_path;
		
		WWW w = new WWW(URL_loginRegister, form);

		yield return w;
		if( w.error != null ) {
		PET.MM.gameObject.SendMessage("HideQuestion");
		ServerFailedConnection( w.error );
		}
		else {

		PET.MM.gameObject.SendMessage("HideQuestion");
		ServerReturnedProfileCreateMessage(w.text);
		



		
		}
		// Cleared after every outcome, so the entry points work again even after a connection
		// error.
		PET.message_is_shown = false;

	}

	public virtual void ServerReturnedProfileCreateMessage ( string msg ) {

		// Expected layout: [0] status, [1] text for the user, [2] server player id.
		string[] important_message = prase.DecomposeUserCreate(msg);

		if(important_message[0] == "SUCCESS" ) {
		
		//direct login after sucessfull create
		Dbg("account created sucessfully");
		// int.Parse throws if [2] is not an integer, which ends the method before any savefile
		// change.
		int serverPlayerID = int.Parse(important_message[2]);
		// Success offers only Continue, since there is no form to go back to.
		ComposeAndShowMessageWindow(important_message[0], important_message[1], false, true);
			//save player data
			PET.persist.savefile.PLAYER_NAME = PET.name_text.text;
			PET.persist.savefile.PLAYER_AGE = 0;
			PET.persist.savefile.PLAYER_COUNTRY = PET.country_text.text;
			PET.persist.SetPlayerLevel(1);
			PET.SetSuitStuffs();

			// Marks both profile and online setup as done and writes them to disk before flagging
			// the session as logged in.
			PET.persist.savefile.HAS_SET_ONLINE = 1;
			PET.persist.savefile.HAS_SET_PROFILE = 1;
			PET.persist.savefile.PLAYER_ID = serverPlayerID;
			PET.persist.savefile.SaveGAMESTUFF();
		
		Dbg("SET> user logged in here ... ");
		// logged_as_user is what TryLoginUser and comm_USE_EXISTING compare against; an empty
		// string means no one is logged in.
		PET.persist.server.logged_as_user = PET.persist.savefile.PLAYER_MAIL;
		PET.persist.server.user_logged_in = true;
		autologin_mark.color = Color.green;


		PET.MM.CheckDailyAward();
		PET.ContinueToMenuCheck();

		}
		else if(important_message[0] == "FAIL" ) {
		Dbg("we failed to create account because: "+important_message[1]);
		ComposeAndShowMessageWindow(important_message[0], important_message[1], true, false);

		PET.persist.server.logged_as_user = string.Empty;

			// Exact text match, so any change in the server's wording skips this branch; it only
			// logs.
			if(important_message[1] == "That profile name is already in use, please change it") {
			Dbg("enable user profile name change here!!");
			}
		

		}
		else {
		Dbg("we have some unknown messages received from server");
		ComposeAndShowMessageWindow("WARNING", "Something went wrong, please try again later", true, true);

		PET.persist.server.logged_as_user = string.Empty;
		}

	}

	public virtual void ServerFailedConnection ( string msg ) {
		// Callers set message_is_shown back to false right after this returns, so the gate stays
		// open after a failed connection.
		PET.message_is_shown = true;
		ComposeAndShowMessageWindow("ERROR", "Unnable to connect to server", false, true);
		Dbg("we failed to connect to server!");
		Dbg("REPORT: { "+msg+" }");
	}

	public virtual bool CheckMailValidity ( string mejl ) {
	bool verdict = false;
		if(mejl.Length > 7 && mejl.Contains("@") && mejl.Contains(".") ) {
		verdict = true;
		}
		else {
		Dbg("user e-mail is wrong");
		}
	return verdict;
	}

	public virtual bool CheckPassValidity ( string pass_one, string pass_two ) {
	bool verdict = false;
		// Equality is tested first; two nulls compare equal but then fail the null test. "abcd"
		// twice passes, "abc" twice fails.
		if( pass_one == pass_two && pass_one != null && pass_one.Length >= 4) {
		verdict = true;
		}
		else {
		Dbg("user password is not the same or too short");
		}
	return verdict;
	}

	public virtual void TryLoginUser () {

	Dbg("trying to login user NOW....");
		// A missing or shorter-than-5 mail only reopens the gate; no request is sent.
		if( PET.persist.savefile.PLAYER_MAIL == null || PET.persist.savefile.PLAYER_MAIL.Length < 5 ) {
		Dbg("email is too small .. non able to login with that!");
		PET.message_is_shown = false;
		}
		else if ( PET.persist.server.logged_as_user == PET.persist.savefile.PLAYER_MAIL ) {
		Dbg("you are already logged in as that user");

		autologin_mark.color = Color.green;


		ComposeAndShowMessageWindow("WARNING", "YOU ARE ALREADY LOGGED IN AS THAT USER", true, true);
		PET.message_is_shown = false;
		}
		else {
					//try login user now
			int day_in_month = PET.persist.server.GetDayInMonth();
			int prev_month = PET.persist.server.GetPreviousMonth();
			int rank_max = PET.MM.tour_operator.limit_rank;
			string check_bonus = "no";
			// From day 4 of the month on, the login also asks for tournament awards, e.g. day 3
			// gives "no" and day 4 gives "yes"; prev_month and rank_max are sent either way.
			if(day_in_month >= 4 ) {
				Dbg("<color=green>we should check if there are any tournament awards also (dan="+day_in_month+")</color>");
				Dbg("<color=green>chekiraj za mjesec ("+prev_month+")</color>");
				//JSON should contain a row for tournament awards, if that exists...
				check_bonus = "yes";
			}
			else {
				Dbg("<color=red>too early to check if there are some tournament awards yet (dan="+day_in_month+")</color>");
				check_bonus = "no";
			}
			
		string json = prase.ComposeUserLoginJSON(PET.persist.server, PET.persist.savefile, "login", check_bonus, prev_month, rank_max);
		StartCoroutine(UserLogin(PET.persist.server, json));
			
			
		
		}

	}

	public virtual void TryAwardUser () {

	}

	/// <summary>
	/// Posts to the do_action path; on success it saves the savefile, shows a bar message such as
	/// "daily award: 5 pellets" for daily_pellets 5, then starts the tournament award check. An
	/// error only hides the wait prompt.
	/// </summary>
	public virtual IEnumerator  AwardUser (base_server server, string json) {
	WWWForm form = new WWWForm();

	form.AddField("UNITY_json", json);

	string server_path = server.GetMePath("do_action");
	string URL_awardUser = server.serverURL + server_path;


	WWW w = new WWW(URL_awardUser, form);


	yield return w;

			if( w.error != null ) {
				PET.MM.gameObject.SendMessage("HideQuestion");
			}
			else {

				PET.MM.gameObject.SendMessage("HideQuestion");
				Dbg("SERVER RETURNED"+w.text);
				Dbg("saving pellet info in offline file too after doing it online");
				PET.MM.persist.savefile.SaveGAMESTUFF();

				string msg_daily_pellet = daily_awards_sub+PET.MM.persist.options.daily_pellets.ToString()+pellets_sub;
				PET.MM.gameObject.SendMessage("BAR_thumb", msg_daily_pellet);
				PET.MM.gameObject.SendMessage("CheckMessageStream");

				Dbg("after adding daily pellet award in SQL, check and add tournament award if available");
				StartCoroutine(PET.MM.CheckIfTournamentAwardsAvailable());
			}

	}

	//this one is for amount of pellets received for the products bought online on some online shop via credit cards
	public virtual IEnumerator  SavePurchasedPellets ( base_server server, string json, int howmuch ) {
	WWWForm form = new WWWForm();

	form.AddField("UNITY_json", json);

	string server_path = server.GetMePath("do_action");
	string URL_awardUser = server.serverURL + server_path;


	WWW w = new WWW(URL_awardUser, form);


	yield return w;

			if( w.error != null ) {
				PET.MM.gameObject.SendMessage("HideQuestion");
			}
			else {

				PET.MM.gameObject.SendMessage("HideQuestion");
				Dbg("SERVER RETURNED"+w.text);
				Dbg("saving pellet info in offline file too after doing it online");
				PET.MM.persist.savefile.SaveGAMESTUFF();
			}


	}

	//this one is after user has been logged in, and some awards received, now we should save them
	public virtual IEnumerator  SaveTournamentAwards ( base_server server, string json ) {
	WWWForm form = new WWWForm();

	form.AddField("UNITY_json", json);

	string server_path = server.GetMePath("do_action");
	string URL_awardUser = server.serverURL + server_path;


	WWW w = new WWW(URL_awardUser, form);


	yield return w;

			if( w.error != null ) {
			Debug.Log("SERVER ERROR: "+w.error);
			}
			else {

				Debug.Log("SERVER RETURNED"+w.text);

				Dbg("saving pellet info in offline file too after doing it online");
				PET.MM.persist.savefile.SaveGAMESTUFF();

			}

	}

	/// <summary>
	/// Same request pattern as UserCreate on the account path, but the reply is handed to a
	/// coroutine.
	/// </summary>
	public virtual IEnumerator UserLogin (base_server server, string json) {
		PET.MM.gameObject.SendMessage("ShowQuestion", "please_wait");
		Dbg("ONLINER: trying to LOGIN user profile");
		WWWForm form = new WWWForm();
		form.AddField("UNITY_json", json);

		string server_login_path = server.GetMePath("account");
		string URL_loginRegister = server.serverURL + server_login_path;
		Dbg("contacting server at...  "+URL_loginRegister);

		WWW w = new WWW(URL_loginRegister, form);

		yield return w;
		if( w.error != null ) {
		PET.MM.gameObject.SendMessage("HideQuestion");
		ServerFailedConnection( w.error );
		Dbg(string.Empty+w.error);
		}
		else {

		PET.MM.gameObject.SendMessage("HideQuestion");
		Dbg(string.Empty+w.text);
		// StartCoroutine runs ServerReturnedLoginMessage up to its first yield before returning,
		// so parsing and the message window are done before the gate is cleared below.
		StartCoroutine(ServerReturnedLoginMessage(w.text));
		
		}
		PET.message_is_shown = false;

	}

	
	public virtual IEnumerator ServerReturnedLoginMessage ( string msg ) {
		// Indices read: [0] status, [1] text, [2] id, [3] name, [4] age, [5] country, [6] level,
		// [7] pellets, [9] last login, [10] award date, [11] daily pellets, [12] to [16]
		// tournament award fields; [8] is not read.
		string[] important_message = prase.DecomposeUserLogin(msg);
		
		if(important_message[0] == "SUCCESS" ) {
		Dbg("User Logged in sucessfully");
			Dbg("received login data: "+msg);

			//save important informations now and post to GUI if possible!
			PET.persist.savefile.PLAYER_ID = int.Parse(important_message[2]);
			PET.persist.savefile.PLAYER_NAME = important_message[3];
			PET.persist.savefile.PLAYER_AGE = int.Parse(important_message[4]);
			PET.persist.savefile.PLAYER_COUNTRY = important_message[5];
			int serverPlayerLevel = int.Parse(important_message[6]);
			PET.persist.SetPlayerLevel(serverPlayerLevel);
			int serverPlayerPellets = int.Parse(important_message[7]);
			// Keeps the larger pellet count: local 120 and server 150 gives 150, while local 200
			// stays 200.
			if( PET.persist.savefile.PLAYER_PELLETS < serverPlayerPellets ) {
			PET.persist.savefile.PLAYER_PELLETS = serverPlayerPellets; //ako su na serveru veci, tipa updejtal online, pa prepisi
			}


			PET.persist.savefile.DAILY_PELLETS = int.Parse(important_message[11]);
			PET.persist.savefile.LAST_LOGGED = important_message[9];
			// Convert.ToDateTime parses with the current culture; the raw string is kept alongside
			// it.
			PET.persist.savefile.DATE_AWARDED = Convert.ToDateTime(important_message[10]);
			PET.persist.savefile.STRING_AWARDED = important_message[10];


			//here are awards informations after login!
			//if only sucessfull that means that the awards were queried and checked
			PET.persist.savefile.AW_CHECKED = important_message[12];
			PET.persist.savefile.AW_DESERVE = important_message[13];
			// The rank is parsed only when the flag is exactly "yes"; any other value stores 0.
			if(PET.persist.savefile.AW_DESERVE == "yes") {
			PET.persist.savefile.AW_RANKED = int.Parse(important_message[14]);
			}
			else {
			PET.persist.savefile.AW_RANKED = 0; //insignificant if not yes
			}
			PET.persist.savefile.AW_GIVEN = important_message[15];
			PET.persist.savefile.AW_DESCRIP = important_message[16];

			//SO NOW WHEN WE HAVE PROFILE, WE SHOULD JUST LOG THE USER!
			
			PET.persist.savefile.HAS_SET_PROFILE = 1;
			PET.profile_editor_clickable = false;

			StartCoroutine(PET.ColoriseAllFormsOkSequentially());
			PET.SetPlayerInfoDataTOO(true);
			ComposeAndShowMessageWindow(important_message[0], important_message[1], false, true);
			// Hides the success message after message_timer seconds even if Continue is never
			// pressed.
			StartCoroutine(CountdownVisibility());

			PET.MM.SetPlayerAwardTrophyShelf(PET.persist.savefile.PLAYER_LEVEL);

			// SaveGAMESTUFF is only called in this branch when the online flag flips, so the
			// fields set above are written to disk only then.
			if (PET.persist.savefile.HAS_SET_ONLINE == 0) {
				PET.persist.savefile.HAS_SET_ONLINE = 1;
				PET.persist.savefile.SaveGAMESTUFF();
			}

			Dbg("SET> user logged in here ... ");
			PET.persist.server.logged_as_user = PET.persist.savefile.PLAYER_MAIL;
			PET.persist.server.user_logged_in = true;
			autologin_mark.color = Color.green;

			// Waits one frame so the daily award check and menu continuation run after the login
			// state is set.
			yield return null;

			Dbg("chekiraj daily award nakon logina");
			PET.MM.CheckDailyAward();
			Dbg("loadaj shop!!");
			PET.ContinueToMenuCheck();
		}
		else if(important_message[0] == "FAIL" ) {
		Dbg("we failed to login because: "+important_message[1]);
		ComposeAndShowMessageWindow(important_message[0], important_message[1], true, false);
		PET.persist.server.logged_as_user = string.Empty;
		}
		else {
		Dbg("we have some unknown messages received from server");
		ComposeAndShowMessageWindow("WARNING", "Something went wrong, please try again later", true, true);
		PET.persist.server.logged_as_user = string.Empty;
		}

	}

	public virtual IEnumerator CountdownVisibility () {
	Dbg("waiting for some time bro");
	yield return new WaitForSeconds(message_timer);
	show_input_screen = false;
	Dbg("message GUI should be hidden");
	}

	/// <summary>
	/// With to_back true the current panel is kept before being replaced, so Back returns to the
	/// screen that produced the message.
	/// </summary>
	public virtual void ComposeAndShowMessageWindow ( string naslov, string poruka, bool to_back, bool to_forward ) {
	Dbg("window shown, don't allow clickthroughs bro!");

		message_title = naslov;
		message_content = poruka;
		if( to_back ) {
		back_window = shown_window;
		}
		show_back = to_back;
		show_forward = to_forward;

		if( Screen.height >= 800 ) {
		shown_window = new Action(mumGUI.ShowMessageGUI_big);
		}
		else if (Screen.height >= 600 ) {
		shown_window = new Action(mumGUI.ShowMessageGUI_mid);
		}
		else {
		shown_window = new Action(mumGUI.ShowMessageGUI_small);
		}
	}

	public virtual void ColoriseAUTOLOGIN_properly () {

		// Uses the saved AUTOLOGIN flag, while CheckIfUserIsLoggedIn colours the same marker from
		// the server's user_logged_in.
		if( PET.persist.savefile.AUTOLOGIN ) {
		autologin_mark.color = Color.green;
		}
		else {
		autologin_mark.color = Color.red;
		}

	}

	

	public virtual void ShowCreateProfileOptions () {
	create_options.SetActive(true);
	}

	public virtual void TryEraseUserProfile_ONLINE () {
	}

	public virtual void ServerReturnedProfileEraseMessage ( string msg ) {

		// Expected layout: [0] status, [1] text; on success the local profile erase runs as a
		// coroutine.
		string[] important_message = prase.DecomposeUserDelete(msg);
		
		if(important_message[0] == "SUCCESS" ) {
		Dbg("account erased sucessfully");
			ComposeAndShowMessageWindow(important_message[0], important_message[1], false, true);
			

			StartCoroutine(PET.DoEraseUserProfile_too());
		
		}
		else if(important_message[0] == "FAIL" ) {
		Dbg("we failed to delete account because: "+important_message[1]);
		ComposeAndShowMessageWindow(important_message[0], important_message[1], true, false);

		}
		else {
		Dbg("we have some unknown messages received from server");
		ComposeAndShowMessageWindow("WARNING", "Something went wrong, please try again later", true, true);

		}

	}

	public virtual void comm_CREATE_NEW () {

// Everything is skipped while another message holds the gate.
if(!PET.message_is_shown) {

		if(PET.CheckIfCanPassProfileCreation()) {
			Dbg("we should go and create new profile for this user");
			// A creation window opens when online setup is already done or tournament access is
			// non-zero; otherwise the buy_game1 question is sent.
			if(PET.MM.persist.savefile.HAS_SET_ONLINE == 1) {
			Dbg("we have already set online profile");
			comm_SHOW_CREATION_WINDOW();
			}
			else {
				if(PET.MM.persist.savefile.HAS_TOURNAMENT != 0) {
				Dbg("we have tournament access, show creation window");
				comm_SHOW_CREATION_WINDOW();
				}
				else {
				Dbg("no tournament access, show pay attention window");
				PET.MM.gameObject.SendMessage("ShowQuestion", "buy_game1");
				}
			}
		}
		else {

		//ask player what to do first -- warn that he should first add some thumb in fields, and press submit!
		Dbg("no profile filled, yell question to player!");
		PET.MM.gameObject.SendMessage("ShowQuestion", "first_create_profile");
		
		}
		// Reset only inside the open-gate branch; comm_SHOW_CREATION_WINDOW does not close the
		// gate, so it stays open after this.
		PET.message_is_shown = false;
	}

	}

	public virtual void comm_SHOW_CREATION_WINDOW () {
		if( Screen.height >= 800 ) {
		shown_window = new Action(mumGUI.CreateUserGUI_big);
		}
		else if (Screen.height >= 600 ) {
		shown_window = new Action(mumGUI.CreateUserGUI_mid);
		}
		else {
		shown_window = new Action(mumGUI.CreateUserGUI_small);
		}
	// Opens the overlay without touching message_is_shown.
	show_input_screen = true;
	}

	public virtual void comm_USE_EXISTING () {
	if(!PET.message_is_shown ) {

	//ako user nije LOGIRAN... tipa, ne smije se tu nikako ponovo samo od sebe LOGINAT!!!
	    if(PET.MM.persist.server.logged_as_user == string.Empty) {

				if( Screen.height >= 800 ) {
				shown_window = new Action(mumGUI.LoginUserGUI_big);
				}
				else if (Screen.height >= 600 ) {
				Dbg("we should use mid res!!");
				shown_window = new Action(mumGUI.LoginUserGUI_mid);
				}
				else {
				shown_window = new Action(mumGUI.LoginUserGUI_small);
				}

		show_input_screen = true;
		// Closes the gate so other entry points ignore clicks until a request handler reopens it.
		PET.message_is_shown = true;
		Dbg("we should use existing profile to log in");
		}
		else {
		Dbg("user is already logged in");
		}
	}
	}


	public virtual void comm_LOGIN () {
	if( !PET.message_is_shown ) {
	TryLoginUser();
	}
	else {
	Dbg("message is shown so we can not login");
	}
	}

	/// <summary>
	/// The two outputs are independent: the Unity console when debug is set, and PET.MM.DebugINFO
	/// when its console flag is set, both prefixed with the GameObject name.
	/// </summary>
	public virtual void Dbg (string msg) {
		if(debug) {
		Debug.Log( name + ".[menuUserManagement] " + msg );
		}
		if( PET.MM.debug_console_debug ) {
		PET.MM.DebugINFO( name + ".[menuUserManagement] " + msg );
		}
	}


}
