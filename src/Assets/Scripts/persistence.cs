/*
 * Provides one shared game-state object that is built from a Resources prefab on first access and
 * kept alive across scene loads. On Awake it chooses the language, taking a stored PlayerPrefs
 * value or else one detected from the system, and then loads the save file. The constructor
 * creates the server, save-file, options, tutorial and parser objects that every other method
 * works on. Task, trainer-tip and achievement methods change savefile and write it through
 * WriteSaveData or SaveGAMESTUFF. An achievement compares a score with the thresholds in
 * options.player_levels, raises the player level, saves, queues notifications and posts the new
 * level to the server.
 */
using UnityEngine;

[System.Serializable()]
public class persistence : MonoBehaviour {

	public const	bool		IsDebugBuild			= false;

	//server stuff
	public 				TextAsset 										def_JSON;
	/// <summary>
	/// Filled only by the instance getter; an object created any other way does not set it.
	/// </summary>
	private static		persistence									_instance;
	public 				base_server 								server;			//IP settings
	public				base_levelLoad							level;			//current level loading
	public				base_savefile								savefile;		//info REFLECTING this objects save_data
	public				game_options								options; 		//playing options: controller, zoom, user etc.
	public				tutorial_completions				tutorial;		//training/tutorial completions
	public				jsonPRASE										prase;			//parser for JSON data to this object
	public				bool												PERSIST;		//every data is saved to file (current_progress)
	public				bool												CLEARPREFS;	//when another game try resuming, use this to clear PlayerPrefs
	
	public bool debug;
	public string[] perOptions;
	public int perOption;

	public int languageID; // 0 - english, 1 - germany, 2 - chinese, 3 - french, 4 - polish, 5 - spanish, 6 - italian, 7 - croatian, 8 - russian, 9 - japanese, 10 - turkish, 11 - portuguese

	/// <summary>
	/// Gives every sub-object a default instance, so none of these fields is null when Awake or the
	/// instance getter uses them.
	/// </summary>
	public persistence () {
		server = new base_server();
		level = new base_levelLoad();
		savefile = new base_savefile();
		options = new game_options();
		tutorial = new tutorial_completions();
		prase = new jsonPRASE();
		perOptions = new string[]{"SERVER","SAVEFILE","LEVEL","OPTIONS"};
	}

	/* STARTING UP */
	public static persistence instance
	{
		get
		{
			// The first access loads the prefab, clones it and marks it DontDestroyOnLoad so it
			// survives scene changes; later accesses return the same clone.
			if (_instance == null){
				persistence prefab = Resources.Load<persistence>("Prefabs/_PERSISTENCE_PRO");
				_instance = (persistence)Instantiate(prefab);
				DontDestroyOnLoad(_instance.gameObject);
				Debug.Log("_PERSISTENCE_PRO loaded");
			}
			return _instance;
		}
	}
	
	//there are two different starting points for this an be used: VIA INSTANCE from e.g GAMEMASTER, or PERSISTENCE AWAKE
	public virtual void Awake () 
	{
		// Set before TryLoadSAVEFILE, which copies this flag into savefile.
		debug = true;
		CheckSetLanguage();
		TryLoadSAVEFILE();
	}

	public virtual void CheckSetLanguage()
	{
		// A stored choice always wins; on the first run the detected language is stored, so later
		// runs skip detection.
		if(PlayerPrefs.HasKey(LanguageKey)) {
			//has it
			languageID = PlayerPrefs.GetInt(LanguageKey);
			Debug.Log("language loaded with ID: " + languageID);
		} else {
			languageID = AutoDetectLanguage();
			PlayerPrefs.SetInt(LanguageKey, languageID);
			Debug.Log("setting new default language: " + languageID);
		}
	}

