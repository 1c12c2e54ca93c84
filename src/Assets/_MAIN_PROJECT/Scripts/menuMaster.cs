/*
 * Drives the main menu from the persistence singleton. Start fetches it, runs any of the one-shot
 * static camera jumps, and then ContinueSettingUpMenu hands persist to the menu panels and loads
 * monitor bars and tournament setups. The daily award runs from CheckDailyAward through
 * CheckDailyAward_GO to GivePlayerAwardAndSaveOnline. When no top-up is given, it falls back to
 * the delayed CheckIfTournamentAwardsAvailable coroutine. Award, purchase and tournament handlers
 * change persist.savefile locally, then start a coroutine sending a payload built by prase, while
 * tutorial hints and some commands go through SendMessage to components on this GameObject.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class menuMaster : MonoBehaviour {
		   //vars
		   public GameObject persist_prefab;
		   /// <summary>
		   /// Set from persistence.instance in InitiatePersistenceLoad; later methods read
		   /// savefile, server and options through it.
		   /// </summary>
		   public persistence persist;
		   public bool persist_debug;
		   public LCDboard lcd_board;
		   public exitMenuKontrole exit_kontrole;
		   public suitColor suit_setup;
		   public saveziMonitor savezi_monitor;
		   public bool savezi_debug;
		   public camMenuMessenger cam_menu;
           public profileEditorTable profil_kontrole;
		   public gun_notificator gun_notify; 
		   public menuNotification_suit suit_notify; 
		   public gunMenu gun_menu;
		   public scoreCheck score_check; 
		   public tourOperator tour_operator; 
		   public specialTour_composition jalrato_tour_comp;
           public menuUserManagement menu_user_management; 
           public PELLETinfo pellet_indikator;
		   public shopMonitor shop; 
		   public info_debug debug_console;
		   public bool debug_console_debug;
	       public jsonPRASE prase;
		   public bool auto_show_room_animation;
           /// <summary>
           /// Amount added by the last daily top-up, taken before the 0..50 clamp.
           /// </summary>
           public int pelleta_dodjeljeno;
           /// <summary>
           /// True only when the last daily check added pellets; both fallback branches set it
           /// false.
           /// </summary>
           public bool pellets_awarded;

	       public bool debug;

	       /// <summary>
	       /// prase is built here, so the Compose calls need no inspector setup; debug starts on
	       /// for Dbg.
	       /// </summary>
	       public menuMaster() {
		       prase = new jsonPRASE();
		       debug = true;
	       }
 
	       /// <summary>
	       /// Each jump flag is cleared before its camera move so it fires once; any flags that are
	       /// set all run, in gunshop, store, profile order.
	       /// </summary>
	       public virtual void Start() {
		       InitiatePersistenceLoad();
			   if (GoToGunshopAfterLoad) {
				   GoToGunshopAfterLoad = false;
				   cam_menu.GoToGunshop();
			   }
			   if (GoToStoreAfterLoad) {
				   GoToStoreAfterLoad = false;
				   cam_menu.GoToStore();
			   }
			   if (GoToProfileAfterLoad) {
				   GoToProfileAfterLoad = false;
				   cam_menu.GoToProfile();
			   }
		       if (persist != null) {
			       ContinueSettingUpMenu();
		       }
	       }
 
	       public virtual void InitiatePersistenceLoad() {
		       persist = persistence.instance;
		       persist.debug = persist_debug;
	       }

          		   /// <summary>
          		   /// Static, so a value set before the menu scene loads is still there when Start
          		   /// reads it.
          		   /// </summary>
          		   public static bool GoToStoreAfterLoad = false;
          		   public static bool GoToGunshopAfterLoad = false;
          		   public static bool GoToProfileAfterLoad = false;

	       public virtual void ContinueSettingUpMenu() {
		       persist.UseLanguageInMenu();
		       Dbg("assigning persistence to needed objects:");
			   score_check.Init();
			   jalrato_tour_comp.gameObject.SetActive(true);
			   Dbg("Enabling specialTour composition");
		       profil_kontrole.AssignPersistence(persist);
		       exit_kontrole.AssignPersistence(persist);
		       suit_setup.AssignPersistence(persist);
		       lcd_board.AssignPersistence(persist);
		       // gun_notify.AssignPersistence is an enumerator run as a coroutine, so it may
		       // finish after the rest of this method.
		       StartCoroutine(gun_notify.AssignPersistence(persist));
			   // Trophies come from the saved PLAYER_LEVEL and are set only for a logged-in user.
			   if (persist.server.user_logged_in) {
			       SetPlayerAwardTrophyShelf(persist.savefile.PLAYER_LEVEL);
			   }
			   else{
			       Debug.Log("<b>USER IS NOT LOGGED IN, WE DO NOT SET ANY TROPHY'S</b>");
			   }
		       // 0 means no profile saved yet, so the welcome message is shown; the rest of the
		       // setup still runs.
		       if (persist.savefile.HAS_SET_PROFILE == 0) {
			       menu_user_management.ShowWelcomeMessage();
			       Dbg("player profile is not present... start with welcome message");
		       }
		       Dbg("assigning done, proceeding to level setup...");
		       // Copied before LoadMonitorBars so that call sees the inspector value.
		       savezi_monitor.debug = savezi_debug;
		       savezi_monitor.LoadMonitorBars();
		       CheckTournametSetups();
			   Dbg("starting billing manager from ... [ ContinueSettingUpMenu() ]");

			   // This branch only logs; no login is started here.
			   if ((persist.server.logged_as_user == string.Empty)&&(persist.savefile.AUTOLOGIN) ) {
				   Dbg("we have autologin set to true and we are not logged in .. should LOG IN now");
			   }
	       }
 
	       public virtual void SetPlayerAwardTrophyShelf(int lvl) {
		       Dbg("set awards according to player level: " + lvl);
		       StartCoroutine(cam_menu.awardUI.SetAwards(lvl));
	       }
 
	       public virtual void CheckTournametSetups() {
		       // Tournament setups start only with the server online; offline only logs.
		       if (persist.server.is_online) {
			       Dbg("server is online .. do tournament setups");
			       tour_operator.StartSetups(persist.server);
		       }
		       else {
			       Dbg("server is offline .. turn off tournament");
		       }
	       }
 
	       /// <summary>
	       /// HAS_SET_ONLINE of 0 stops here; otherwise the award is checked only when the server
	       /// is online and the user is logged in.
	       /// </summary>
	       public virtual void CheckDailyAward() {
		       if (persist.savefile.HAS_SET_ONLINE == 0) {
			       //user does not have profile saved
			       Dbg("is user set online profile??");
		       }
		       else if (persist.server.is_online && persist.server.user_logged_in) {
    		       CheckDailyAward_GO();
			   }
		       else {
			       Dbg("User has to be logged in order to receive award");
		       }
	       }
 
	       public virtual void CheckDailyAward_GO() {
		       Dbg("checking daily award");
		       var saved_date = persist.savefile.DATE_AWARDED;
			   //actualy, let's compare with server time from now (not just simple date check)
		       var server_date = persist.server.server_dateTime;
		       Dbg("saved time: [" + saved_date + "] .. server time: [" + server_date + "]");
		       // Compares server time, not the device clock, with the saved award date; a result
		       // of 1 or more gives the award.
		       var daysPassed = persist.server.GetDaysPassed(server_date, saved_date);
		       if (daysPassed >= 1) {
		           Dbg("proslo je vise od dana, dodjeli nagradu");
				   Dbg("days passed: [" + daysPassed + "]");

			       GivePlayerAwardAndSaveOnline();
		       }
		       else {
			       Dbg("nije jos prosao dan otkad je data zadnja dnevna nagrada .. cekaj jos");
                   pellets_awarded = false;
				   StartCoroutine( CheckIfTournamentAwardsAvailable());
		       }
	       }
 
	       /// <summary>
	       /// Tops DAILY_PELLETS up to options.daily_pellets: with a cap of 20 and 7 held, 13 are
	       /// added and the count becomes 20. At or above the cap nothing is added, and the
	       /// tournament check runs instead.
	       /// </summary>
	       public virtual void GivePlayerAwardAndSaveOnline() {
		       //we GIVE player award and save online .. which should call savefile to save itself !!!!
		       if (persist.savefile.DAILY_PELLETS < persist.options.daily_pellets) {
                   //player should receive pellets ... because he did not have maximum of any
                   pellets_awarded = true;
                   pelleta_dodjeljeno = (persist.options.daily_pellets - persist.savefile.DAILY_PELLETS);
				   Dbg("ADDING PELLETS += " + pelleta_dodjeljeno);
				   persist.savefile.DAILY_PELLETS += pelleta_dodjeljeno; 
				   // Clamped to 0..50, so a cap above 50 still stores 50 while pelleta_dodjeljeno
				   // keeps the full difference.
				   persist.savefile.DAILY_PELLETS = Mathf.Clamp(persist.savefile.DAILY_PELLETS, 0, 50);
				   Dbg("open pellet vision GUI animation here!!");
			       // Built after the local change, so the payload comes from the updated savefile.
			       string awslat = prase.ComposeAwarded(persist.server, persist.savefile);
			       Dbg("ZA AWARD SLAT: \n"+awslat);

				   Debug.Log("!!!!! NEMOJ dati online metke upisati, dati !!! otkomentiraj za final");
				   StartCoroutine( 
				       menu_user_management.AwardUser(persist.server, awslat)
				   );
		       }
		       else {
			       Dbg("we have maximum pellets " + persist.savefile.DAILY_PELLETS + " from " + persist.options.daily_pellets);
                   pellets_awarded = false;
				   StartCoroutine( CheckIfTournamentAwardsAvailable());
		       }
	       }


	//TOurnament  AWARDS CHECK 
	       public virtual IEnumerator CheckIfTournamentAwardsAvailable() {
            yield return new WaitForSeconds(5.0f);
			Dbg("<color=cyan>checking if there are any awards for past tournaments</color>");
			Debug.Log("CHECKING TOURNAMENT AWARDS HERE!");
			if (persist.savefile.AW_CHECKED == "yes") {
				Dbg("<color=green>we did checked for tournament finale awards</color>");
				switch (persist.savefile.AW_GIVEN) {
				case "awarded":
					Dbg("<color=red>but we are already awarded</color>");
					break;
				case "NOTawarded":
					if (persist.savefile.AW_DESERVE == "yes") {
						Dbg("<color=green>and we deserve to get awards [rank: "+persist.savefile.AW_RANKED+"]</color>");

						// SendMessage calls SetUpTournamentAwardQuestion on components of this
						// GameObject, passing the rank.
						SendMessage("SetUpTournamentAwardQuestion", persist.savefile.AW_RANKED);
					}
					else {
						Dbg("<color=red>but we do NOT deserve award due to low rank: "+persist.savefile.AW_RANKED+"</color>");
					}
					break;
				case "unknown":
					Dbg("<color=red>some weird result is in table, ignore it than</color>");
					break;
				case "NOresult":
					Dbg("<color=red>there is no score result in table for that month finale</color>");
					break;
				}
			}
			else {
				Dbg("<color=red>we did <b>NOT</b> checked for tournament finale awards </color>");
			}
	       }

	       		   /// <summary>
	       		   /// Rank 3 or lower gets monthly_first_three and rank 4..100 gets
	       		   /// monthly_rest_hundred, so rank 57 gets the second. Above 100 no pellets are
	       		   /// added, yet TOURNAMENTS_WON still rises by one.
	       		   /// </summary>
	       		   public virtual void GO_ProceedWithTournamentAwards() {
	       			   Debug.Log("AWARDING PELLETS NOW");
					   if (persist.savefile.AW_RANKED <= 3) { //3
					       persist.savefile.PLAYER_PELLETS += persist.options.monthly_first_three;
					   }
					   else if (persist.savefile.AW_RANKED <= 100) { //100
					       persist.savefile.PLAYER_PELLETS += persist.options.monthly_rest_hundred;
					   }
					   persist.savefile.TOURNAMENTS_WON++;
					   //refresh score 
					   StartCoroutine(pellet_indikator.SetPelletText());

					   Debug.Log("SAVE THIS LOCAL AND ONLINE TOO NOW");

					   // Composed after PLAYER_PELLETS and TOURNAMENTS_WON change, so the payload
					   // carries the new values.
					   string awslat = prase.ComposeMonthlyTournamentAwarded(persist.server, persist.savefile);
					   Debug.Log("ZA MONTLY FINALE AWARD SLAT: \n"+awslat);
					   StartCoroutine(  
						   menu_user_management.SaveTournamentAwards(persist.server, awslat)
					   );
	       		   }
 
	//PURCHASE DETECTION

	       public virtual void GivePlayerPurchasedPellets(int howmuch) {
		       persist.savefile.PLAYER_PELLETS += howmuch;
		       persist.savefile.PLAYER_PELLETS = Mathf.Clamp(persist.savefile.PLAYER_PELLETS, 0, 10000);
		       string awslat = prase.ComposePurchased(persist.server, persist.savefile);
		       Dbg("ZA AWARD SLAT: \n"+awslat);
			   StartCoroutine( menu_user_management.SavePurchasedPellets(persist.server, awslat, howmuch));
	       }

	       /// <summary>
	       /// The animation starts first; the scoreboard is filled from the server only when server
	       /// and user are both online, otherwise it is set to offline mode.
	       /// </summary>
	       public virtual void GOstartRoomAnimation() {
		       cam_menu.StartShowRoomAnimation();
		       if (persist.server.is_online && persist.server.user_logged_in) {
			       Dbg("server and user online ... checking for scores on scoreboard");
			       score_check.CheckForScores();
		       }
		       else {
			       Dbg("server or user NOT online ... scoreboard won't be updated");
			       score_check.SetBoardForOffline();
		       }
		       Dbg("starting show room animation GO! (set to autostart)");
	       }
 
	       /// <summary>
	       /// Shows the rifle hint through FindInNotifications while no gun is chosen.
	       /// </summary>
	       public virtual void CheckTutorial_rifle() {
		       if (persist.savefile.HAS_CHOOSEN_GUN == 0) {
			       Dbg("rifle has not been setup, we should show rifle notificator");
			       gameObject.SendMessage("FindInNotifications", "rifle");
		       }
	       }
 
	       /// <summary>
	       /// Needs a chosen gun and no practice yet; CheckTutorial_GOshootPractice checks the same
	       /// and differs only in the notification key.
	       /// </summary>
	       public virtual void CheckTutorial_shootPractice() {
		       if ((persist.savefile.HAS_PRACTICED == 0)&&(persist.savefile.HAS_CHOOSEN_GUN == 1)) {
			       Dbg("we have not practiced yet, we should show practice notificator (on gunpositions place)");
			       gameObject.SendMessage("FindInNotifications", "practice");
		       }
	       }
 
	       public virtual void CheckTutorial_GOshootPractice() {
		       if ((persist.savefile.HAS_PRACTICED == 0)&&(persist.savefile.HAS_CHOOSEN_GUN == 1)) {
			       Dbg("we have not practiced yet, we should show practice notificator (on exit place)");
			       gameObject.SendMessage("FindInNotifications", "test_practice");
		       }
	       }
 
	       /// <summary>
	       /// Suit comes first: the rifle hint appears only once a suit is set.
	       /// </summary>
	       public virtual void CheckSuitNotify() {
		       if (persist.savefile.HAS_SET_SUIT == 0) {
			       suit_notify.StartGO();
		       }
		       else if (persist.savefile.HAS_CHOOSEN_GUN == 0) {
			       Dbg("rifle has not been setup, we should show rifle notificator");
			       gameObject.SendMessage("FindInNotifications", "rifle");
		       }
	       }
 
	       public virtual void SwitchTutorialOFF() {
		       gameObject.SendMessage("UnDesignateNotification");
	       }
 
	//USER MANAGEMENT COMMANDS  ( from notificator buttons, coming from notificator prefab )
	       public virtual void comm_CREATEprofile() {
          	   profil_kontrole.CreateProfileAndContinueToMenu(true);
	       }
 
	       public virtual void comm_ERASEprofile() {
		       profil_kontrole.DoEraseUserProfile();
	       }

	       public virtual void comm_PURCHASErifle() {
		       // Buys the gun whose id gun_menu currently holds in for_gun_id.
		       gun_menu.ProceedGUN_purchase(gun_menu.for_gun_id);
	       }
 
	       //secondary notfiicator call
	       public virtual void _comm_SHOW_CREATION_WINDOW() {
		       Debug.Log("continue purchasing, show pay window!");
		       menu_user_management.comm_SHOW_CREATION_WINDOW();
	       }
 
	       //messages from camer overlay GUI buttons
	       public virtual void _comm_ShowPayementWindow() {
		       gameObject.SendMessage("_showBuyGameWindow");
	       }
 
	       /// <summary>
	       /// Hides any tutorial notification before the menu changes.
	       /// </summary>
	       public virtual void OnPreChangeMenu() {
		       SwitchTutorialOFF();
	       }

	       /// <summary>
	       /// The two flags are independent, so a message can reach the Unity log, the in-game
	       /// console, both or neither.
	       /// </summary>
	       public virtual void Dbg(string msg) {
		       if (debug) {
			       Debug.Log(gameObject.name + ".[menuMaster] " + msg);
		       }

		       if (debug_console_debug) {
			       DebugINFO(gameObject.name + ".[menuMaster] " + msg);
		       }
	       }
 
	       /// <summary>
	       /// Checks the flag again, so a direct call stays silent when the console flag is off.
	       /// </summary>
	       public virtual void DebugINFO(string msg) {
		       if (debug_console_debug) {
			       debug_console.DEBUG(msg);
		       }
	       }
}
