/*
 * Runs one shooting session in the scene and publishes itself through the static instance for
 * other components. Start caches persistence and starts Init_GAMEMASTER, which chains into
 * Load_GAMEMASTER to read the saved hall and mode, preload the chosen gun, dress the suit and fill
 * the monitor; Setup_GAMEMASTER then schedules the initial zoom and starts the match clock. Most
 * view changes are LIK_animator triggers, while callbacks such as Set_START_SHOOTING_MODE,
 * Set_SHOT_MADE and DecideSwitch switch cameras, count shots against needed_pellets and hold
 * buttons back behind tutorial flags. Tasks reuse the same flow with a time limit and success
 * flags, and leaving a matched game deducts pellets locally and posts them to a server before
 * another scene loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[System.Serializable]
public class gamemaster : MonoBehaviour {
	/// <summary>
	/// Assigned in Start, so it stays null until this component has started; if several start, the
	/// last one wins.
	/// </summary>
	public static gamemaster instance;
	/// <summary>
	/// Loads the shooting area from disk in Load_GAMEMASTER, using the hall name stored in
	/// persist.level.
	/// </summary>
	public shootingGallery_manager SGM;
	
	/// <summary>
	/// Receives the named triggers used throughout this class (initialZoom, gotoSHOOT,
	/// gotoIDLE_shoot, pelletADD, zoomIN, zoomOUT and the customise triggers) to move between
	/// views.
	/// </summary>
	public Animator LIK_animator;
	
	/// <summary>
	/// While true, AfterDecideSwitch ignores every button.
	/// </summary>
	public bool moving;
	/// <summary>
	/// Chooses the branch for "setup" (enter or leave customise) and for "shoot" (zoom in first, or
	/// try to start shooting) in AfterDecideSwitch.
	/// </summary>
	public bool zoomed_out;
	public gunMovement GUN_kontrole;
	
	public SpriteRenderer gameOverlay;
	/// <summary>
	/// Defaults to 20 in ResetTraining, and SetGameMode sets 10 for finale; starting to shoot or
	/// refilling needs it above zero, and leaving or restarting a matched game deducts this whole
	/// amount.
	/// </summary>
	public int PELLETS_to_spend;
	/// <summary>
	/// SetGameType sets it true only for warmup and matched.
	/// </summary>
	public bool PELLETS_take = false;	//take pellets on match_start. if training mode = false! 
	/// <summary>
	/// Copied from PELLETS_to_spend after the mode is applied; ContinueToGameShootingMode ends the
	/// game once shots_made reaches it.
	/// </summary>
	public int needed_pellets;
	/// <summary>
	/// Incremented once in each Set_SHOT_MADE and reset to 0 in ResetTraining.
	/// </summary>
	public int shots_made;
	public bool gun_has_pellet;
	/// <summary>
	/// Lets Set_GAME_HAS_INITIALISED run on the first ContinueToGameShootingMode only; it is
	/// cleared there, or by END_GAME when the first continue already has no shots left.
	/// </summary>
	public bool game_just_started = true;
	/// <summary>
	/// In tournament halls the first Set_GAME_HAS_STARTED after the first-visit question shows the
	/// game type question and sets this; later calls go straight to shooting.
	/// </summary>
	public bool first_notification_seen;
	/// <summary>
	/// Seconds the monitor camera stays on after a shot when show_monitor_after_shoot is set.
	/// </summary>
	public float timeToShowMonitor = 3.33f;	// (1/18) * 60
	public monitorRegister GAME_MONITOR;
	
	public GameObject shooting_gun;
	public GameObject shooting_cam;
	public GameObject player_cam;
	public GameObject player_gun;
	public GameObject monitor_cam;
	
	//GUN PRELOADER
	public puskaPreloader gun_preloader;
	//NOTIFICATION MANAGER
	public notificationManager notify_manager;
		
	/// <summary>
	/// When true, Set_SHOT_MADE shows the monitor for timeToShowMonitor seconds before returning
	/// the player view.
	/// </summary>
	public bool show_monitor_after_shoot;
	
	/// <summary>
	/// Index matches the GAMETYPE values set in SetGameType: 0 none, 1 practice, 2 warmup, 3
	/// matched, 4 task.
	/// </summary>
	public string[] GAMETYPES = new string[] { "none", "practice", "warmup", "matched", "task" };
	public int GAMETYPE = 0;
	/// <summary>
	/// Same index as "task" in GAMETYPES.
	/// </summary>
	public const int GameTypeTask = 4;

	string[] GAMEHALLS = new string[] { "none", "practice", "tour", "special", "monthly" };
	/// <summary>
	/// Set by SetGameHall; Init_GAMEMASTER shows the task monitor UI only when it is 1.
	/// </summary>
	public int GAMEHALL = 0;	//practice tour special monthly

	string[] GAMEMODZ;
	/// <summary>
	/// Set by SetGameMode; in a matched game Finale switches the time limit to the finale setting.
	/// </summary>
	public MatchType GameMatchType = MatchType.None; // { "none", "qualify", "finale"   };
	
	public string scriptname = "<color=green>gamemaster: </color> ";
	
	public gunBase master_gun_base;
	public gunBase slave_gun_base;
	public gunTrigger gun_trigger;
	
	public match_timeBoard match_board;
	
	/// <summary>
	/// Time.time stamp taken whenever match timing starts: StartTask, warmup, real game and the
	/// initial zoom.
	/// </summary>
	public float MATCH_TIME_SETUP;
	/// <summary>
	/// Elapsed match time; CheckLastFiveMinutesTimer compares its minute field against
	/// MATCH_TIME_MAX.
	/// </summary>
	public match_timer MATCH_TIME = new match_timer();
	/// <summary>
	/// Time limit; minute and second are written by SetGameMode and SetGameType, and "none" and
	/// "practice" set both to 0.
	/// </summary>
	public match_timer MATCH_TIME_MAX = new match_timer();
	/// <summary>
	/// Reset to 0 whenever match timing starts; END_GAME passes it to the save, achievements, the
	/// online score and the game over text.
	/// </summary>
	public float MATCH_SCORE;
	/// <summary>
	/// Set by END_GAME and EndCurrentTask and cleared by StartTask and ResetTraining;
	/// BackFromMonitorMode and the task checks read it.
	/// </summary>
	public bool GAME_OVER;
	
	/// <summary>
	/// Counted in minutes: the warning shows once the remaining minutes are at or below this value.
	/// </summary>
	public int time_left_untill_end_message = 5;
	public bool time_left_untill_end_message_shown;
	
	public notifyGUI_bar notify;
	public AudioSource applause;
	
	/// <summary>
	/// State is assigned as the session advances (Init, Load, Setup, Idle, Shoot, Monitor);
	/// EndCurrentTask reads it to leave the task question to BackFromMonitorMode while the monitor
	/// is up.
	/// </summary>
	public enum GameState{
		Init,
		Load,
		Setup,
		Idle,
		Shoot,
		Monitor,
		Exit
	}
	public enum MatchType{
		None,
		Qualify,
		Finale
	}

	/// <summary>
	/// When true, Set_GAME_HAS_INITIALISED clears the saved and session tutorial flags so the
	/// shooting tutorials play again.
	/// </summary>
	private bool fake_tutorial_finished;

	public TaskPickerMenu taskPickerMenu;
	/// <summary>
	/// Non-null from StartTask until ResetTraining or RestartTask clears it; SetGameType("task")
	/// reads its allowedTime.
	/// </summary>
	private TaskData currentTask;
	/// <summary>
	/// Set only by SaveCurrentTaskAsSuccess and cleared in ResetTraining; decides the ad requests,
	/// applause and question shown when the task ends.
	/// </summary>
	private bool isCurrentTaskSuccess;
	/// <summary>
	/// Makes the task applause in BackFromMonitorMode play once per task.
	/// </summary>
	private bool isPlayedApplouseForTask;
	/// <summary>
	/// Makes only the first task question after the monitor wait 5 seconds; later ones show without
	/// delay.
	/// </summary>
	private bool isDelayedQuestionForTask;

	public GameState State = GameState.Init;

	/// <summary>
	/// Taken from persistence.instance in InitiatePersistenceLoad; most methods here read it
	/// without a null check.
	/// </summary>
	public persistence persist;
	public int started_with_pellets;
	/// <summary>
	/// Seconds each of Init_GAMEMASTER and Load_GAMEMASTER waits before moving on.
	/// </summary>
	public float testSeconds = 0.5f;
	public bool GAME_AUTOSTART = true;
	/// <summary>
	/// Delay before StartInitialZOOManimation fires the initial zoom and starts the match clock.
	/// </summary>
	public float AUTOSTART_DELAY = 1f;
	public GameObject pozicije_setup_cam;
	public gun_cameraSetup gcam_setup;
	public nUI_playerInGame playerUI;
	public nUI_setupInGame setupUI;
	public Camera anim_cam;
	public Camera suba_cam;
	public string[] movementViews = new string[] { "DAT", "MON", "REF" };
	public int choosenView;
	public bool ignoreInput;

	/// <summary>
	/// InitiatePersistenceLoad must run before ResetTraining, which reads persist.level; the Init
	/// coroutine runs up to its first wait inside that call, so the hall and mode are already
	/// applied when ResetTraining runs.
	/// </summary>
	public void Start()
	{
		instance = this;
		GAMETYPE = 0;
		time_left_untill_end_message_shown = false;
		game_just_started = true;
		InitiatePersistenceLoad();
		ResetTraining();
		GAME_MONITOR.Reset();
	}

	/// <summary>
	/// True only after a task has ended with the success flag set; the next method is the failed
	/// counterpart.
	/// </summary>
	public bool IsCurrentTaskOverAndSuccess()
	{
		return currentTask != null && GAME_OVER && isCurrentTaskSuccess;
	}

	public bool IsCurrentTaskOverAndFailed()
	{
		return currentTask != null && GAME_OVER && !isCurrentTaskSuccess;
	}

	/// <summary>
	/// currentTask is assigned before SetGameType("task") because that case reads allowedTime to
	/// build the time limit; ContinueToGameShootingMode then sets Idle and shows the player UI, or
	/// ends the game if shots_made already reached needed_pellets.
	/// </summary>
	public void StartTask(TaskData task)
	{
        GAME_OVER = false;
        MATCH_TIME_SETUP = Time.time;
		MATCH_SCORE = 0;
		currentTask = task;
	    SetGameType("task");
		match_board.Startup(true);
        GAME_MONITOR.Reset();
        GAME_MONITOR.SetMonitorOptionButtons("task");
        FORCE_EnableAnimCamera();
        monitor_cam.SetActive(false);
        ContinueToGameShootingMode();
	}

	/// <summary>
	/// Stops the match board and updates the session counters that choose which ad to request; a
	/// success clears the failure streak.
	/// </summary>
	public void EndCurrentTask()
	{
		GAME_OVER = true;
    	match_board.count_the_time = false;
		match_board.MatchCounterSetup();
		if (isCurrentTaskSuccess)
		{
			successTaskCount++;
			consecutiveFailedTaskCount = 0;

			// Counts every success in this session: the 3rd, 6th, 9th success request
			// ThirdTaskSuccess, and the others TaskSuccess.
			if (successTaskCount > 0 && successTaskCount % 3 == 0)
			{
				AdManager.instance.RequestAd(AdManager.AdType.ThirdTaskSuccess);
			}
			else
			{
				AdManager.instance.RequestAd(AdManager.AdType.TaskSuccess);
			}
		}
		else
		{
			consecutiveFailedTaskCount++;

			// Counts failures in a row: the 2nd and 4th consecutive failure request
			// TwoConsecutiveFails, and a success resets the count.
			if (consecutiveFailedTaskCount > 0 && consecutiveFailedTaskCount % 2 == 0)
			{
				AdManager.instance.RequestAd(AdManager.AdType.TwoConsecutiveFails);
			}
		}

		// While the monitor is up the question is left out here, because BackFromMonitorMode shows
		// it once GAME_OVER is set.
		if (State != GameState.Monitor)
		{
			questionare.instance.ShowTaskQuestion(currentTask, isCurrentTaskSuccess, consecutiveFailedTaskCount);
			ResetViewToIdle();
		}
	}

	/// <summary>
	/// Hides the task picker if one is set, turns off the shooting and monitor cameras, restores
	/// the player camera and gun, sends the animator to idle and hides both the player and setup
	/// UI.
	/// </summary>
	public void ResetViewToIdle()
	{
		if (taskPickerMenu != null)
		{
			taskPickerMenu.Hide();
		}
		
		monitor_cam.SetActive (false);
        shooting_gun.SetActive(false);
        shooting_cam.SetActive(false);
		player_cam.SetActive(true);
		player_gun.SetActive(true);
		
		LIK_animator.SetTrigger("gotoIDLE_shoot");
        FORCE_EnableAnimCamera();
        
        StartCoroutine(playerUI.HidePlayerGUI());
        StartCoroutine(setupUI.HidePlayerGUI());
	}
	
	/// <summary>
	/// Clearing currentTask first makes IsTaskInProgress false, so ResetTraining skips
	/// EndCurrentTask and the restart adds no counters, ads or task question before the same task
	/// starts again.
	/// </summary>
	public void RestartTask()
	{
		TaskData saveTask = currentTask;
		currentTask = null;
		ResetTraining();
		StartTask(saveTask);
	}
	
	/// <summary>
	/// Ends a running task first, with whatever success flag it has at that moment, then rebuilds a
	/// fresh practice view with shot and pellet counts reset.
	/// </summary>
	public void ResetTraining()
	{
		if (IsTaskInProgress)
		{
			EndCurrentTask();
		}
        
        currentTask = null;
        
        GAME_OVER = false;

        shots_made = 0;
        // SetGameMode may replace the default 20 with 10 for finale, and needed_pellets is copied
        // only after that so the two agree.
        PELLETS_to_spend = 20;
        SetGameMode(persist.level.gamemode);
        needed_pellets = PELLETS_to_spend;
        gun_has_pellet = false;

		ResetViewToIdle();
        
        isCurrentTaskSuccess = false;
        isPlayedApplouseForTask = false; 
        isDelayedQuestionForTask = false;

        shooting_gun.SetActive(false);
        shooting_cam.SetActive(false);
        player_cam.SetActive(true);
        player_gun.SetActive(true);
        
        // Rebind returns the animator to its default state before initialZoom is triggered again.
        LIK_animator.Rebind();
        LIK_animator.SetTrigger("initialZoom");
        
        GAME_MONITOR.Reset();
        
        match_board.Startup(false);
        
        StartCoroutine(playerUI.ShowPlayerGUI());
	}

	public bool IsTaskLocked(TaskData task)
	{
		return persist.IsTaskLocked(task);
	}
	
	/// <summary>
	/// Both score checks delegate to the current task and need one to be set.
	/// </summary>
	public bool IsCurrentTaskSuccess(float[] scores)
	{
		return currentTask.IsSucceeded(scores);
	}
	
	public bool IsCurrentTaskFailed(float[] scores)
	{
		return currentTask.IsFailed(scores);
	}

	public bool IsTaskCompleted(TaskData task)
	{
		return persist.IsTaskCompleted(task);
	}

	/// <summary>
	/// Stores the completion in persistence straight away; the flag is read later by EndCurrentTask
	/// and BackFromMonitorMode.
	/// </summary>
	public void SaveCurrentTaskAsSuccess()
	{
		persist.SetTaskCompleted(currentTask);
		isCurrentTaskSuccess = true;
	}

	/// <summary>
	/// ResetTraining does not touch these, so the streaks last for the life of this component.
	/// </summary>
	private int consecutiveFailedTaskCount;
	private int successTaskCount;

	public TaskData CurrentTask
	{
		get { return currentTask; }
	}

	/// <summary>
	/// True from StartTask until the game is over or the task is cleared.
	/// </summary>
	public bool IsTaskInProgress
	{
		get { return currentTask != null && GAME_OVER == false; }
	}

    /// <summary>
    /// Logs whether the persistence singleton was found and starts the init coroutine either way.
    /// </summary>
    public void InitiatePersistenceLoad() {
        persist = persistence.instance;
        if (persist != null) {
            Debug.Log("persistence found and attached properly!");
        } else {
            Debug.Log("persistence NOT found!!! there could be serious loading problems here dude....");
        }
	    StartCoroutine(Init_GAMEMASTER());
    }
	
	/// <summary>
	/// Applies the saved language, records the starting pellet balance, maps the saved hall and
	/// mode, and toggles the task monitor UI for hall 1 before waiting testSeconds and chaining
	/// into Load_GAMEMASTER.
	/// </summary>
	public virtual IEnumerator Init_GAMEMASTER(){
		persist.UseLanguageInGame();
        started_with_pellets = persist.savefile.PLAYER_PELLETS;
		
        // notifyGUI_bar must sit on the same GameObject; it is used for the last minutes warning
        // and achievement notices.
        notify = (notifyGUI_bar)gameObject.GetComponent(typeof(notifyGUI_bar));
        
		State = GameState.Init;
		
		SetGameHall(persist.level.dvorana);
		SetGameMode(persist.level.gamemode);
		needed_pellets = PELLETS_to_spend;
		
		if(GAMEHALL==1){
            playerUI.ShowTaskMonitorUi();
        }else{
            playerUI.HideTaskMonitorUi();
        }
		
		Debug.Log("Initialization of GAMEMASTER has started...");
		yield return new WaitForSeconds(testSeconds);
		StartCoroutine(Load_GAMEMASTER());
	}
	
	/// <summary>
	/// Unknown modes only clear the match type and leave pellets and time as they were; "finale"
	/// gives 10 pellets and the truncated minute part of finale_match_time, "qualify" gives 20 and
	/// match_time.
	/// </summary>
	public void SetGameMode(string mod){
		switch(mod){
		default:
			GameMatchType = MatchType.None;
			break;
		case "qualify":
			GameMatchType = MatchType.Qualify;
			PELLETS_to_spend = 20;
			MATCH_TIME_MAX.minute = (int)persist.options.match_time.x;
			break;
		case "finale":
			GameMatchType = MatchType.Finale;
			PELLETS_to_spend = 10;
			MATCH_TIME_MAX.minute = (int)persist.options.finale_match_time.x;
			break;
		}
	}
	/// <summary>
	/// Maps practice, tour, special and monthly to 1 through 4; "none" and any other name, such as
	/// "friendly", give 0.
	/// </summary>
	public void SetGameHall(string mod){
		//practice tour special monthly
		switch(mod){
		default:
			GAMEHALL = 0;
			break;
		case "practice":
			GAMEHALL = 1;
			break;
		case "tour":
			GAMEHALL = 2;
			break;
		case "special":
			GAMEHALL = 3;
			break;
		case "monthly":
			GAMEHALL = 4;
			break;
		case "none":
			GAMEHALL = 0;
			break;
		}
	}
	
	/// <summary>
	/// Sets GAMETYPE, whether pellets are taken, and the time limit; an unknown name changes
	/// nothing and the log shows the previous type.
	/// </summary>
	public void SetGameType(string tip){
		switch(tip){
		case "none":
			GAMETYPE = 0;
			PELLETS_take = false;
			MATCH_TIME_MAX.minute = 0;
			MATCH_TIME_MAX.second = 0;
			break;
		case "practice":
			GAMETYPE = 1;
			PELLETS_take = false;
			MATCH_TIME_MAX.minute = 0;
			MATCH_TIME_MAX.second = 0;
			break;
		case "warmup":
			GAMETYPE = 2;
			PELLETS_take = true;
			MATCH_TIME_MAX.minute = (int)persist.options.warmup_time.x;
			MATCH_TIME_MAX.second = 0;
			break;
		case "matched":
			GAMETYPE = 3;
			PELLETS_take = true;
			MATCH_TIME_MAX.minute = (int)persist.options.match_time.x;
			MATCH_TIME_MAX.second = 0;
			if (GameMatchType == MatchType.Finale)
			{
				MATCH_TIME_MAX.minute = (int)persist.options.finale_match_time.x;
			}
			break;
		case "task":
			GAMETYPE = GameTypeTask;
            PELLETS_take = false;

		    // A task's allowedTime in seconds is split into minutes and seconds: 90 gives 1 minute
		    // 30 seconds, while 120 gives 2 and 0 and is then rewritten below as 1 minute 60
		    // seconds.
		    int allowedTimeMinutes = Mathf.FloorToInt(currentTask.allowedTime / 60f);
		    int remainingSeconds = Mathf.FloorToInt(currentTask.allowedTime % 60f);
		    
		    if (remainingSeconds == 0)
		    {
		        if (allowedTimeMinutes > 0)
		        {
		            allowedTimeMinutes--;
		        }
		        
		        remainingSeconds = 60;
		    }
		    
            MATCH_TIME_MAX.minute = allowedTimeMinutes;
            MATCH_TIME_MAX.second = remainingSeconds;
			break;
		}

		// GAMETYPE indexes GAMETYPES, so it has to stay within 0 to 4.
		Debug.Log("gametype is set to: " + (GAMETYPES[GAMETYPE]));
	}
	
	/// <summary>
	/// Does nothing once the tournament is purchased; otherwise, in either kind of scene, an ad
	/// that is loading or playing is told to play once loaded.
	/// </summary>
	public void HandleOptionClicked(quest_button quest_button)
	{
	    bool hasTournament = (persist.savefile.HAS_TOURNAMENT == base_savefile.TournamentStatus.Purchased);
	    if (hasTournament)
	    {
	        return;
	    }
	    
	    if (IsPlayingTournamentScene())
		{
			if (AdManager.instance.IsLoadingOrPlayingAd)
			{
				AdManager.instance.PlayAdWhenLoaded();
			}
		}
		else
		{
			if (AdManager.instance.IsLoadingOrPlayingAd)
			{
				AdManager.instance.PlayAdWhenLoaded();
			}
		}
	}

	/// <summary>
	/// Clears the loaded pellet, preloads the saved gun, dresses the suit through the object tagged
	/// SUIT_SHOOTING_CAM, fills the monitor and starts the gun setup, then waits one frame before
	/// loading the area.
	/// </summary>
	public virtual IEnumerator Load_GAMEMASTER(){
		State = GameState.Load;
		yield return new WaitForSeconds(testSeconds);
		gun_has_pellet = false;
		
		int gun_for_preload = persist.savefile.CHOOSEN_GUN; //gun to preload 
		
		gun_preloader.ExecuteGUNpreloading(gun_for_preload);
		
		//add suit
		GameObject odCam = GameObject.FindWithTag("SUIT_SHOOTING_CAM");
		// FindWithTag returns null when no object carries the tag, so the scene must contain the
		// suit camera.
		setSuit_shooting odCom = (setSuit_shooting)odCam.GetComponent(typeof(setSuit_shooting));
		StartCoroutine(odCom.SetSuit(persist));
				
		GAME_MONITOR.SetGameMonitor(persist);
		
		Debug.Log("sending start message to gun controls...");
		GUN_kontrole.StartGunSetup();

		yield return new WaitForEndOfFrame();

		SGM.LoadAreaFromDisk(persist.level.dvorana);
	}
	
	/// <summary>
	/// Enters Setup and, through CheckObjectsVisibility, also schedules the initial zoom and match
	/// clock.
	/// </summary>
	public void Setup_GAMEMASTER(){
		State = GameState.Setup;
		//turn off objects (suit and monitor render cameras) - check to save some memory
		CheckObjectsVisibility();
	}

	public void CheckObjectsVisibility(){
		Debug.Log("turning off suit and monitor render camera NOW");
		GAME_MONITOR.rend_camera.SetActive(false);
		
		// Starting the zoom here means turning off the render camera also starts the countdown
		// toward the match clock.
		StartCoroutine(StartInitialZOOManimation(AUTOSTART_DELAY));
	}
	
	/// <summary>
	/// After dly seconds triggers initialZoom, stamps MATCH_TIME_SETUP and zeroes the score.
	/// </summary>
	public virtual IEnumerator StartInitialZOOManimation(float dly){
		
		Debug.Log("start delayed for " + dly + " seconds..continuing to load elements..");
		yield return new WaitForSeconds(dly);
		
		//START CAMERA ZOOM-IN
		Debug.Log(scriptname + "starting animation zoom in...");
		LIK_animator.SetTrigger("initialZoom");
		
		//START COUNTING MATCH TIME
		MATCH_TIME_SETUP = Time.time;				//setup the start time
		MATCH_SCORE = 0;
		Debug.Log("SETUP TOOK: " + MATCH_TIME_SETUP + " sec. of time");
		
		Debug.Log("Match time started counting now");
	}

	/// <summary>
	/// Picks how a session begins: a first visit to a tournament hall only shows the first_tour
	/// question and stores the visit, a later entry shows the game type question once, after that
	/// shooting continues, and non-tournament halls continue in practice unless a task keeps its
	/// own type.
	/// </summary>
	public virtual IEnumerator Set_GAME_HAS_STARTED()
	{
	    if (IsPlayingTournamentScene() && persist.savefile.HAS_VISITED_TOURNAMENT == 0)
	    {
	        // SendMessage needs a component on this GameObject with a ShowQuestion method.
	        gameObject.SendMessage("ShowQuestion", "first_tour");
	        
	        persist.savefile.HAS_VISITED_TOURNAMENT = 1;
	        persist.savefile.SaveGAMESTUFF();
	    }
	    else if (IsPlayingTournamentScene() && first_notification_seen)
		{
			ContinueToGameShootingMode();
		}
		else if (IsPlayingTournamentScene() && first_notification_seen == false)
		{
			Debug.Log("SHOW choosing match notification, for real or warmup.. check if qualify or finale");
			// Requests the tournament ad and waits for the end of the frame before filling in and
			// showing the game type question.
			AdManager.instance.RequestAd(AdManager.AdType.TourhamentStart);
			yield return new WaitForEndOfFrame();
			questionare.instance.SetGameModeIntroText(persist.level.gamemode);
			questionare.instance.ShowQuestion("game_type");

			first_notification_seen = true;
		}
		else
		{
			Debug.Log("Starting training mode.");
		    if (!IsTaskInProgress)
		    {
		        SetGameType("practice");
		    }
            ContinueToGameShootingMode();
		}
	}

	/// <summary>
	/// Starts a warmup: stamps the clock, resets the board, sets the warmup time limit and monitor
	/// buttons, then continues to Idle.
	/// </summary>
	public void comm_StartWarmupGame()
	{
	    MATCH_TIME_SETUP = Time.time;
		match_board.Startup(false);
		SetGameType("warmup");
		GAME_MONITOR.SetMonitorOptionButtons("warmup");
		ContinueToGameShootingMode();
	}

	/// <summary>
	/// Starts a matched game the same way, then lets an ad that is still loading or playing show
	/// once loaded.
	/// </summary>
	public void comm_StartRealGame()
	{
	    MATCH_TIME_SETUP = Time.time;
		match_board.Startup(false);
		SetGameType("matched");
		GAME_MONITOR.SetMonitorOptionButtons("matched");
		ContinueToGameShootingMode();      

		if (AdManager.instance.IsLoadingOrPlayingAd)
		{
			AdManager.instance.PlayAdWhenLoaded();
		}
	}

	/// <summary>
	/// Goes through LoadBackMainMenu, which deducts pellets only when GAMETYPE is 3.
	/// </summary>
	public void comm_ExitOnStart()
	{
		LIK_animator.SetTrigger("exitSHOOTING");
		LoadBackMainMenu();
	}
	
	/// <summary>
	/// Sets Idle; with shots left it shows the player UI and checks the time warning, otherwise it
	/// ends the game, so with needed_pellets 20 the 20th shot's return calls END_GAME.
	/// </summary>
	public void ContinueToGameShootingMode(){
		State = GameState.Idle;
		
		if(shots_made < needed_pellets){
            Debug.Log("shots_made: " + shots_made + ", needed_pellets: " + needed_pellets + ", remaining: " + (needed_pellets - shots_made) + ", ...continuing game");
			StartCoroutine(playerUI.ShowPlayerGUI());
			CheckLastFiveMinutesTimer();
		}else{
			Debug.Log("END GAME!");
			END_GAME();
			game_just_started = false;
		}
		
		if(game_just_started){
			Set_GAME_HAS_INITIALISED();
		}
	}

	/// <summary>
	/// Runs once per session; the reload notification shows only when the session has not reloaded
	/// and the save still marks the shooting tutorial undone, otherwise the session is marked
	/// reloaded so DecideSwitch lets every button through.
	/// </summary>
	public void Set_GAME_HAS_INITIALISED()
	{
        game_just_started = false;

        if (fake_tutorial_finished)
	    {
            persist.savefile.shooting_tutorial_done = 0;
            persist.tutorial.first_time_reloaded = false;
			persist.tutorial.first_time_shooting = false;
		    persist.tutorial.first_shot_made = false;
	    }

        if(persist.tutorial.first_time_reloaded == false){
			if (persist.savefile.shooting_tutorial_done == 0)
			{
                notify_manager.SHOW_ReloadNotification();
			}
			else
			{
                persist.tutorial.first_time_reloaded = true;
			}
		}else{
            persist.tutorial.first_time_reloaded = true;
		}
	}

	/// <summary>
	/// Only whole minutes are compared: with a limit of 10 and 5 elapsed minutes, 5 is not above 5,
	/// so the warning shows once in a timed match and the flag stops repeats.
	/// </summary>
	public void CheckLastFiveMinutesTimer()
	{
		float timeRemainingMinutes = MATCH_TIME_MAX.minute - MATCH_TIME.minute;
		if (GAME_MONITOR.IsTimedMatch && timeRemainingMinutes <= time_left_untill_end_message && !time_left_untill_end_message_shown)
		{
			ShowLastMinuteMatchWarning();
			time_left_untill_end_message_shown = true;
		}
	}

	public void ShowLastMinuteMatchWarning()
	{
		notify.BAR_notify("Last " + time_left_untill_end_message + " minutes of the match");
	}
	
	/// <summary>
	/// Marks the game over, stops the board and hands the score to the save; matched games also
	/// count the tournament, check achievements, post the score online, request an ad and show the
	/// ranked message, none and practice show only the message, and warmup shows the warmup_over
	/// question.
	/// </summary>
	public void END_GAME(){
		Debug.Log(" GAME is OVER, ending game now... " + "GAMEMOD:" + GameMatchType.ToString() + ", GAMETYPE:" + GAMETYPE + ", GAMEHALL:" + GAMEHALL);
		GAME_OVER = true;
        
		LIK_animator.SetTrigger("toInitial");
		
		//stop the counting of the match
        match_board.count_the_time = false;
		match_board.MatchCounterSetup();
		
		persist.savefile.CheckWriteScore(MATCH_SCORE);
        
		if (GAMETYPE == 3)
		{
			persist.savefile.TOURNAMENTS_FINISHED++;
			persist.CheckAchievements(MATCH_SCORE, notify);
			
			WriteScoreOnline(MATCH_SCORE);
			AdManager.instance.RequestAd(AdManager.AdType.TournamentGameOver);
			ComposeGameOverMessage(MATCH_SCORE);
		}
		else if (GAMETYPE == 0 || GAMETYPE == 1)
		{
            ComposeGameOverMessage(MATCH_SCORE);
		}
		else if (GAMETYPE == 2) // WARMUP GAME
		{
			questionare.instance.ShowQuestion("warmup_over");
		}
        else if (GAMETYPE == GameTypeTask)
        {
        }
	}

	/// <summary>
	/// Thresholds are checked from the top: 10.95 plays the big applause, 10.8 the medium, 10.6 the
	/// small, and below 10.5 nothing plays; Single.MaxValue forces the big one.
	/// </summary>
	public void PlayApplauseAudioOnShot(float score)
	{
        if (score >= 10.9f)
        {
            GAME_MONITOR.applause_big.Play();
        }
        else if (score >= 10.7f)
        {
            GAME_MONITOR.applause_medium.Play();
        }
        else if (score >= 10.5f)
        {
            GAME_MONITOR.applause_small.Play();
        }
	}
	
	/// <summary>
	/// Needs a scoreWriter on the same GameObject.
	/// </summary>
	public void WriteScoreOnline(float scr){
		Debug.Log("Writing our final score online: " + scr);
		scoreWriter sw = gameObject.GetComponent<scoreWriter>();
		StartCoroutine(sw.WriteScore(scr));
	}

	/// <summary>
	/// Only the monthly and special halls count as tournaments; tour and practice do not.
	/// </summary>
	public virtual bool IsPlayingTournamentScene()
	{
		if (persist.level.dvorana == "monthly" || persist.level.dvorana == "special")
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Fills the question dialog's title and score text before showing the game_over question.
	/// </summary>
	public void ComposeGameOverMessage(float scr)
	{
		string gameOverTitle = SetGameOverTitle();
		string rankMessage = GetMeScoredRankMessage(scr);
 
		questionare.instance.SetQuestionScoreTitle(gameOverTitle);
		questionare.instance.SetQuestionScore(rankMessage);
		questionare.instance.ShowQuestion("game_over");
	}

	/// <summary>
	/// Looks up the title in the TaskUpdate language table by hall, choosing the qualify text for
	/// qualify mode in monthly and special halls and the training text for any hall not listed.
	/// </summary>
	public virtual string SetGameOverTitle()
	{
		string title = null;
		switch (persist.level.dvorana)
		{
			case "monthly":
				if (persist.level.gamemode == "qualify")
				{
					title = SWC_LangSet.instance.Current["TaskUpdate"]["qualGameOver"].ToString();
				}
				else
				{
					title = SWC_LangSet.instance.Current["TaskUpdate"]["finGameOver"].ToString();
				}
				break;
			case "special":
				if (persist.level.gamemode == "qualify")
				{
					title = SWC_LangSet.instance.Current["TaskUpdate"]["qualGameOver"].ToString();
				}
				else
				{
					title = SWC_LangSet.instance.Current["TaskUpdate"]["tourGameOver"].ToString();
				}
				break;
			case "friendly":
				title = SWC_LangSet.instance.Current["TaskUpdate"]["friendGameOver"].ToString();
				break;
			default:
				title = SWC_LangSet.instance.Current["TaskUpdate"]["trainGameOver"].ToString();
				break;
		}

		return title;
	}

	/// <summary>
	/// Formats the score with the invariant culture and adds ".0" when no point appears, so 98
	/// shows as 98.0 and 98.5 stays 98.5; the tier comes from player_levels entries 3, 2 and 1
	/// checked from the highest, so the list needs at least four entries.
	/// </summary>
	public virtual string GetMeScoredRankMessage(float score)
	{
		Debug.Log("composing score message for score: "+score);
		string msg = null;
		string polishedScore = score.ToString(System.Globalization.CultureInfo.InvariantCulture);
		if (!polishedScore.Contains(".")) {
			polishedScore += ".0";
		}
		if (score >= persist.options.player_levels[3].dependency)
		{
			msg = string.Format(SWC_LangSet.instance.Current["TaskUpdate"]["excScore"].ToString(), polishedScore);
		
		}else if (score >= persist.options.player_levels[2].dependency)
		{
			msg = string.Format(SWC_LangSet.instance.Current["TaskUpdate"]["vgoodScore"].ToString(), polishedScore);
		
		}else if (score >= persist.options.player_levels[1].dependency)
		{
			msg = string.Format(SWC_LangSet.instance.Current["TaskUpdate"]["goodScore"].ToString(), polishedScore);
		}else{
			msg = string.Format(SWC_LangSet.instance.Current["TaskUpdate"]["stdScore"].ToString(), polishedScore);
		}

		return msg;    }
	
	public void Set_CUSTOMISE_HAS_STARTED()
	{
		StartCoroutine(setupUI.ShowPlayerGUI());
	}
	
	/// <summary>
	/// Hides the setup UI, waits 1.5 seconds, then shows the player UI.
	/// </summary>
	public virtual IEnumerator Set_CUSTOMISE_HAS_ENDED(){
        StartCoroutine(setupUI.HidePlayerGUI());
        yield return new WaitForSeconds(1.5f);
		StartCoroutine(playerUI.ShowPlayerGUI());
	}
	
	/// <summary>
	/// Copies the player camera pose to the setup camera before swapping them, so the travel to the
	/// optics view starts from what the player saw.
	/// </summary>
	public void CustomiseOptics(){
		gcam_setup.setupCamera.transform.position = player_cam.transform.position;
		gcam_setup.setupCamera.transform.rotation = player_cam.transform.rotation;

		player_cam.SetActive(false);
		gcam_setup.setupCamera.SetActive(true);

        StartCoroutine(gcam_setup.TravelToOpticsSetup());
	}
	
	/// <summary>
	/// Swaps back to the player camera and shows the setup UI again; CustomiseSight_Back does the
	/// same for sights.
	/// </summary>
	public void CustomiseOptics_Back()
	{
		gcam_setup.setupCamera.SetActive(false);
		player_cam.SetActive(true);
		
        StartCoroutine(setupUI.ShowPlayerGUI());
	}

	/// <summary>
	/// master_gun_base holds the edited optics and slave_gun_base the applied ones; a difference in
	/// x or y copies both values to the slave and writes them to the save.
	/// </summary>
	public void CheckAndSaveOptics()
	{
		string trace = "Checking if need to save OPTICS... ";
		bool change = false;
		
		if(slave_gun_base.opticsTune.x != master_gun_base.opticsTune.x){
			change = true;
			trace += "x value changed!";
		}
		
		if(slave_gun_base.opticsTune.y != master_gun_base.opticsTune.y){
			change = true;
			trace += "y value changed!";
		}
		if(change){
			trace += ".. saving NOW!";
			
			slave_gun_base.opticsTune.x = master_gun_base.opticsTune.x;
			slave_gun_base.opticsTune.y = master_gun_base.opticsTune.y;
			
			persist.savefile.GUN_CUSTOMISE_OPTICS = slave_gun_base.opticsTune;
			persist.savefile.SaveGAMESTUFF();
		}else{
			trace = "no need to save values are not changed at all :P";
		}
		
		Debug.Log(trace);
	}

	/// <summary>
	/// Copies a changed sight sprite to the slave, saves it and applies it; an unchanged sprite
	/// leaves the save alone.
	/// </summary>
	public void CheckAndSaveSights()
	{
		if ( slave_gun_base.selectedSprite != master_gun_base.selectedSprite )
		{
			Debug.Log("sights changed, setting and saving!");
			slave_gun_base.selectedSprite = master_gun_base.selectedSprite;
			
			persist.savefile.GUN_CUSTOMISE_SIGHT = slave_gun_base.selectedSprite;
			persist.savefile.SaveGAMESTUFF();
			
			slave_gun_base.ChangeToSight(slave_gun_base.selectedSprite);
		}else{
			Debug.Log("same sights, no need to change savefile");
		}
	}
	
	public void CustomiseSight(){
		gcam_setup.setupCamera.transform.position = player_cam.transform.position;
		gcam_setup.setupCamera.transform.rotation = player_cam.transform.rotation;

		player_cam.SetActive(false);
		gcam_setup.setupCamera.SetActive(true);
        
        StartCoroutine(gcam_setup.TravelToSightSetup());
	}
	
	public void CustomiseSight_Back()
	{
		gcam_setup.setupCamera.SetActive(false);
		player_cam.SetActive(true);

        StartCoroutine(setupUI.ShowPlayerGUI());
	}

	/// <summary>
	/// Only triggers the animation; Set_START_SHOOTING_MODE performs the actual camera and gun
	/// switch.
	/// </summary>
	public void Set_START_SHOOTING_MODE_Anim(){
		LIK_animator.SetTrigger("gotoSHOOT");
	}

	/// <summary>
	/// Switches to the shooting gun and camera, may pause play for the pre-shoot tutorial, starts
	/// the gun movement and sends PLAY_izdah to the animator's GameObject.
	/// </summary>
	public void Set_START_SHOOTING_MODE(){
		State = GameState.Shoot;
		shooting_gun.SetActive(true);
		shooting_cam.SetActive(true);
		player_cam.SetActive(false);
		player_gun.SetActive(false);
		
		call_checkShootTutorial();

		GUN_kontrole.GOandStartMovements();
		LIK_animator.gameObject.SendMessage("PLAY_izdah");
	}

	/// <summary>
	/// Empties the gun and counts the shot; on the first shot with the tutorial still undone it
	/// saves the tutorial as done, shows post_shoot and sets timeScale to 0.001 until
	/// comm_ProceedWIthShooting restores it.
	/// </summary>
	public virtual IEnumerator Set_SHOT_MADE(){
		gun_has_pellet = false;
		shots_made++;
		
		if(persist.tutorial.first_shot_made == false){
			Debug.Log("we need to show post-shoot tutorial, do it...");
		    
			if (persist.savefile.shooting_tutorial_done == 0)
			{
		        persist.savefile.shooting_tutorial_done = 1;
		        persist.savefile.SaveGAMESTUFF();
    			gameObject.SendMessage("ShowQuestion","post_shoot");
    			Time.timeScale = 0.001f;
    		}
		    
			persist.tutorial.first_shot_made = true;
		}
		
		// WaitForSeconds uses scaled time, so while the post-shoot tutorial holds timeScale at
		// 0.001 the monitor wait lasts until the player proceeds.
		if(show_monitor_after_shoot){
			State = GameState.Monitor;
			Debug.Log("show monitor for " + timeToShowMonitor + " secs");
			shooting_cam.SetActive(false);
            GAME_MONITOR.ShowPointer();
			monitor_cam.SetActive(true);
			
			yield return new WaitForSeconds(timeToShowMonitor);
			BackFromMonitorMode();
        } else {
            Debug.Log("we should not see monitor now!");
        }    

        // Runs whether or not the monitor was shown, returning the player to the idle view.
        StartCoroutine(StopSHOOTINGmode());
	}
	
	/// <summary>
	/// Turns off the shooting view, brings back the player camera and gun one frame later, and a
	/// frame after that captures the monitor texture and triggers the idle animation.
	/// </summary>
	public virtual IEnumerator StopSHOOTINGmode(){
		
		//if we are first time shooting and not first time shot_made show tut
		if(persist.tutorial.first_shot_made == false){
			// Clearing first_time_shooting before the first shot lets On_PLAYER_UI_SHOWN show the
			// shoot notification again.
			persist.tutorial.first_time_shooting = false;
		}
		
		shooting_gun.SetActive(false);
		shooting_cam.SetActive(false);

		yield return new WaitForEndOfFrame();

		player_cam.SetActive(true);
		player_gun.SetActive(true);

		yield return new WaitForEndOfFrame();

		Debug.Log(scriptname + "Trigger animation for player camera to go back");
        StartCoroutine(GAME_MONITOR.CaptureTextureFromMonitor());
		LIK_animator.SetTrigger("gotoIDLE_shoot");
	}

	/// <summary>
	/// ReviewGameScores turns these off while the monitor is viewed, and BackFromMonitorMode and
	/// StartTask turn them back on.
	/// </summary>
	public void FORCE_DisableAnimCameras()
	{
		anim_cam.enabled = false;
		suba_cam.enabled = false;
	}
	
	public void FORCE_EnableAnimCamera()
	{
		anim_cam.enabled = true;
		suba_cam.enabled = true;
	}

	/// <summary>
	/// After a finished task it plays the applause once on success and queues the task question,
	/// first after 5 seconds and then without delay; a finished non-task game shows game_over; the
	/// animation cameras come back and the monitor camera goes off in every case.
	/// </summary>
	public void BackFromMonitorMode()
	{
        if (GAME_OVER == true)
        {
            if (currentTask != null)
            {
                if (isCurrentTaskSuccess && isPlayedApplouseForTask == false)
                {
                    PlayApplauseAudioOnShot(Single.MaxValue);
                    isPlayedApplouseForTask = true;
                }

	            var delayTime = 0f;
	            if (isDelayedQuestionForTask == false)
	            {
		            isDelayedQuestionForTask = true;
		            delayTime = 5f;
	            }
	            
	            StartCoroutine(ShowTaskQuestionAfterDelay_Coroutine(delayTime, currentTask, isCurrentTaskSuccess,
		            consecutiveFailedTaskCount));
            }
            else
            {
                questionare.instance.ShowQuestion("game_over");
            }
            ResetViewToIdle();
        }
		FORCE_EnableAnimCamera();
		monitor_cam.SetActive(false);
	}

	/// <summary>
	/// Receives the task state as arguments, so a later change to the fields, such as ResetTraining
	/// clearing currentTask, does not alter the question that is shown.
	/// </summary>
	IEnumerator ShowTaskQuestionAfterDelay_Coroutine(float delayTime, TaskData currentTask, bool isCurrentTaskSuccess, int consecutiveFailedTaskCount)
	{
           yield return new WaitForSeconds(delayTime);
           
           questionare.instance.ShowTaskQuestion(currentTask, isCurrentTaskSuccess, consecutiveFailedTaskCount);
	}
	
	/// <summary>
	/// Before the first shot, clears first_time_shooting as StopSHOOTINGmode does, then hides the
	/// monitor pointer and lets the gun controls stop and retry.
	/// </summary>
	public void RUN_back(){
		
		if(persist.tutorial.first_shot_made == false){
			persist.tutorial.first_time_shooting = false;
		}
		GAME_MONITOR.HidePointer();
        StartCoroutine(GUN_kontrole.StopAndTryAgain());
	}
	
	public void DecideSwitch(string butt ){
		//button switch decider....
		//-----------------------------------------------------
		//NO COMMANDS ALLOWED WHILE WE ARE WAITING FOR THE SETUP TUTORIAL!!!
		//-----------------------------------------------------
		//BOOLS
		//-----------------------------------------------------
		//	zoomed_out
		//	moving
		//	first_time_reloaded
		//	first_time_shooting
		//	first_shot_made
		//-----------------------------------------------------
		//first button of tutorial chain needs to be PELLETS button
		//we set reload tutorial to finished
		//so we can continue with checking other buttons
		//-----------------------------------------------------
		if( butt == "pellets" && !persist.tutorial.first_time_reloaded ){
				Debug.Log("pritisnut je pellet gumb, napuni pusku i makni notifikaciju");
				if (persist.savefile.shooting_tutorial_done == 0)
				{
                    notify_manager.HIDE_ReloadNotification();
				}
				// Unlike CheckIfCanRefillRIFLE, this tutorial path triggers pelletADD without
				// checking PELLETS_to_spend.
				persist.tutorial.first_time_reloaded = true; //reloading tutorial finished
																//other tutorials lock-in
																//shooting tutorial = false
																//shot_made tutorial = false
				LIK_animator.SetTrigger("pelletADD");
		}else if (persist.tutorial.first_time_reloaded) { //menja se samo pusku nanovo refilajuc i okidas pa treba meniat switcheve....
	        //when first time_reloading takes place
			//we still need to check do we need to show shooting tutorial
			//after the next [shoot] button is pressed
			//-----------------------------------------------------
			
			//if we pressed shoot button and its the first time we press it
			if(butt == "shoot" && persist.tutorial.first_time_shooting == false){
				// The first shoot press after reloading hides the shoot notification and is
				// forwarded to AfterDecideSwitch.
				Debug.Log("pritisnut je shooting gumb, digni pusku i makni notifikaciju i namjesti da je shooting tutorijal gotov..");
			    
                notify_manager.HIDE_ShootNotification();
                
				persist.tutorial.first_time_shooting = true;
				//add here state that it just has been shown so it cant be show anymore
				
				AfterDecideSwitch(butt);
			}else{
				Debug.Log("pritisnuli smo neki drugi gumb osim [shoot] a nismo prvi puta uopste pucali!");
			}
			
			//if its the first time we shot
			//reload tutorial is finished
			//shooting tutorial is finished
			//and we can now show shot_made tutorial (after the shooting animation)
		    //-----------------------------------------------------

	if( persist.savefile.shooting_tutorial_done==1  ){
				// Set_SHOT_MADE saves the tutorial as done after the first shot; until then only
				// that first shoot press reaches AfterDecideSwitch.
				Debug.Log("jesmo prvi puta napunili pusku i prvi puta pucali, idi di treba");
				AfterDecideSwitch(butt);
			}
		}else{
			//nista se ne dogada jbg!
			Debug.Log("pritisnuli smo neki drugi gumb osim pelleta a nismo prvi puta napunili pusku!");
		}
	}

	/// <summary>
	/// Buttons act only when the player is not moving and the reload tutorial has passed, which is
	/// what clearedBooleanStates holds.
	/// </summary>
	public void AfterDecideSwitch(string butt){
	    Debug.Log("deciding switch =[" + butt + "], zoomed out=[" + zoomed_out + "]");
		
		UnityEngine.Debug.Log("SAKRIJ notifikaciju za napunit pusku");
		//ALl commands are locked if notification is active and we need to press
		//notification buttons only
		bool clearedBooleanStates = false;
		if(persist.tutorial.first_time_reloaded == false){
			clearedBooleanStates = false;
		}else{
			clearedBooleanStates = true;
		}

        if( (moving == false) && (clearedBooleanStates == true) ){
            switch(butt){
                case "setup":
    				// Not zoomed out enters customise and hides the player UI; zoomed out triggers
    				// the return instead.
    				if(zoomed_out == false){
		                StartCoroutine(playerUI.HidePlayerGUI());
		                LIK_animator.SetTrigger("gotoCUSTOMIZE");
    				}else{
    					LIK_animator.SetTrigger("gobackCUSTOMIZE");
    					Debug.Log("GO! and show player UI");
    				}
    			break;
                case "monitor":
    				Debug.Log("setting cam off");
    				ReviewGameScores(); //activate monitor_cam, lock screen
    			break;
                case "tasks":
                    ShowTaskMenu(false);
                    break;
                case "shoot":
    				// A zoomed-out view first zooms in, so shooting takes a second shoot press.
    				if(zoomed_out){
    					LIK_animator.SetTrigger("zoomIN");
    				}else{
    					CheckIfCanGoToShootingMODE();
    				}
    			break;
                case "back":
    				LIK_animator.SetTrigger("zoomOUT");
    			break;
                // Leaves through LoadBackMainMenu, which deducts pellets for a matched game and
                // goes straight to the menu otherwise.
                case "exit": //this button is exit button
    				LIK_animator.SetTrigger("exitSHOOTING");
    				//if warmup game, just exit, no pellet price
    				//if tournament game exit after select = calculate score and discount price
    				LoadBackMainMenu();
    			break;
                case "continue":
                    break;
                case "pellets":
    				Debug.Log("WE CLICKED pellets!!");
    				CheckIfCanRefillRIFLE();
    			break;
                
    			//	STIMUNG_BUTTON
    			//	NISHAN_BUTTON
    			//	NISHAN_TEXTURE
    			//	BACK_SETUPmenu
    			case "optics":
    				LIK_animator.SetTrigger("gotoSTIMUNG");
    			break;
                case "nishan2":
    				LIK_animator.SetTrigger("gotoNISHAN");
    			break;
                case "NISHANbackSETUP":
    				LIK_animator.SetTrigger("gobackCUSTOMIZE");
    			break;
                case "OPTICSbackSETUP":
    				LIK_animator.SetTrigger("gobackCUSTOMIZE");
    			break;
				default:
					Debug.Log("no such command button! " + butt);
				break;
			}
		}
	}

	/// <summary>
	/// Whether or not the gun is loaded, shooting starts only while PELLETS_to_spend is above zero:
	/// the UI hides, the gun target clears and gotoSHOOT fires.
	/// </summary>
	public void CheckIfCanGoToShootingMODE()
	{
		if (gun_has_pellet)
		{
			if (PELLETS_to_spend > 0)
			{
                StartCoroutine(playerUI.HidePlayerGUI());
				GUN_kontrole.SetNullTarget();
				Set_START_SHOOTING_MODE_Anim();
			}
		}
		else
		{
            Debug.Log("No pellets in gun, can't start shooting.");
			if(PELLETS_to_spend > 0){
                StartCoroutine(playerUI.HidePlayerGUI());
				GUN_kontrole.SetNullTarget();
				Set_START_SHOOTING_MODE_Anim();
			}		
		}
	}
	
	/// <summary>
	/// Refills only an empty gun and only while PELLETS_to_spend is above zero.
	/// </summary>
	public void CheckIfCanRefillRIFLE()
	{
		if (gun_has_pellet)
		{
			Debug.Log("we already have a pellet, no need to add another one");
		}
		else
		{
			if (PELLETS_to_spend > 0)
			{
				LIK_animator.SetTrigger("pelletADD");
			}
			else
			{
				Debug.Log("you need more pellets");
			}
		}
	}
	
	/// <summary>
	/// Needs an object tagged ScreenshotBUTTON with a CapImagesToDisk receiver.
	/// </summary>
	public void comm_ProceedScreenshotToDisk(){
        GameObject screenshotButon = GameObject.FindWithTag("ScreenshotBUTTON");
        screenshotButon.SendMessage("CapImagesToDisk");
	}

	/// <summary>
	/// A task in progress gets the task_restart question; a finale with shots made outside warmup
	/// gets restart_finale; every other case gets restart_game.
	/// </summary>
	public void CheckIfCanRestartLevel()
	{
	    if (IsTaskInProgress)
	    {
	        questionare.instance.ShowQuestion("task_restart");
	    }
		else
		{
			switch(persist.level.gamemode){
				case "finale":
					Debug.Log("if warmup mode, just restart game.. it is: " + GAMETYPES[GAMETYPE] + " game mode");
                    if ( shots_made == 0 ){
                        questionare.instance.ShowQuestion("restart_game");
                    }else{
                        if( GAMETYPE == 2){
                            //restart with no questions if warmup game
                            questionare.instance.ShowQuestion("restart_game");
                        }else{
						    questionare.instance.ShowQuestion("restart_finale");
                        }
                    }
					break;
				case "qualify":
					questionare.instance.ShowQuestion("restart_game");
					break;
				default:
					Debug.Log("unknown game mode, setting default restart options");
					questionare.instance.ShowQuestion("restart_game");
					break;   
			}
		}
	}

	public void ReviewGameScores(){
		FORCE_DisableAnimCameras();
		monitor_cam.SetActive(true);
	}

	/// <summary>
	/// Hides the player UI, waits one second and reloads the 2_SHOOT scene.
	/// </summary>
	public virtual IEnumerator GO_ReallyRestart(){
		Debug.Log("RESTARTING LEVEL");
        StartCoroutine(playerUI.HidePlayerGUI(4));
        
        yield return new WaitForSeconds(1);
		Application.LoadLevel("2_SHOOT");
	}

    /// <summary>
    /// Only a matched game deducts pellets before restarting, charging the whole PELLETS_to_spend;
    /// the JSON is composed after the local deduction, so it carries the new balances.
    /// </summary>
    public void TakePelletsOnGameRestart()
    {
        Debug.Log("gametype is set to: " + (GAMETYPES[GAMETYPE]));

        if (GAMETYPES[GAMETYPE] == "matched")
        {
            Debug.Log("taking pellets on game restart");
            Debug.Log("shots made: " + shots_made + "  ...  needed_pellets: " + needed_pellets + "  ...  pellets left:" + PELLETS_to_spend);
            Debug.Log("uzimam: " + PELLETS_to_spend + " pelleta!");
            
            StartCoroutine(playerUI.HidePlayerGUI(4));
            
            TakePelletMechanism(PELLETS_to_spend);
            
            string json = persist.prase.ComposePelletTake(persist.server, persist.savefile);
            Debug.Log("taking JSON:\n"+json);
            
            GUN_kontrole.targetTextMesh.text = "" + GUN_kontrole.SetPelletsCountOnDisplay();
            StartCoroutine(OduzmiOstatakPelleta_FromONLINE(json));
        }
        else
        {
            Debug.Log("gametype is not matched so no need to take pellets on restart");
            StartCoroutine(GO_ReallyRestart());
        }
    }
	
	/// <summary>
	/// Daily pellets go first and the player balance covers the rest, floored at 0: with 5 daily
	/// and 30 player, taking 20 leaves 0 and 15; with 25 daily, taking 20 leaves 5 daily; with no
	/// daily and 10 player, taking 20 leaves 0.
	/// </summary>
	public void TakePelletMechanism(int how_many){
		int PLAYER_PELLETS = persist.savefile.PLAYER_PELLETS;
		int DAILY_PELLETS = persist.savefile.DAILY_PELLETS;
		
		if(DAILY_PELLETS>0){
			Debug.Log("ima jos daily pelleta, oduzimamo njih prvo");
			if(how_many > DAILY_PELLETS){
				int difference = how_many - DAILY_PELLETS;
				persist.savefile.DAILY_PELLETS = 0;
				
				if(PLAYER_PELLETS>=difference){
					persist.savefile.PLAYER_PELLETS -= difference;
				}else{
					persist.savefile.PLAYER_PELLETS = 0;
				}
			}else{
				Debug.Log("imamo toliko daily pelleta, oduzmi njih");
				persist.savefile.DAILY_PELLETS = persist.savefile.DAILY_PELLETS - how_many;
			}
		}else{
			Debug.Log("nema vise daily pelleta, oduzimamo samo player pellete");
			if(PLAYER_PELLETS>=how_many){
				persist.savefile.PLAYER_PELLETS = persist.savefile.PLAYER_PELLETS - how_many;
			}else{
				persist.savefile.PLAYER_PELLETS = 0;
			}
		}
	}

	/// <summary>
	/// Posts the JSON as UNITY_json to the do_action path; the local save is written in both
	/// outcomes, then after one second an error loads 1_MENU and success reloads 2_SHOOT.
	/// </summary>
	public virtual IEnumerator OduzmiOstatakPelleta_FromONLINE(string json){
        Debug.Log("trying to take pellet online \n"+json);

        WWWForm form = new WWWForm();
        form.AddField("UNITY_json", json);
        string takePelletPath = persist.server.GetMePath("do_action");
        
        string URL_takePellet = persist.server.serverURL + takePelletPath;
        WWW w = new WWW(URL_takePellet, form);
        yield return w;
        
        if(w.error!=null){
            Debug.Log("SERVER ERROR!!!: " + w.error);
            persist.savefile.SaveGAMESTUFF();
            yield return new WaitForSeconds(1);
            Application.LoadLevel("1_MENU");
        }else{
            Debug.Log("SERVER RETURNED (take pellet action): " + w.text);
            Debug.Log("save taking pellet locally too!");
            persist.savefile.SaveGAMESTUFF();
            yield return new WaitForSeconds(1);
            Application.LoadLevel("2_SHOOT");
        }
	}
    
	/// <summary>
	/// Matched games deduct pellets and report them before going to the menu; other game types load
	/// the menu without any deduction.
	/// </summary>
	public void LoadBackMainMenu(){
        
		if (GAMETYPE == 3)
		{
			Debug.Log("we are exiting matched game here and should consider taking some pellets");
            
            StartCoroutine(playerUI.HidePlayerGUI(4));

            TakePelletMechanism(PELLETS_to_spend);
            
            string json = persist.prase.ComposePelletTake(persist.server, persist.savefile);
            Debug.Log("taking JSON:\n"+json);
            
            GUN_kontrole.targetTextMesh.text = "" + GUN_kontrole.SetPelletsCountOnDisplay();
            StartCoroutine(OduzmiOstatakPelleta_FromONLINE_menu(json));
		}
		else
		{
            Debug.Log("gametype is not matched so we do not take pellets");
            StartCoroutine(DOOloadMenu());
		}
        
	}

	/// <summary>
	/// Only a matched game passes its match type to the exit question; every other type passes
	/// None.
	/// </summary>
	public void StartExitingProcedure()
	{
		if (GAMETYPE == 3)
		{
			questionare.instance.ShowExitQuestion(GameMatchType);
		}
		else
		{
			questionare.instance.ShowExitQuestion(MatchType.None);
		}
	}

	/// <summary>
	/// Same request as the restart version, but both outcomes save and continue to the menu through
	/// DOOloadMenu.
	/// </summary>
	public virtual IEnumerator OduzmiOstatakPelleta_FromONLINE_menu(string json){
        Debug.Log("trying to take pellet online \n"+json);

        WWWForm form = new WWWForm();
        form.AddField("UNITY_json", json);
        string takePelletPath = persist.server.GetMePath("do_action");
        
        string URL_takePellet = persist.server.serverURL + takePelletPath;
        WWW w = new WWW(URL_takePellet, form);
        yield return w;
        
        if(w.error!=null){
            Debug.Log("SERVER ERROR!!!: " + w.error);
            persist.savefile.SaveGAMESTUFF();
            yield return new WaitForSeconds(1);
            
            StartCoroutine(DOOloadMenu());
        }else{
            Debug.Log("SERVER RETURNED (take pellet action): " + w.text);
            Debug.Log("save taking pellet locally too!");
            persist.savefile.SaveGAMESTUFF();
            yield return new WaitForSeconds(1);
            
            StartCoroutine(DOOloadMenu());
        }
    }

    /// <summary>
    /// Writes the autoload mode and the 1_MENU target into persist.level, waits 3 seconds for the
    /// UI to hide, then loads 3_LOAD.
    /// </summary>
    public virtual IEnumerator DOOloadMenu(){
        StartCoroutine(playerUI.HidePlayerGUI(4));
        
        persist.level.gamemode = "autoload";
		persist.level.LEVEL = "1_MENU";
        yield return new WaitForSeconds(3);
        Application.LoadLevel("3_LOAD");
    }
    
	/// <summary>
	/// Once reloaded but not yet shot, shows the shoot notification while the save marks the
	/// tutorial undone, and otherwise just marks the session.
	/// </summary>
	public void On_PLAYER_UI_SHOWN(){
		//gamemaster player UI has started showing
		if(persist.tutorial.first_time_reloaded == true && persist.tutorial.first_time_shooting == false){
			Debug.Log("gun refill tutorial finished, show pickup gun tutorial now");
			if (persist.savefile.shooting_tutorial_done == 0)
			{
                notify_manager.SHOW_ShootNotification();
			}
			else
			{
                persist.tutorial.first_time_shooting = true;
			}
		}
	}

	public void On_PLAYER_UI_HIDDEN(){
	}
	
	/// <summary>
	/// Slows time to 0.01 while the pre-shoot question shows; comm_ProceedWIthShooting sets it back
	/// to 1.
	/// </summary>
	public void call_checkShootTutorial(){
		//call this on shoot animation
		if(persist.savefile.shooting_tutorial_done == 0){
			if(persist.tutorial.first_shot_made == false){
				Debug.Log("we need to show pre-shoot tutorial, do it...");
				questionare.instance.ShowQuestion("pre_shoot");
				Time.timeScale = 0.01f;
			}
		}
	}
	
	public void comm_ProceedWIthShooting(){
		Time.timeScale = 1;
	}

	/// <summary>
	/// Shows the setup notification the first time while the save marks the setup tutorial undone;
	/// otherwise marks it seen for this session.
	/// </summary>
	public void On_SETUP_UI_SHOWN(){
		//shwo tutorial for optics and sights if not already shown
		if(persist.tutorial.first_time_setup == false){
			if (persist.savefile.setup_tutorial_done == 0)
			{
				Debug.Log("we need to show gun stimung tutorial, do it...");
                notify_manager.SHOW_SetupNotification();
			}
			else
			{
                persist.tutorial.first_time_setup = true;
			}
		}
	}

	/// <summary>
	/// On the first hide with the tutorial undone, saves it as done and hides the notification, so
	/// it does not come back in later sessions.
	/// </summary>
	public void On_SETUP_UI_HIDDEN(){
		//save tutorial for optics and sights if not already saved
		if(persist.tutorial.first_time_setup == false  && (persist.savefile.setup_tutorial_done == 0) ){
			persist.savefile.setup_tutorial_done = 1;
			persist.savefile.SaveGAMESTUFF();
			Debug.Log("we saw gun stimung tutorial, deactivate it now");

            notify_manager.HIDE_SetupNotification();
		}
	}

	/// <summary>
	/// Activates the task picker if one is set; passing true also returns it to its main menu.
	/// </summary>
	public void ShowTaskMenu(bool shouldResetToMainMenu)
	{
		if (taskPickerMenu != null)
		{
			taskPickerMenu.gameObject.SetActive(true);
		}

		if (shouldResetToMainMenu)
		{
			taskPickerMenu.ShowMainMenu();
		}
	}
}