	private int AutoDetectLanguage() {
		Debug.Log("Auto detected language:" + Application.systemLanguage);
		// Both Chinese variants map to 2, and any system language not listed falls through to 0.
		switch(Application.systemLanguage) {
		case SystemLanguage.Dutch: return 9;
		case SystemLanguage.English: return 0;
		case SystemLanguage.French: return 4;
		case SystemLanguage.German: return 1;
		case SystemLanguage.Italian: return 6;
		case SystemLanguage.Japanese: return 7;
		case SystemLanguage.Korean: return 8;
		case SystemLanguage.Portuguese: return 10;
		case SystemLanguage.Russian: return 11;
		case SystemLanguage.SerboCroatian: return 5;
		case SystemLanguage.Spanish: return 3;
		case SystemLanguage.ChineseSimplified: return 2;
		case SystemLanguage.ChineseTraditional: return 2;
		default: break;
		}
		return 0;
	}

	public virtual void UseLanguageInMenu() {
		// Needs an object tagged LANGOO that carries SWC_LangSet; FindWithTag returns null when
		// there is none, and GetComponent on that null then throws.
		GameObject GO = GameObject.FindWithTag("LANGOO");
		SWC_LangSet LS = (SWC_LangSet)GO.GetComponent(typeof(SWC_LangSet));
		LS.lang_int = languageID;
		LS.SetLanguagesInMenu();
	}

	public virtual void UseLanguageInGame() {
		GameObject GO = GameObject.FindWithTag("LANGOO");
		SWC_LangSet LS = (SWC_LangSet)GO.GetComponent(typeof(SWC_LangSet));
		LS.lang_int = languageID;
		LS.SetLanguagesInGame();
	}

	/// <summary>
	/// Only stores the choice; UseLanguageInMenu or UseLanguageInGame has to run to apply it.
	/// </summary>
	public virtual void SetLanguage(int id) {
		languageID = id;
		PlayerPrefs.SetInt(LanguageKey, languageID);
	}
	
	public virtual void SetAndroidTestServer() {
		server.serverURL = "http://192.168.1.3";
	}

	/* SAVE DATA */
	public virtual void TryLoadSAVEFILE() {
		// DeleteAll also removes the language key that CheckSetLanguage stored just before in
		// Awake, although languageID in memory is kept.
		if(CLEARPREFS) {
			//previously set to YES
			EraseSaveData(); 
		}
		//this will be used in savefile also
		savefile.debug = this.debug;
		//attemt to find the savefile
		if(savefile.CheckSavefileExistance()) {
			//got it
			savefile.LoadGAMESTUFF();
			// Records whether stored data existed, which tells a first launch apart from a
			// returning one.
			savefile.had_savefile = true;
		} else {
			//there is no savefile, probably first time enter
			savefile.had_savefile = false;
		}
	}
	
	public virtual void WriteSaveData() {
		savefile.SaveGAMESTUFF ();
	}
	
	public virtual void LoadSaveData() {
		//only in case if we wish to load it specifically later
		if(savefile.CheckSavefileExistance()) {
			savefile.LoadGAMESTUFF();
		}
	}
	
	public virtual void EraseSaveData() {
		// Removes every PlayerPrefs key of the application, not just the save data.
		PlayerPrefs.DeleteAll();
		Debug.Log("target SAVEDATA has been erased");
	}

	/// <summary>
	/// A name other than "local" or "test" leaves serverURL unchanged.
	/// </summary>
	public virtual void SetGameServer(string which) {
		switch(which) {
		case "local":
			server.serverURL = "http://localhost/swc";
			break;
		case "test":
			server.serverURL = "http://test.example/swc";
			break;
		}
	}


	public void AwardTaskPrize(TaskData task){
		// SetPlayerLevel only ever raises the level, so a prize level below the current one has no
		// effect.
		SetPlayerLevel((int)task.prizeShooterLevel);

		savefile.PLAYER_PELLETS += task.prizePellets;

		// The tournament is granted only when none is recorded, so an existing status is never
		// overwritten.
		if(task.prizeTournamentEnterance && savefile.HAS_TOURNAMENT==0){
			savefile.HAS_TOURNAMENT = base_savefile.TournamentStatus.Given;
		}
	}
	
