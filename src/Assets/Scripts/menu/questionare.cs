/*
 * Shows modal question dialogs over the game with Unity's immediate-mode GUI. Each quest in the
 * question array is found by name; some fixed array slots have their text overwritten by the Set
 * and Show helpers before being displayed. ShowQuestion sets in_question and view_question, and
 * OnGUI then draws the chosen entry each frame. When a button is clicked, gamemaster handles it,
 * and the method named in its func is sent as a message to this GameObject, which hides the
 * dialog. The restart and exit helpers also share gamepellets and GM's state.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class quest{
	
	/// <summary>
	/// The key that ShowQuestion matches exactly; the rest of the code also depends on the fixed
	/// slot positions in the array.
	/// </summary>
	public string name;
	public string title;
	/// <summary>
	/// Base font sizes; basesize is added to them when drawing, so a height of 720 (basesize 7)
	/// draws an ask of 30 at size 37.
	/// </summary>
	public int ask_size = 30;
	public int tit_size = 27;
	[Multiline]
	public string ask;
	public quest_button[] button;

}

[System.Serializable]
public class quest_button{
	
	public string name;
	/// <summary>
	/// Method name sent through SendMessage to this GameObject on click; an empty func only closes
	/// the dialog.
	/// </summary>
	public string func;

}

[System.Serializable]
[ExecuteInEditMode]
public class questionare:MonoBehaviour{
	public static questionare instance;
	public gamemaster GM;
	public menuMaster MM;
	public GUISkin skins;
	public quest[] question;
	public int in_question=0;
	public quest da_question;
	public bool view_question=false;
	public AudioSource audioApplause;
	public int basesize;
	public bool debug = true;

	/// <summary>
	/// Template whose [score] and [time] placeholders are filled in by SetGameModeIntroText.
	/// </summary>
	public string main_game_text=string.Empty;
	public string exit_question_one=string.Empty;
	public string exit_question_two=string.Empty;
	public string exit_question_tre=string.Empty;

	public Rect question_box_size;
	public float spacing_between_bars = 3;

	public int gamepellets;

	void Start () {
	
		// The static instance is set on Start, so it stays null until this component has started.
		instance = this;
		GetMeBasesizeResolution ();
	}
	
	void Update () {
	
	}


	/// <summary>
	/// Heights from 601 to 779 match no branch here and leave basesize as it was.
	/// </summary>
	public void SetBasesizeForResolution(){
		if (Screen.height <= 380 ) {
			basesize = -10;
		} else if (Screen.height <= 480 ) {
			basesize = -3;
		} else if (Screen.height <= 600 ) {
			basesize = 7;
		} else if (Screen.height >= 780 ) {
			basesize = 15;
		}
	}

	/// <summary>
	/// Examples: a height of 1080 gives 20, 720 gives 7, 500 gives 5 and 400 gives -10; the
	/// question box is then sized to match.
	/// </summary>
	public void GetMeBasesizeResolution(){
		
		if (Screen.height >= 800) {		basesize = 20;
		} else if (Screen.height >= 600 ) {			basesize = 7;
		} else if (Screen.height >= 480 ) {			basesize = 5;
		}else{
			basesize = -10;
		}
		Debug.Log("basesize of font is set for questionare, setting question box basesize");
		SetBoxesBaseSizes ();
	}




	public void SetBoxesBaseSizes(){
		// The box is a seventh of the screen height and centred vertically: at a height of 700 it
		// is 100 tall and starts at y 300.
		float qh = Screen.height / 7;
		question_box_size = new Rect(0,Screen.height/2 - qh/2 , Screen.width, qh);
	}

	public void SetQuestionScoreTitle( string skor ){
		question[2].title =  skor;
	}

	/// <summary>
	/// heil the winner!
	/// </summary>
	/// <param name="skor">Skor.</param>
	public void SetQuestionScore(string skor){
		audioApplause.volume=0.823f;
		audioApplause.Play();
		// Slot 2 also holds the SetPLayerProfileNAME text, so whichever call runs last decides
		// what that entry shows.
		question[2].ask = skor;
	}
	public void SetQuestionSpecial(string skor){
		question[14].ask = skor;
		ShowQuestion("special_tour");
	}
	public void SetPLayerProfileNAME(string pname){
		question[2].ask = "Username: "+pname;
		ShowQuestion("create_profile");
	}
	public void AbleBuyGunQUESTION(string pname){
		question[8].ask = string.Empty+pname+string.Empty;
		ShowQuestion("purchase_gun_ON");
	}
	public void ShowAwardsCheck(string txt){
		question[16].ask = string.Empty+txt+string.Empty;
		ShowQuestion("awards_check");
	}


	/// <summary>
	/// An unknown mode leaves temp null, and that null replaces the text of slot 10.
	/// </summary>
	public void SetGameModeIntroText(string txt){
		string temp = null;
		
		string scoreNeeded = null ;
		string matchTimes = null;
		switch(txt){
		case "finale":
			scoreNeeded = "10";
			matchTimes = string.Empty +  GM.persist.options.finale_match_time.x;
			temp = main_game_text.Replace("[score]",scoreNeeded);
			temp = temp.Replace("[time]",matchTimes);
			break;
		case "qualify":
			scoreNeeded = "20";
			matchTimes = string.Empty +  GM.persist.options.match_time.x;
			temp = main_game_text.Replace("[score]",scoreNeeded);
			temp = temp.Replace("[time]",matchTimes);
			break;
		default:
			break;
		}
		
		question[10].ask = temp;
	}

	public void UnnableBuyGunQUESTION(string pname){
		question[9].ask = string.Empty+pname+string.Empty;
		ShowQuestion("purchase_gun_OFF");
	}


	public void ShowRandomTrainerTip(){
		// Shows the first tip not yet seen as "trainer_tip_" plus its 1-based number and marks it
		// as shown, so each tip appears once in order.
		for(int i=0; i < base_savefile.TrainerTipsCount; i++){
			if (!GM.persist.IsTrainerTipShown(i)) {
				GM.persist.SetTrainerTipAsShown(i);
				ShowQuestion ("trainer_tip_" + (i + 1));
				return;
			}
		}
		// Random.Range with integers excludes the upper bound, so once every tip is seen, one of
		// tips 6 to 15 is picked.
		int rndTip = Random.Range (6, 16);
		ShowQuestion ("trainer_tip_" + rndTip);
	}

	/// <summary>
	/// Unknown match types fall through to None and get only the first exit line.
	/// </summary>
	public void ShowExitQuestion(gamemaster.MatchType which){
		switch(which){
		default:
		case gamemaster.MatchType.None:
			question[4].ask = exit_question_one;
			break;
		case gamemaster.MatchType.Qualify:
			question[4].ask = exit_question_one + "\n " + exit_question_two +" 20 "+ exit_question_tre;
			break;
		case gamemaster.MatchType.Finale:
			question[4].ask = exit_question_one + "\n " + exit_question_two +" 10 "+ exit_question_tre;
			break;
		}
		ShowQuestion("quit_game");	
	}

	public void SetUpTournamentAwardQuestion(int aw){
		// Places 1 to 3 get their own reward text and places 4 to 100 share one; any other value
		// leaves slot 17 as it was but still shows it.
		if (aw <= 3 ) {
			switch(aw){
			case 1:
				question[17].ask = string.Format(SWC_LangSet.instance.Current["TaskUpdate"]["reward1st"].ToString(), 	MM.persist.options.monthly_first_three);
				break;
			case 2:
				question[17].ask = string.Format(SWC_LangSet.instance.Current["TaskUpdate"]["reward2nd"].ToString(), 	MM.persist.options.monthly_first_three);		
				break;
			case 3:
				question[17].ask = string.Format(SWC_LangSet.instance.Current["TaskUpdate"]["reward3rd"].ToString(), 	MM.persist.options.monthly_first_three);		
				break;
			}
		}else if (aw <= 100 ) {
			question[17].ask = string.Format(SWC_LangSet.instance.Current["TaskUpdate"]["reward100"].ToString(), 	MM.persist.options.monthly_rest_hundred);
		}
		ShowQuestion("tour_award");
	}


	/// <summary>
	/// here's the shot :P find question,make dialogue visible
	/// </summary>
	/// <param name="which">Which.</param>
	public void ShowQuestion(string which){
		#region  Logic
		// The loop does not stop at a match, so with duplicate names the last entry wins; an
		// unknown name changes nothing apart from the log line.
		bool found = false;
		for(int i=0;i<question.Length ; i++){
			if(question[i].name == which){
				Debug.Log("question found ["+which+"]");
				in_question = i;
				da_question = question[i];
				view_question = true;
				found = true;
			}
		}
		if(!found){
			Debug.Log("no such question: "+which);
		}
		#endregion
	}

	public void ShowTaskQuestion(TaskData task, bool taskIsSuccess, int consecutiveFailedTaskCount) {
		// Every second failure in a row (2, 4, 6...) shows a trainer tip instead of the task
		// result.
		if (consecutiveFailedTaskCount > 0 && consecutiveFailedTaskCount % 2 == 0) {
			ShowRandomTrainerTip ();
			return;
		}
		if (taskIsSuccess) {
			string task_name = string.Empty;
			// Maps a task index to its success entry, for example index 7 gives
			// "task_success_6to9"; an index outside 0 to 29 leaves the suffix empty.
			if (task.indexId >= 0 && task.indexId <= 3) {
				task_name = "1to4";
			} else if (task.indexId == 4) {
				task_name = "5";
			} else if (task.indexId >= 5 && task.indexId <= 8) {
				task_name = "6to9";
			} else if (task.indexId == 9) {
				task_name = "10";
			} else if (task.indexId >= 10 && task.indexId <= 13) {
				task_name = "11to14";
			} else if (task.indexId == 14) {
				task_name = "15";
			} else if (task.indexId >= 15 && task.indexId <= 28) {
				task_name = "16to29";
			} else if (task.indexId == 29) {
				task_name = "30";
			}
			ShowQuestion("task_success_"+task_name);
		}else{
			ShowQuestion("task_failed");
		}
	}

	public void ShowTaskFailed(){
		StartCoroutine(ShowQuestionWithADelay("task_failed",2));
	}

	/// <summary>
	/// Each yield return 0 waits one frame, so ShowTaskFailed shows its dialog two frames later.
	/// </summary>
	IEnumerator ShowQuestionWithADelay(string question, int framesDelay) {
		for (int i = 0; i < framesDelay; i++) {
			yield return 0;
		}
		ShowQuestion (question);
	}

	/// <summary>
	/// simple hide shout
	/// </summary>
	public void HideQuestion(){
		view_question = false;
	}
	
	
	public void OnGUI(){
		GUI.skin = skins;
		if (view_question){
			Question();
		}
	}
	
	/// <summary>
	/// die drawal
	/// </summary>
	public void Question(){
		// A full-screen empty box is drawn behind the dialog.
		GUI.Box(new Rect(0,0, Screen.width,Screen.height),string.Empty);


		float qh = Screen.height / 7;
		float qh_head = qh / 1.8f;

		GUI.Box(new Rect(0, question_box_size.y - qh_head - spacing_between_bars, Screen.width , qh_head),"<size="+ (question[in_question].tit_size + basesize) +">"+question[in_question].title+"</size>","Button");
		GUI.Box(new Rect(question_box_size.x,question_box_size.y,question_box_size.width,question_box_size.height),"<size="+ (question[in_question].ask_size + basesize) +">"+question[in_question].ask+"</size>","Button");
		// Buttons take the right half of the screen; at a width of 800 with 2 buttons, bw is 400
		// and each button is (400-20)/2 = 190 wide, drawn at x 402 and 592.
		float bw = Screen.width / 2;
		if(question[in_question].button.Length == 0){
			bw = Screen.width;
		}

		// With zero buttons this division does not throw in float arithmetic, and the loop below
		// draws nothing.
		float fw = (bw - 20) / question[in_question].button.Length;
		float pos_y = question_box_size.y + (question_box_size.height + 3);
		GUI.Button(new Rect(0, pos_y + spacing_between_bars, bw , qh_head),string.Empty,"Button");
		GUI.Button(new Rect(Screen.width - 15, pos_y + spacing_between_bars, 20 , qh_head),string.Empty,"Button");
		
		for(int i=0; i< question[in_question].button.Length ; i++){
			string buttonText = SWC_LangSet.instance.GetTranslationById(question[in_question].button[i].name);
			if( GUI.Button(new Rect(2 + bw + (fw * i),(Screen.height / 2 - qh/2 ) + qh , fw , qh / 1.5f),"<size="+(19+basesize)+">"+buttonText+"</size>"       ,"Button"	           )){
				// gamemaster handles every click first when it exists; the func message runs after
				// it.
				if (gamemaster.instance != null) {
					gamemaster.instance.HandleOptionClicked(question[in_question].button[i]);
				}
				// Unity's default SendMessage logs an error when no component on this GameObject
				// has a method with that name.
				if(question[in_question].button[i].func != string.Empty){
					gameObject.SendMessage(question[in_question].button[i].func);
					view_question = false;
				}else{
				view_question = false;
			}
		}
	}
	}

	/// <summary>
	/// Hides the dialog, waits 0.33 s, then chooses a restart path; in matched games it also sets
	/// gamepellets, which Check_GAME_Restart later reads.
	/// </summary>
	public virtual IEnumerator RestartGameLevel () {
		view_question = false;
		yield return new WaitForSeconds(0.33f);
		//match
		if(GM.GAMETYPES[GM.GAMETYPE] == "matched"){
			switch(GM.persist.level.gamemode){
			case "finale":
				if(GM.GAME_OVER ){
					ShowQuestion("restart_finale");
					StartCoroutine(GM.DOOloadMenu());
				}else{
					gamepellets = 10;
				question[11].ask = exit_question_two + " 10 " + exit_question_tre;
				// The restart is immediate when no shot was fired or the full pellet count was
				// used (0 or 10 in a finale); otherwise the player is asked first.
				if(GM.shots_made == 0 || GM.shots_made == gamepellets ){
				StartCoroutine(GM.GO_ReallyRestart());
				}else{
				ShowQuestion("really_restart");
			}
			}
				break;
			case "qualify":
				gamepellets = 20;
			question[11].ask = exit_question_two + " 20 " + exit_question_tre;
				if(GM.shots_made == 0 || GM.shots_made == gamepellets  ){
			StartCoroutine(GM.GO_ReallyRestart());
			}else{
				ShowQuestion("really_restart");
				}
				break;
			default:
				Debug.Log("unknown game mode, setting default restart options");
				StartCoroutine(GM.GO_ReallyRestart());
				
				break;

			}


		}else{
			StartCoroutine(GM.GO_ReallyRestart());	
		}


	}

	/// <summary>
	/// performs check for pellety :> =>Check_GAME_Restart
	/// </summary>
	/// <returns>The game restart.</returns>
	public virtual IEnumerator Check_GAME_Restart(){	
	
		// Depends on gamepellets having been set earlier by RestartGameLevel; if the player has
		// fewer pellets, a missing-pellets dialog appears after 0.33 s.
		if (GM.persist.savefile.PLAYER_PELLETS >= gamepellets) {
			GM.TakePelletsOnGameRestart();
			view_question = false;
		}else{
			yield return new WaitForSeconds(0.33f);			
			ShowQuestion("missing_pellets");
		}
	}

	public void AskConnectToWebpage(string nme, string adr){
	       // Slot 15's title is fixed here, and its ask shows the name and the target on two
	       // lines.
	       question[15].title = "Proceeding to link";
	       question[15].ask = string.Empty + nme + "\n"+ adr ;
	       
	       ShowQuestion("connect_to_web");
	}
	public void comm_AcceptConnectionToWebpage(){
		MM.savezi_monitor.DO_connect();
	}
	
	/// <summary>
	/// not returning bro
	/// </summary>
	public void NoRestartLevel(){
		Debug.Log("NO RESTART, turning back");
		view_question = false;	
	}
	public void comm_EXITGame(){
		GM.DecideSwitch("exit");
		view_question = false;
	}

	public void comm_EXITGame_NO(){
		view_question = false;
	}

	public void RetryTask()
	{
		GM.RestartTask();
		view_question = false;
	}

	public void ChooseRifle()
	{
		// The static flag makes the menu open the gun shop once it has loaded.
		menuMaster.GoToGunshopAfterLoad = true;
		StartCoroutine(GM.DOOloadMenu());
		view_question = false;
	}
	public void TournamentSignup()
	{
		menuMaster.GoToProfileAfterLoad = true;
		StartCoroutine(GM.DOOloadMenu());
		view_question = false;
	}

	public void RestartTraining () {

		GM.ResetTraining();
		view_question = false;
	}

	/// <summary>
	/// Resets training the same way as RestartTraining but then opens the task menu.
	/// </summary>
	public void ContinueToNextTask(){
		GM.ResetTraining();
		view_question = false;
		GM.ShowTaskMenu(true);
	}
}
