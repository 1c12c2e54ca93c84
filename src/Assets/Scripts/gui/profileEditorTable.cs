/*
 * Drives the profile table in the menu, from the moment persistence is handed over until the
 * player moves on. AssignPersistence starts a fixed chain: it checks the login, reads three form
 * colours from the scene sprites, paints every form red, and then sets the table up. If a profile
 * is already saved, the table is filled in with short pauses and may move straight on to the menu.
 * Otherwise the player fills in a name through the keyboard manager and a country through the
 * country selector. Those two paths set name_is_ok and country_ok, and CheckIfCanPass reads them
 * to show or hide the continue button and the login panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class profileEditorTable:MonoBehaviour
{
	public menuMaster MM;
	public persistence persist;
	public GUISkin skins;
	public SWC_LangGUI language_set;
 		public GameObject GO_online_button;
			public GameObject online_setup_buttons;
	public TextMesh name_text;
	public TextMesh country_text;
	public GameObject country_plane;
	/// <summary>
	/// Gates the name and country editors; it is cleared while a saved profile is on show and while
	/// the country selector is open, and set again when selection ends or the profile is erased.
	/// </summary>
	public bool profile_editor_clickable;
	public bool message_is_shown;
	public GameObject continue_button;
	public GameObject panel_login;
	public Animator green_continue_button;
	public bool continue_button_shown;

	public SpriteRenderer name_form;
	public SpriteRenderer age_form;
	public SpriteRenderer country_form;
	public  Color error_color;
	public  Color edit_color;
	public  Color pass_color;
	public bool editing_name;

	public flagcodesInfo flagCodes ;
	public bool name_is_ok;
	public bool country_ok;
	public Vector2 notifySize;
	public bool question_visible;
	public string do_what;

	public GameObject hangingFlag;
	public suitColor suit_color;

	public TextMesh player_info;
	public menuUserManagement MUM;
	public keyboardManager keyManager;

	/// <summary>
	/// Chooses between playing the flag animator's open and close triggers and simply switching
	/// continue_button on and off.
	/// </summary>
	public bool animate_flag_continue_button = true;

	public BoxCollider profile_global_collider;
	public BoxCollider[] profile_local_colliders;

	public countrySelectorGUI coselect_gui;

	/// <summary>
	/// Starts true but is cleared for good by ProcessTextureAndCode on screens shorter than 480
	/// pixels.
	/// </summary>
	public bool load_hires_flags=true;

	public bool debug = true;
	
	// Use this for initialization
	public virtual void  Start (){
		// Records the screen size once; it is not updated if the resolution changes later.
		question_visible = false;
		editing_name = false;
		notifySize.x = Screen.width;
		notifySize.y = Screen.height;
	}
	

	/// <summary>
	/// Entry point of the setup chain; persist must be set first because every later step reads
	/// persist.savefile.
	/// </summary>
	public virtual void AssignPersistence(persistence  per) {

				persist = per;

		Dbg("profile table has now persistence assigned .. initialising: profileEditorTable");


		         MUM.CheckIfUserIsLoggedIn();


			
		GrabAndSetFormColors ();
	}
	
	/// <summary>
	/// The three palette colours are read from whatever colours the name, age and country sprites
	/// have in the scene, so this must run once, before anything recolours them; a second call
	/// after ColoriseAllFormsRed would read the red colour into all three.
	/// </summary>
	public virtual void GrabAndSetFormColors ( ){
		error_color = name_form.color;
		edit_color = age_form.color;
		pass_color = country_form.color;
		ColoriseAllFormsRed ( );

		ContinueProfileTableSetup();
	}

///////////////////////////////////////////////////////////////////////////////

	public virtual void ContinueProfileTableSetup (){
		// Per-form colliders are enabled so each form can be clicked on its own;
		// CreateProfileAndContinueToMenu swaps back to the single global collider.
		MakeCollidersLocal();

		// A non-zero HAS_SET_PROFILE means a saved profile exists, so the forms are refilled from
		// the save and locked against editing.
		if (persist.savefile.HAS_SET_PROFILE!=0) {
			StartCoroutine(ColoriseAllFormsOkSequentially());
			profile_editor_clickable = false;


			// here we have something 
			if(persist.level.gamemode=="autoload"){
				Dbg("returned from shooting game .. AUTOLOAD found... autoloading menu started");
				
				// The autologin mark turns green only when the server session's user equals the
				// mail stored in the save.
				if(persist.server.logged_as_user== persist.savefile.PLAYER_MAIL){
					Dbg("we are logged in so colorising login button to green now");
					MUM.autologin_mark.color =Color.green;
				}
				MM.score_check.Init() ;
				// With a profile present, this ends in CreateProfileAndContinueToMenu(true), so
				// the menu is entered without a click.
				ContinueToMenuCheck();
			}
		} else {
			if(continue_button_shown){
			HideContinueButton();
		}
			HideLoginPanel();
			profile_editor_clickable = true;
		}

		SetPlayerInfoDataTOO(false);
	}

	void HideLoginPanel(){
		panel_login.SetActive(false);
	}
	void ShowLoginPanel(){
		panel_login.SetActive(true);
	}

	/// <summary>
	/// online_setup_buttons is switched on in both branches; MUM.ColoriseAUTOLOGIN_properly runs
	/// only when an online setup was saved or loggin is true.
	/// </summary>
	public virtual void SetPlayerInfoDataTOO(bool loggin) {
		Dbg("sending player data to first LCD");
	

		if(persist.savefile.HAS_SET_ONLINE==0 && !loggin){
				online_setup_buttons.SetActive(true);
				}else{

			online_setup_buttons.SetActive(true);
				//show game mail and to login!!!
					MUM.ColoriseAUTOLOGIN_properly();
		
		}

	}

	
	/// <summary>
	/// colorise all forms to red
	/// </summary>
	public virtual void  ColoriseAllFormsRed (){
		// Clears both pass flags along with the colours, so the continue check fails until the
		// name and country are valid again.
		name_form.color = error_color;
		age_form.color = error_color;
		country_form.color = error_color;	
		name_is_ok = false;
		country_ok = false;
	}



	/// <summary>
	/// Fills the texts from the save, asks flagCodes for the saved country's flag, then turns the
	/// three forms green at 0.13 s intervals; the pass flags and the continue button come only
	/// after about 0.39 s.
	/// </summary>
	public virtual IEnumerator  ColoriseAllFormsOkSequentially ( ){
		name_text.text = persist.savefile.PLAYER_NAME;
		country_text.text = persist.savefile.PLAYER_COUNTRY;
		profileEditorTable pm  = (profileEditorTable) gameObject.GetComponent(typeof(profileEditorTable));
		flagCodes.GetMeTexturesFromCodes(pm,persist.savefile.PLAYER_COUNTRY );

		name_form.color = pass_color;
		yield return new WaitForSeconds(0.13f);
		age_form.color = pass_color;
		yield return new WaitForSeconds(0.13f);
		country_form.color  =  pass_color;		
		yield return new WaitForSeconds(0.13f);
		name_is_ok = true;
		country_ok = true;


		ShowContinueButton();
		ShowLoginPanel();
	}



	public virtual void HideContinueButton(){
		// continue_button_shown is kept in step with either method so that CheckIfCanPass and
		// setup can tell whether a hide is needed.
		if(animate_flag_continue_button){
			green_continue_button.SetTrigger("flagCLOSE");
		}else{
			continue_button.SetActive(false);
		}
		continue_button_shown = false;
	}
	public virtual void ShowContinueButton(){
		if(animate_flag_continue_button){
			green_continue_button.SetTrigger("flagOPEN");
		}else{
			continue_button.SetActive(true);
		}
		continue_button_shown = true;
	}





//////////////////////////////////////////////////////////////////////////////////
	public virtual void edit_NameForm () {
		// Opens the keyboard only while the table is editable and no message is up; the typed name
		// later comes back through CheckNameInput.
		if (profile_editor_clickable && !message_is_shown) {
			if(!keyManager.gameObject.active){
				keyManager.gameObject.SetActive(true);
			}
			editing_name = true;
		keyManager.SetForNameInput(	name_text.text);
		}
	}

	public virtual void CheckNameInput (string txt){
		bool allowed = true;

		// Valid names are 3 to 13 characters inclusive: "Al" (2) turns the form red, "Alexander"
		// (9) turns it green; the text is shown either way.
		if (txt.Length >= 3 && txt.Length <= 13 ) {
			allowed = true;
			name_is_ok = true ;
			name_form.color  = pass_color;
		} else {

			name_is_ok = false;
			name_form.color  = error_color;
		}
		name_text.text = txt;
		CheckIfCanPass ();
		editing_name = false;

	}


	/////NOW not age, but country select
	public virtual void edit_CountryForm () {
		if (profile_editor_clickable && !message_is_shown) {
			ShowCountrySelector();
		}
	}

	public virtual void edit_LanguageForm(){
		language_set.show_languages = true;
	}

	/// <summary>
	/// Erasing is only asked about here; the confirmation is routed to MM's ShowQuestion, and the
	/// erase itself happens in DoEraseUserProfile.
	/// </summary>
	public virtual void CheckEraseUserProfile ( ){
		if (!message_is_shown) {
			if(persist.savefile.HAS_SET_PROFILE == 0){
				Dbg("there is no any profile to erase yet bro");
				MM.gameObject.SendMessage("ShowQuestion","erase_none");
			}else{
			do_what = "erase";
			MM.gameObject.SendMessage("ShowQuestion","erase_profile");
			}

		}
	}

	public virtual void DoEraseUserProfile () {
		StartCoroutine(DoEraseUserProfile_too());
	}

	public virtual IEnumerator DoEraseUserProfile_too () {
		
		// A fresh base_savefile replaces the old one, and the server session is marked as logged
		// out to match.
		persist.savefile = new base_savefile();
			persist.server.logged_as_user = string.Empty;
			persist.server.user_logged_in = false;

								MUM.autologin_mark.color = Color.red;
		name_text.text = string.Empty;
		country_text.text = string.Empty;
		name_form.color = error_color;
		age_form.color = error_color;
		country_form.color = error_color;
		name_is_ok = false;
		country_ok = false;
		//negative check will hide continue button :>
		CheckIfCanPass ();
		
		profile_editor_clickable = true;
		Dbg("user profile erased!!!... level will now restart :P");

		//hide gun_on_locker
		MM.gun_menu.gun_on_locker.enabled = false;
		Debug.Log("after profile being erased, we should erase online if existant too!");
		
		//erase everything
		PlayerPrefs.DeleteAll() ;
		PlayerPrefs.Save();
		// Waits one frame end so that the reset and the save finish before LoadLevel tears down
		// the scene.
		yield return new WaitForEndOfFrame();
		Application.LoadLevel("1_MENU" );
	}

	public virtual void ContinueToMenuCheck (){
		if (!message_is_shown) {
			// Without a saved profile, nothing is written yet: the name goes out in a
			// SetPLayerProfileNAME message for confirmation first.
			if (persist.savefile.HAS_SET_PROFILE == 0) {

				do_what = "create";
				MM.gameObject.SendMessage("SetPLayerProfileNAME",name_text.text);

			} else {
				CreateProfileAndContinueToMenu(true );
			}

		}
	}

	public virtual void  CreateProfileAndContinueToMenu (bool nastavi ){

		// The profile is written and saved only when none exists; with an existing profile this
		// part is skipped and only the transition below can run.
		if (persist.savefile.HAS_SET_PROFILE==0) {

		persist.savefile.IS_FIRST_START  = false;
		persist.savefile.PLAYER_NAME  = name_text.text;
		persist.savefile.PLAYER_AGE  = 0;
		persist.savefile.PLAYER_COUNTRY  = country_text.text;
		persist.SetPlayerLevel (1 );
		persist.savefile.HAS_SET_PROFILE  = 1;
		persist.savefile.SaveGAMESTUFF();
		SetSuitStuffs ();
			
						//here if second slide not shown, set bool showB to FALSE
						if(!nastavi){
			MM.menu_user_management.show_input_screen  = false;
		}

		}


		
		// Entering the room switches to the global collider so the per-form colliders stop taking
		// clicks.
		if (nastavi) {
		MM.GOstartRoomAnimation();
			MakeCollidersGlobal();
		

		}
	}


	public virtual void SetSuitStuffs(){
		suit_color.playerName_mesh.text = persist.savefile.PLAYER_NAME;
		suit_color.playerCountry_m.text = persist.savefile.PLAYER_COUNTRY;
		StartCoroutine (suit_color.SetFromSave ());
	}

	public virtual void MakeCollidersGlobal(){
		SwitchToProfileGlobalCollider(true);
		SwitchToProfileLocalColliders(false);
	}
	public virtual void MakeCollidersLocal(){
		SwitchToProfileGlobalCollider(false);
		SwitchToProfileLocalColliders(true);
	}
	public virtual void SwitchToProfileGlobalCollider(bool bol){
		profile_global_collider.enabled = bol;
	}
	public virtual void SwitchToProfileLocalColliders(bool bol){
		for (int i=0; i<profile_local_colliders.Length; i++) {
			profile_local_colliders[i].enabled = bol;
		}

	}

	public virtual void BackToLoginScreen(){
	}

	public virtual void  SetFlag (){
	}








	public virtual void Update (){
		if (editing_name) {
						NameFieldUpdate ();				
				}
	}

	public virtual void NameFieldUpdate (){
	}



	

///////////////////////////////////////////////////////////////////countyrs
 
	public virtual void ShowCountrySelector () {

		// Locked until one of the FinishSelectingCountry overloads unlocks it; the selector
		// receives this table and its GameObject so it can report back.
		profile_editor_clickable = false;

			profileEditorTable table = (profileEditorTable) this.gameObject.GetComponent(typeof(profileEditorTable));
		coselect_gui.StartSelection(table ,base.gameObject  ) ;
	}




	/// <summary>
	/// our country selector is done, lets reset it all
	/// </summary>
	/// <param name="co">Co.</param>
	public virtual void FinishSelectingCountry    (string  co  ){
Dbg("country "+ co  + " selected" );

		profileEditorTable table = (profileEditorTable) this.gameObject.GetComponent(typeof(profileEditorTable));
		// Hands the chosen country to flagCodes along with this table.
		flagCodes.GetMeTexturesAndCodes(table ,co  );
		profile_editor_clickable = true;	
	}

	/// <summary>
	/// Cancel path: an existing country stays as it was, and only an empty country text is marked
	/// as failing.
	/// </summary>
	public virtual void FinishSelectingCountry    ( ){
		Dbg("none country selected" );
		profile_editor_clickable = true;

		//force it, whatever is shown there
		if(country_text.text == string.Empty){
			country_ok = false;
			country_form.color = error_color;
		}

		CheckIfCanPass();
}

	/// <summary>
	/// we have the data, lets daploit it 
	/// </summary>
	/// <param name="nme">Nme.</param>
	/// <param name="tex">Tex.</param>		   		   
	public virtual void ProcessTextureAndCode (string nme, Texture2D tex  ){
// On small screens the low-resolution texture that was passed in is kept, and the high-resolution
// lookup by texture name is skipped.
if(Screen.height < 480){
	load_hires_flags = false;
}
		if(load_hires_flags){
		Dbg("LOADING HI RES FLAGS");

			tex = flagCodes.GetMeHiresFlag(tex.name);
		}else{
		Dbg("LOADING LO RES FLAGS .. screen to small to use HIRES");
	}

		country_text.text = nme;
		// The flag is set on sharedMaterial, so every renderer using that material shows the new
		// flag, not just these two.
		country_plane.GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex",tex);
		hangingFlag.GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex",tex);

		country_ok = true;
		country_form.color  = pass_color;
		CheckIfCanPass();
		
	}



	public virtual IEnumerator TryCreateONLINEprofile(){
		Dbg("trying to create new profile!!");
		if(name_is_ok && country_ok){
			Dbg("WE CAN CREATE ONLINE PROFILE IS FILLED!!");

				// Gives the button one second to run its HideUI before it is deactivated.
				GO_online_button.SendMessage("HideUI");
				
				yield return new WaitForSeconds(1);			
				GO_online_button.SetActive(false);
			MUM.create_text.SetActive(false);
			online_setup_buttons.SetActive(true);

		//if ya already have playername/country, u need mail and pass bro
						//nothing on first TOP 
		MUM.ColoriseAUTOLOGIN_properly();
		}else{

			// Reached when the name or country is not yet valid; the player is asked to create the
			// local profile first.
			Dbg("FIRST GO AND CREATE PROFILE!!");
			MM.gameObject.SendMessage("ShowQuestion","first_create_profile");
		}
	}


	public virtual void CheckIfCanPass (){
			if(CheckIfCanPassProfileCreation()){
				ShowContinueButton();
				//if this is beginning, then show login form and continue button
				ShowLoginPanel();




			}else{
				// A failing check hides the button only when no profile is saved yet, so a loaded
				// profile keeps its continue button.
				if(persist.savefile.HAS_SET_PROFILE==0 && continue_button_shown){
				HideContinueButton();
			}
		}
	}

	/// <summary>
	/// Checks the name and country, still not mail (addr too)
	/// </summary>
	/// <returns><c>true</c>, if if can pass profile creation was checked, <c>false</c> otherwise.</returns>
	public virtual bool CheckIfCanPassProfileCreation ( ){
		bool canPass=false;
		// Only the name and country count here; the mail and login state are not part of this
		// check.
		if(name_is_ok && country_ok ){
			canPass = true;}
		return canPass;
	}

	/// <summary>
	/// Each message is prefixed with the object name; it goes to the Unity console when debug is
	/// set and to MM's on-screen console when MM.debug_console_debug is set.
	/// </summary>
	public virtual void  Dbg ( string msg  ){
		if (this.debug) {
			Debug.Log(this.gameObject.name + ".[profileEditorTable] " + msg );
		}
		if(MM.debug_console_debug){
			MM.DebugINFO(this.gameObject.name + ".[profileEditorTable] " + msg );
		}
	}

}