	public virtual void CheckAchievements(float res, notifyGUI_bar notify) {
		bool plResChanged = false;
		// Each of levels 1 to 3 is checked against player_levels[level].dependency, the score
		// needed for the next level. For example, at level 2 a score of 850 against a threshold of
		// 800 moves the player to 3. At most one level is gained per call.
		switch (savefile.PLAYER_LEVEL) {
			case 1:
				//score needed for level 2
				if (res >= options.player_levels [1].dependency) {
						Debug.Log ("ACHIEVEMENT ULNOCKED: advancement to level 2 !!");
						SetPlayerLevel (2);
						savefile.SaveGAMESTUFF ();
						plResChanged = true;

						notify.BAR_bronze (
							"<b><color=green>ACHIEVEMENT ULNOCKED:</color></b> \n advancement to level 2 !!");
						notify.BAR_thumb ("Congratulations, you have earned a reward! \n You may now use the next rifle tier.");
						// The coroutine is started on this persistent object, so its lifetime
						// follows this object rather than notify.
						StartCoroutine(notify.CheckMessageStream());
				} else {
						Debug.Log ("ACHIEVEMENT NOT ULNOCKED: too low score for nex achievement");
						Debug.Log ("ACHIEVEMENT NOT ready for level 2, score: " + res + ", needed: " +
						options.player_levels [1].dependency);
				}
				break;
			case 2:
				//score needed for level 3
				if (res >= options.player_levels [2].dependency) {
						Debug.Log ("<b><color=green>ACHIEVEMENT ULNOCKED:</color></b> advancement to level 3 !!");
						SetPlayerLevel (3);
						savefile.SaveGAMESTUFF ();
						plResChanged = true;

						notify.BAR_silver (" <b><color=green>ACHIEVEMENT ULNOCKED:</color></b> \n advancement to level 3 !! ");
						notify.BAR_thumb ("Congratulations, you have earned a reward! \n You may now use the next rifle tier.");
						StartCoroutine(notify.CheckMessageStream());
				} else {
						Debug.Log ("ACHIEVEMENT NOT ULNOCKED: too low score for nex achievement");
						Debug.Log ("ACHIEVEMENT NOT ready for level 3, score: " + res + ", needed: " +
						options.player_levels [2].dependency);
				}
				break;
			case 3:
				//score needed for level 4
				
				if (res >= options.player_levels [3].dependency) {
						Debug.Log ("<b><color=red>ACHIEVEMENT ULNOCKED:</color></b> \n advancement to level 4 !!");
						SetPlayerLevel (4);
						savefile.SaveGAMESTUFF ();
						plResChanged = true;

						notify.BAR_gold (" <b><color=green>ACHIEVEMENT ULNOCKED:</color></b> \n advancement to level 4 !! ");
						notify.BAR_thumb ("Congratulations, you have earned a reward! \n You may now use the next rifle tier.");
						StartCoroutine(notify.CheckMessageStream());
				} else {
						Debug.Log ("ACHIEVEMENT NOT ULNOCKED: too low score for nex achievement");
						Debug.Log ("ACHIEVEMENT NOT ready for level 4, score: " + res + ", needed: " +
						options.player_levels [3].dependency);
				}
				break;
			case 4:
				Debug.Log ("<b><color=red>ACHIEVEMENT final level already ULNOCKED:</color></b>");
				break;
			default:
				Debug.Log ("<b><color=red>ACHIEVEMENT <b>NOT</b> ULNOCKED:</color></b> too low score for next achievement");
				Debug.Log ("not known input, player level: " + savefile.PLAYER_LEVEL);
				break;
		}
		
		// The server is contacted only when a level was actually gained during this call.
		if (plResChanged) {
				Debug.Log ("we made an achievement, write that online too!!");
				SetPlayerLevelOnline ();
		}
	}
	
