/*
 * Relays menu camera events. Its methods fire triggers on the camera Animator and record the
 * current menu in main_pos, sub_pos and place_to_be. They also forward calls to the referenced
 * components: menu, suit color, notifications, profile table, leaderboard, pellet info and awards.
 * Awake sets the starting state with initial_show true, so the first StartShowRoomAnimation plays
 * the show-room entry. A set of coroutines switches groups of touch circles on or off one at a
 * time.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class camMenuMessenger : MonoBehaviour {
	
	public Animator anim;
	public menuMaster MM;
	public suitColor SC;
	
	public string main_pos;
	public string sub_pos;
	public string place_to_be;
	
	public LCDboard LCD;
	public triggerInMenu fromBookTrigg;
	public SpriteRenderer camOverlay;
	
	public exitMenuKontrole EMC;
	
	public profileEditorTable PET;
	
	public gun_notificator gunNotify;
	public menuNotification_suit suitNotify;
	
	public void Awake() {
		main_pos = "none";			
		place_to_be = "to_profile";
		sub_pos = "profile_table";
		
		zoomed = true;
		initial_show = true;
	}
	
	public void GoToGunshop() {
		anim.SetTrigger("showRoom");			
		anim.SetTrigger("gunshop");		
		place_to_be = "gunshop";
		
		// Each Go method clears initial_show, so a later StartShowRoomAnimation fires to_profile
		// instead of showRoom.
		initial_show = false;
	}
	
	public void GoToStore() {	
		anim.SetTrigger("showRoom");			
		anim.SetTrigger("to_shop");				
		place_to_be = "to_shop";
		
		initial_show = false;
	}
	
	public void GoToProfile() {
		anim.SetTrigger("to_profile");	
		place_to_be = "to_profile";
		zoomed = true;
		
		initial_show = false;
		
		// Leaving for the profile clears the game mode held in persistence.instance.level.
		persistence.instance.level.gamemode = string.Empty;
	}
	
	public bool zoomed;	
	public bool initial_show;
	
	public void StartShowRoomAnimation() {		
		// showRoom fires only if no Go method or earlier call has cleared initial_show since
		// Awake; otherwise to_profile fires. Either way the state moves to choose_enabled with
		// sub_pos main.
		if (initial_show) {
			anim.SetTrigger("showRoom");			
			initial_show = false;	
		}
		else {
			anim.SetTrigger("to_profile");			
		}
		
		place_to_be = "choose_enabled";
		sub_pos = "main";
	}
	
	public void SetForCustomize() {
		Debug.Log("setting for customise / main (menu) options");
		
		main_pos = "customize";
		sub_pos = "main";
		
		Debug.Log("show rifle notificators?");
		MM.CheckSuitNotify();
	}
	
	public void SetInitialGameLoaded() {
		
	}
	
	public void SetForGunshop() {
		main_pos = "gunshop";
		sub_pos  = "main";
		
		Debug.Log("show shoot notificators?");
		MM.CheckTutorial_shootPractice();
	}
	
	public void SetForExit() {
		main_pos = "exit";
		sub_pos = "main";
		
		Debug.Log("show shoot notificators?");
		MM.CheckTutorial_GOshootPractice();
	}
	
	public void SetForDetailed() {
		sub_pos  = "detailed";				
		MM.SwitchTutorialOFF();
	}
	
	public void SetPreChangeMenu() {
		MM.OnPreChangeMenu();
	}
	
	public void SetPostChangeMenu() {
		//  do nothing
	}
	
	
	
	//  this is meant to deal with touching part of proflies				
	public GameObject[] touch_circles_profile;
	public GameObject[] touch_circles_exits;
	public GameObject[] touch_circles_gunmenu;
	
	/// <summary>
	/// Delay between switching consecutive circles; with 10 circles, a full show or hide takes
	/// about 0.23 s.
	/// </summary>
	float gui_show_timer = 0.023f;
	/// <summary>
	/// These coroutines run on this component. Deactivating its object stops them partway, leaving
	/// some circles switched and some not.
	/// </summary>
	public IEnumerator SHOW_CircleTouches_profile() {
		for (int i = 0; i < touch_circles_profile.Length; i++) {
			touch_circles_profile[i].SetActive(true);
			yield return new WaitForSeconds(gui_show_timer);
		}	
	}
	
	public IEnumerator HIDE_CircleTouches_profile() {
		for (int i = 0; i < touch_circles_profile.Length; i++) {
			touch_circles_profile[i].SetActive(false);
			yield return new WaitForSeconds(gui_show_timer);
		}	
	}
	
	// exit touches (with animation)
	public IEnumerator SHOW_CircleTouches_exits() {
		for (int i = 0; i < touch_circles_exits.Length; i++) {
			touch_circles_exits[i].SetActive(true);
			yield return new WaitForSeconds(gui_show_timer);
		}	
	}
	
	public IEnumerator HIDE_CircleTouches_exits() {
		for (int i = 0; i < touch_circles_exits.Length; i++) {
			touch_circles_exits[i].SetActive(false);
			yield return new WaitForSeconds(gui_show_timer);
		}	
	}
	
	// gun menu touches (with animation)
	public IEnumerator SHOW_CircleTouches_gunmenu() {
		for (int i = 0; i < touch_circles_gunmenu.Length; i++) {
			touch_circles_gunmenu[i].SetActive(true);
			yield return new WaitForSeconds(gui_show_timer);
		}	
	}
	
	public IEnumerator HIDE_CircleTouches_gunmenu() {
		for (int i = 0; i < touch_circles_gunmenu.Length; i++) {
			touch_circles_gunmenu[i].SetActive(false);
			yield return new WaitForSeconds(gui_show_timer);
		}	
	}
	
	
	// suit color
	public void ShowSuitColorOptions() {
		SC.PrepareAndShow();
	}
	
	public void HideSuitColorOptions() {
		// SetAndHide is started here rather than on SC, so the coroutine belongs to this
		// component.
		StartCoroutine(SC.SetAndHide(true));
	}
	
	public void SetZoomOnTeka() {
		fromBookTrigg.place = "to_book";
	}
	
	public void SetZoomOffTeka() {
		fromBookTrigg.place = "to_book";
	}
	
	public void ZoomTRUE() {		
		zoomed = true;
	}
	
	public void ZoomFALSE() {
		zoomed = false;
	}
	
	public void ShowGAMEmenus(string which) {
		// Unknown names do nothing, and special_tournament only logs.
		switch (which) {
		case "friends" :
			EMC.ExecuteFriendplay();
			break;
		
		case "tournament" :
			EMC.ExecuteTournament();
			break;
				
		case "special_tournament" :
			Debug.Log("startaj special menu setup");
			break;
				
		case "practice":
			EMC.ExecutePractice();
			break;
		
		case "exit" :
			EMC.ExecuteHideMenu();
			break;
		}		
	}
	
	public void StartLoadingPracticeLevel() {
		// Starts loading the 3_LOAD scene in the background; nothing here waits on the operation.
		AsyncOperation async = Application.LoadLevelAsync("3_LOAD");
	}
	
	public void ComposeLevelPrefs() {
		// do nothing...
	}		
	
	public void CheckGUNSstatus() {
		gunNotify.CHECK_NOTIFICATIONS();
	}
	
	public void SwitchProfileColliders() {
		PET.MakeCollidersLocal();
	}
	
	public void ShowDetail_LCD_small() {
		LCD.SetDetailActive();
	}
	
	public void ShowGlobal_LCD_small() {
		LCD.SetGlobalActive();
	}
	
	public LCD_leaderboard lcd_board;
	public GameObject	   lcd_trigr;
	public void LCD_leaderboard_SHOW() {
		// The trigger object and the leaderboard's button group are toggled in opposite
		// directions, so only one is active after either call.
		lcd_trigr.SetActive(false);
		lcd_board.button_group.SetActive(true);
	}
	
	public void LCD_leaderboard_HIDE() {
		lcd_trigr.SetActive(true);
		lcd_board.button_group.SetActive(false);
	}
	
	public PELLETinfo pellets_info;
	public void SHOW_pelletInfo() {
		Debug.Log("showing pellet info");
		// The pellet and award coroutines also run on this component, and callers do not wait for
		// them.
		StartCoroutine(pellets_info.CheckShowPelletsINFO());
	}
	
	public void HIDE_pelletInfo() {
		Debug.Log("hiding pelet info");
		StartCoroutine(pellets_info.SetHidden());		
	}
	
	
	
	public awardsGUI awardUI;
	public void SHOW_awardGUI() {
		StartCoroutine(awardUI.Show_award_Buttons());
	}
	public void HIDE_awardGUI() {
		StartCoroutine(awardUI.Hide_award_Buttons());
	}
	
	
	public void StartLoadingPlayLevel() {
		// deprecated, do not do - go to really loadPLAY
	}
}
