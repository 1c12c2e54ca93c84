/*
 * Drives a scrolling ticker on a TextMesh that shows a window of base_spaces characters sliding
 * across assembled_LCD_text. The text comes from one of two sources: RefreshBoard builds a welcome
 * prefix plus the player's own stats from persistence, and TryFetchLEDScores posts to the score
 * server and hands the reply to InjectScoresAndAssembleLCDLine. Both sources end by setting
 * can_play. Update then starts TryAgain, which shows the first window, blinks it, and after two
 * seconds starts AnimateDisplayText. AnimateDisplayText clears playing when it finishes, so Update
 * starts the cycle again. The playing flag is what keeps two cycles from overlapping.
 */
using UnityEngine; 	// -->> _JALRATO_ .. don't touch
using System.Collections;
using System.Collections.Generic;

using System.Xml;  // -->> _JALRATO_ .. don't touch
using System.Xml.Serialization;  // -->> _JALRATO_ .. don't touch
using System.IO;  // -->> _JALRATO_ .. don't touch
using System.Text;  // -->> _JALRATO_ .. don't touch

using System;
using System.Diagnostics;

[System.Serializable]
public class LCDboard : MonoBehaviour {


	public bool fetch_on_start = true;
	public persistence persist;

	public board_data board = new board_data();

	public TextMesh data_TextMesh;

	/// <summary>
	/// Width of the visible window in characters; also the number of trailing dots appended after a
	/// fetched score list.
	/// </summary>
	public int base_spaces = 11;

	public string assembled_LCD_text;
	public string display_text;

	public float play_speed = 1f;
	public bool playing;
	public bool can_play;

	/// <summary>
	/// Alpha captured in Start so BlinkTextForTimes can restore the text to its original opacity
	/// after each dim phase.
	/// </summary>
	public float initial_alpha;

	public string welcome_sub;
	public string player_sub;
	public string last_score_sub;
	public string best_score_sub;
	public string level_score_sub;
	public string finalist_score_sub;

	public GameObject detail_LCD;
	public GameObject animated_LCD;

	public bool debug = true;
	/// <summary>
	/// Resets both play flags so Update waits until text has been assembled before animating.
	/// </summary>
	public virtual void Start () {
		
		Dbg("my pos : "+this.transform.localPosition+" ");
		playing = false;
		can_play = false;
		initial_alpha = data_TextMesh.color.a;
		
		SetPersistence();

	}

	/// <summary>
	/// Falls back to the persistence singleton only when no instance was assigned, so an earlier
	/// AssignPersistence call is kept.
	/// </summary>
	public virtual void SetPersistence(){
		// search for the persistence object if LCD doesnt got assigned
		if (persist == null) {
			persist = persistence.instance;
		}
	}

	public virtual void AssignPersistence(persistence per){
		persist = per;
	}

	/// <summary>
	/// Builds the stats suffix first; the welcome prefix and the enabling of play happen only when
	/// fetch_on_start is true, otherwise assembled_LCD_text is left unchanged.
	/// </summary>
	public virtual void RefreshBoard(){
		string complementary_data = AssembleTextLine();
		if(fetch_on_start){
			// assemble static prefix for the welcome score
			board.welcome_message = welcome_sub + "!!  " + player_sub + " <"+persist.savefile.PLAYER_NAME+">  :)  ...  ";
			assembled_LCD_text = board.welcome_message + string.Empty + complementary_data;
			can_play = true;
		}
	}

	/// <summary>
	/// SendMessage with default options expects a SetMeStats receiver on detail_LCD. The animated
	/// LCD is shrunk and offset to sit beside the detail view; SetGlobalActive restores origin and
	/// unit scale.
	/// </summary>
	public virtual void SetDetailActive(){
		detail_LCD.SetActive(true);
		detail_LCD.SendMessage("SetMeStats");
		animated_LCD.transform.localPosition = new Vector3(0.07f,0.315f,-0.707f);
		animated_LCD.transform.localScale = new Vector3(0.2093056f,0.2093056f,0.2093056f);
	}