	/// <summary>
	/// Builds the level JSON and posts it as the form field UNITY_json to serverURL plus the
	/// do_action path. The WWW request is started but never awaited or checked.
	/// </summary>
	public virtual void SetPlayerLevelOnline() {
		string json = prase.ComposePlayerLevelAdd (server, savefile);
		Debug.Log ("player level JSON:\n" + json);
		WWWForm form = new WWWForm();
		form.AddField("UNITY_json", json);
		string path = server.GetMePath ("do_action");
		string url = server.serverURL + path;
		WWW www = new WWW(url, form);
	}


	
	//level naming
	public virtual string GetPlayerLevelName(int lvl) {
		// Levels count from 1 while the array counts from 0, so level 3 reads player_levels[2];
		// level 0 or below falls back to the first entry.
		if(lvl>0) return options.player_levels[lvl-1].name;
		else return options.player_levels[0].name;
	}
	
	public virtual void SetPlayerLevel(int lvl) {
		// Lowering is ignored, so calls in any order leave the highest level reached.
		if(savefile.PLAYER_LEVEL<lvl)
			savefile.PLAYER_LEVEL = lvl;
	}

	private const string LanguageKey = "SWClanguage";
	public void SetTaskCompleted(TaskData task){
		// Order of steps: reject a null task, reject an index out of range, stop if already done,
		// then mark, award and save. The prize is therefore paid once per task.
		if(task==null){
			Debug.LogError("Task trying to be saved is null. Ignoring.");
			return;
		}
		if(task.indexId<0 || task.indexId>=savefile.tasksComplete.Length){
			Debug.LogError("Cannot save task, it's id is out of array range. "+task.indexId);
			return;
		}
		if(IsTaskCompleted(task)){
			//dont resave and award the task
			return;
		}
			 
		if(savefile.tasksComplete!=null)
			if(task.indexId>=0 && task.indexId<savefile.tasksComplete.Length)
				savefile.tasksComplete[task.indexId] = true;

		AwardTaskPrize(task);

		WriteSaveData();
	}
	
	/// <summary>
	/// An index out of range is logged and treated as not completed.
	/// </summary>
	public bool IsTaskCompleted(TaskData task){
		if(task.indexId<0 || task.indexId>=savefile.tasksComplete.Length){
			Debug.LogError("TaskData.indexId out of save file array range: "+task.indexId);
			return false;
		}
		return savefile.tasksComplete[task.indexId];
	}
	
	/// <summary>
	/// A task is unlocked once the task at the index before it is done: indexId 3 stays locked
	/// until tasksComplete[2] is true. Index 0 is always open, and a null task counts as locked.
	/// </summary>
	public bool IsTaskLocked(TaskData task){

		if(task==null){
			Debug.LogError("Provided task is null");
			return true;
		}
		if(task.indexId-1<0){
			//is first, so default to unlocked
			return false;
		}
		if(task.indexId-1>=savefile.tasksComplete.Length){
			Debug.LogError("Task indexId out of save file range: "+(task.indexId-1));
			return true;
		}
		bool previousIsCompleted = savefile.tasksComplete[task.indexId-1];
		return !previousIsCompleted;
	}
	
	public bool IsTrainerTipShown(int i){
		// Reads the flag at index i; the index is used as given.
		return savefile.trainerTipsShown[i];
	}
	
	public void SetTrainerTipAsShown(int i){
		// Written to storage at once, so the tip stays marked as shown across sessions.
		savefile.trainerTipsShown[i] = true;
		WriteSaveData();
	}

	//DEBUG ONLY, but can be used later when needed ...
	public void SkipTutorialOnProfile() {
		//through SAVEFILE
		savefile.HAS_CHOOSEN_GUN = 1;
		savefile.CHOOSEN_GUN = 0;
		savefile.PURCHASED_GUNS[0] = true;
		savefile.HAS_SET_SUIT = 1;
		savefile.HAS_PRACTICED = 1;
		savefile.setup_tutorial_done = 1;
		savefile.shooting_tutorial_done = 1;
	}
}