	public virtual void SetGlobalActive(){
		detail_LCD.SetActive(false);
		animated_LCD.transform.localPosition = new Vector3(0f,0f,0f);
		animated_LCD.transform.localScale = new Vector3(1f,1f,1f);
	}

	/// <summary>
	/// Starts from null, which C# string concatenation treats as empty, so the first append yields
	/// plain text.
	/// </summary>
	public virtual string AssembleTextLine(){
		
		string res = null;// assemble dynamic suffix
		
		SetPersistence();

		res = res + last_score_sub+": <"+persist.savefile.LAST_SCORE+"> .. ";
		res = res + best_score_sub+": <"+persist.savefile.BEST_SCORE+"> .. ";
		// Level is shifted down by one before translation, so level 1 looks up entry 0.
		string tr_level = SWC_LangSet.instance.GetPlayerLevelTranslate(persist.savefile.PLAYER_LEVEL-1);
		res = res+level_score_sub+": "+persist.savefile.PLAYER_LEVEL+" "+tr_level+" .. ";
		res = res+finalist_score_sub+": <"+persist.savefile.TOURNAMENTS_FINISHED+" times>.. ";
		res = res+"... . .  .  .   .    .     .     .         ";
		
		
		return res;
	}

	/// <summary>
	/// Starting TryAgain and setting playing in the same frame keeps later frames from starting a
	/// second cycle.
	/// </summary>
	public virtual void Update () {
		
		if(!playing){
			if(can_play){
				StartCoroutine(TryAgain());
				playing = true;
			}
		}
	}

	/// <summary>
	/// Each step shows Substring(i, base_spaces) and waits play_speed. For example, with 20
	/// characters and base_spaces 11, windows start at 0 through 9; indexes 10 to 18 fail the inner
	/// test and pass without waiting.
	/// </summary>
	public virtual IEnumerator AnimateDisplayText(){
		
		playing = true;
		
		for (int i = 0; i < assembled_LCD_text.Length-1; i++) {
			if(i <= assembled_LCD_text.Length-base_spaces){
				display_text = assembled_LCD_text.Substring(i,base_spaces);
				data_TextMesh.text = display_text;
				
				yield return new WaitForSeconds(play_speed);	
			}
		}

		playing = false;
		
		yield break;
	}

	// tim = how many times to blink
	// spid = speed of blinking
	public virtual IEnumerator BlinkTextForTimes(int tim,float spid){
		// Each pass dims to 0.1 alpha for spid seconds and then restores initial_alpha for spid
		// seconds, so one call lasts 2 × tim × spid.
		for (int i = 0; i < tim; i++) {	
			float alpha = 0.1f;
			Color c = data_TextMesh.color;
			c.a= alpha;
			data_TextMesh.color = c;
			
			yield return new WaitForSeconds(spid);	
			
			float alpha2 = initial_alpha;
			Color c2 = data_TextMesh.color;
			c2.a = alpha2;
			data_TextMesh.color = c2;
			
			yield return new WaitForSeconds(spid);	
		}
		yield break;
	}


	/// <summary>
	/// Needs assembled_LCD_text to hold at least base_spaces characters, since Substring throws
	/// otherwise.
	/// </summary>
	public virtual IEnumerator TryAgain(){
		
		display_text = assembled_LCD_text.Substring(0, base_spaces);
		data_TextMesh.text = display_text;
		
		// Runs in parallel with this coroutine: the blink takes 3 seconds, but the scroll starts
		// after 2, so the last blink overlaps the first scroll steps.
		StartCoroutine(BlinkTextForTimes(3,0.5f));
		
		yield return new WaitForSeconds(2f);	
			
		StartCoroutine(AnimateDisplayText());
		
		yield break;
	}

	/// <summary>
	/// Sends the server key, the game version, a list limit and an action name as form fields, and
	/// yields until the request completes.
	/// </summary>
	public virtual IEnumerator TryFetchLEDScores(){

		Dbg("fetching scorelist ... ");

		WWWForm myscorepost = new WWWForm();
		myscorepost.AddField("PHP_hash",persist.server.serverKEY); // hash is the server key
		myscorepost.AddField("PHP_gameVersion",persist.server.gameVersion); // game version
		myscorepost.AddField("PHP_listlimit",3); // limit of scores to fetch
		myscorepost.AddField("PHP_action","LedScores"); // action to check scores, or save scores
		
		string pageaddress = persist.server.serverURL + "/php/get_scores.php";
		
		WWW scorefetch = new WWW(pageaddress,myscorepost);
		
		yield return scorefetch;
		
		Dbg(" ... "+pageaddress+"["+ scorefetch.text +"]");
		
		if(scorefetch.error != null){
		// print the error to console
			Dbg("ERROR: "+scorefetch.error);
			scorefetch.Dispose();
		}else{
			
			// The reply is read as STATUS:payload. Split cuts at every colon, so info[1] holds
			// only the text up to the next colon, and a reply with no colon has no info[1].
			string[] info = scorefetch.text.Split(":"[0]);
			
			// Any status other than the three handled ones is ignored; the request is disposed
			// either way.
			if(info[0] == "BadGameVersion"){
				Dbg("Game Version ["+info[1]+"]is different from the php page");
			}else if(info[0]=="SUCCESS"){
				Dbg(info[0]+"!  (read data below)\n<-- READ BEGIN\n"+info[1]+"\n<-- READ DONE");
				InjectScoresAndAssembleLCDLine(info[1]);
			}else if(info[0] == "ERROR"){
				Dbg(info[0]+"! "+info[1]);
			}else{
				
			}

			scorefetch.Dispose();
			
		}

		yield break;
	}

	/// <summary>
	/// Rebuilds the ticker text from scratch as the stored welcome prefix followed by a numbered
	/// score list.
	/// </summary>
	public virtual void InjectScoresAndAssembleLCDLine(string ex){
		assembled_LCD_text = board.welcome_message; // static prefix
		
		// split strings by next line
		string[] lines = ex.Split("\n"[0]);
		
		// The last element of the split is skipped, which fits a payload that ends with a newline.
		// For example, "7|120|X\n9|95|Y\n" gives three elements and two entries: "1. X: 120 ... 2.
		// Y: 95 ... ".
		board.score_list = new score_entry[lines.Length-1];
		for(int u=0; u < lines.Length-1; u++){
			
			// split strings by separator id|score|name
			string[] parts = lines[u].Split("|"[0]);
			//  [0] is user id used for mobile score matching
			// [1] is represented by score
			// [2] is the username
			
			board.score_list[u] = new score_entry();
			
			board.score_list[u].player_id = parts[0]; // scoredata [0] is user id
			board.score_list[u].player_name = parts[2]; // scoredata [2] is player name
			board.score_list[u].score = parts[1] ; // scoredata [1] is score

			assembled_LCD_text = assembled_LCD_text
				+ (u+1)
					+". "
						+ board.score_list[u].player_name
							+": "
							+board.score_list[u].score
								+" ... ";
			
		}

		// Appends base_spaces dots so the window can scroll the last entry fully off the display.
		for (int i = 0; i < base_spaces; i++) {
			assembled_LCD_text = assembled_LCD_text + ".";
		}

		Dbg("DONE assembling text for lcd!\n"+assembled_LCD_text);
		can_play = true;
	}


	/// <summary>
	/// Log lines are prefixed with the GameObject name so output from several boards can be told
	/// apart.
	/// </summary>
	public virtual void Dbg(string msg){
		if(debug){
			UnityEngine.Debug.Log(this.gameObject.name+".[LCDboard] "+msg);
		}
	}

}
