/*
 * Holds one player's whole saved game state in public fields and moves it to and from JSON text
 * kept in Unity PlayerPrefs. compose_JSON writes the fields into fixed sections (INFO, PROFILE,
 * STATS, CUSTOM, GAME, ACHIEVE, ONLINE, PURCHASES), and SaveGAMESTUFF passes that text through
 * krypton.encode when ENCRYPT is set before storing it under a key built from three private
 * strings. LoadGAMESTUFF and DeComposeSaveGAMESTUFF reverse the path: they decode when ENCRYPT is
 * set, then decompose_JSON parses with LitJson and overwrites the fields. CheckWriteScore and
 * AddPracticesVisited call SaveGAMESTUFF on every call, so those changes are stored at once. Text
 * must be read with the same ENCRYPT setting it was written with.
 */
using System;
using UnityEngine;
using LitJson;

[Serializable]
public class base_savefile{

	/// <summary>
	/// Sets the length of tasksComplete at construction and on load; decompose_JSON reads exactly
	/// this many entries from the stored array.
	/// </summary>
	public const int TaskCount = 30;
	/// <summary>
	/// Sets the length of trainerTipsShown; decompose_JSON reads exactly this many entries from the
	/// stored array.
	/// </summary>
	public const int TrainerTipsCount = 5;

	public bool had_savefile = false;

	/// <summary>
	/// Used for encode on save and decode on load whenever encryption applies.
	/// </summary>
	public kryptonite krypton = new kryptonite();

	/// <summary>
	/// ime, tip and verzija are joined as ime_tip.v.verzija to form the PlayerPrefs key, so
	/// changing any of them points saving and loading at a different key and earlier saves are no
	/// longer found; verzija is also written to INFO.version.
	/// </summary>
	private string ime = "SWC";
	private string tip = "savefile";
	private string verzija = "1.1alpha";

	//file for stats
	public int PLAYER_LEVEL = 0;
	public float LAST_SCORE = 0.0f;
	public float BEST_SCORE = 0.0f;
	public int WORLD_RANK = 0;
	public int PRACTICES_VISITED = 0;
	public int TOURNAMENTS_FINISHED = 0;
	public int TOURNAMENTS_WON = 0;

	//file for profile
	public string PLAYER_NAME = "none";
	public int PLAYER_AGE = 0;
	public string PLAYER_COUNTRY = "none";

	//file for custom
	public int CHOOSEN_GUN = 0;
	public int GUN_CUSTOMISE_SIGHT = 0;
	public int PLAYER_PELLETS = 0;
	public int DAILY_PELLETS = 50;
	/// <summary>
	/// compose_JSON writes only the first two entries and decompose_JSON rebuilds a two-entry
	/// array.
	/// </summary>
	public string[] PLAYER_COLORS = new string[]{"2E5FFF","FFBA27"};
	public Vector2 GUN_CUSTOMISE_OPTICS = new Vector2(40,40);
	/// <summary>
	/// Save and load address indexes 0 to 11 one by one, so the array must hold at least 12
	/// entries, and any entries beyond that are neither written nor read.
	/// </summary>
	public bool[] PURCHASED_GUNS = new bool[]{false,false,false,false,false,false,false,false,false,false,false,false};
	public bool[] tasksComplete = new bool[TaskCount];
	public bool[] trainerTipsShown = new bool[TrainerTipsCount];

	//file for game
	public bool IS_FIRST_START = true;

	/// <summary>
	/// These int flags are written as quoted numbers and read back with int.Parse.
	/// </summary>
	public int HAS_AGREED_TO_TERMS = 0;
	public int HAS_GOT_DIPLOMA = 0;
	public int HAS_SET_PROFILE = 0;
	public int HAS_SET_ONLINE = 0;
	public int HAS_SET_SUIT = 0;
	public int HAS_CHOOSEN_GUN = 0;
	public int HAS_PRACTICED = 0;
	public int HAS_VISITED_TOURNAMENT = 0;
	/// <summary>
	/// Written with DateTime.ToString and read back with Convert.ToDateTime, both in the current
	/// culture; STRING_AWARDED is refreshed from it on each load.
	/// </summary>
	public DateTime DATE_AWARDED;
	public string STRING_AWARDED;
	public int shooting_tutorial_done = 0;
	public int setup_tutorial_done = 0;

	//file for achievements
	public int FIRST_MATCH = 0;
	public int GOOD_SHOOTER = 0;
	public int GREAT_SHOOTER = 0;
	public int MASTER_SHOOTER = 0;
	public int TOURNIR_SPIRIT = 0;
	public int HAS_PURCHASE = 0;
	public int MASTER_COLLECTOR = 0;

	//file for online
	public int PLAYER_ID = 0;
	public string PLAYER_MAIL = string.Empty;
	public string PLAYER_PASS = string.Empty;
	public bool AUTOLOGIN = false;
	public string LAST_LOGGED;

	//file for purchase
	public bool ENCRYPT = true;
	public bool debug = true;
	/// <summary>
	/// These four flags are not saved; when one is true, decompose_JSON keeps the in-memory value
	/// of the matching field instead of the stored one, and for ISFIRSTSTART it forces
	/// IS_FIRST_START to true.
	/// </summary>
	public bool ISFIRSTSTART;
	public bool HASSETPROFILE;
	public bool HASSETONLINE;
	public bool HASCHOOSENGUN;

	/// <summary>
	/// Stored in PURCHASES as its int value and cast back on load.
	/// </summary>
	public TournamentStatus HAS_TOURNAMENT;
	public int HAS_RIFLES = 0;
	public int HAS_PELLETS_RIFLES = 0;

	public string AW_CHECKED = string.Empty;
	public string AW_DESERVE = string.Empty;
	public int AW_RANKED;
	public string AW_GIVEN = string.Empty;
	public string AW_DESCRIP = string.Empty;

	public string test_output_savefile;

	//funcs

	public base_savefile(){

		ime = "SWC";
		tip = "savefile";
		verzija = "1.1alpha";

		LAST_SCORE = 0.0f;
		BEST_SCORE = 0.0f;

		PLAYER_NAME = "none";
		PLAYER_COUNTRY = "none";

		DAILY_PELLETS = 50;
		PLAYER_COLORS = new string[]{"2E5FFF","FFBA27"};
		GUN_CUSTOMISE_OPTICS = new Vector2(40, 40);
		PURCHASED_GUNS = new bool[]{false,false,false,false,false,false,false,false,false,false,false,false};
		tasksComplete = new bool[TaskCount];

		IS_FIRST_START = true;

		ENCRYPT = true;
		debug = true;

		AW_CHECKED = string.Empty;
		AW_DESERVE = string.Empty;
		AW_GIVEN = string.Empty;
		AW_DESCRIP = string.Empty;
	}

	/// <summary>
	/// The counter stops growing at 10000, but the save still runs, so every call writes the file.
	/// </summary>
	public virtual void AddPracticesVisited(){
		if(PRACTICES_VISITED < 10000){
			PRACTICES_VISITED++;
			Dbg("ADDING 1 to practices visited");
		}
		
		//trigger update the savefile
		SaveGAMESTUFF();
	
	}

	/// <summary>
	/// Builds the text by concatenation; most numbers and flags are written as quoted strings
	/// (PLAYER_LEVEL 3 becomes "3"), while tasksComplete and trainerTipsShown get bare true/false
	/// literals. decompose_JSON depends on this split: it reads quoted values through int.Parse or
	/// boolFromString and bare ones through a direct bool cast. Only PLAYER_NAME, PLAYER_COUNTRY
	/// and PLAYER_MAIL pass through EscapeForJSON.
	/// </summary>
	public virtual string compose_JSON(){
		
		jsonPRASE prase = new jsonPRASE();
		string ret = "{\n";
		//// info  
		ret += "\t\"INFO\":{\n";
		ret += "\t\t\"game\":\"SWC\",\n";
		ret += "\t\t\"type\":\"savefile\",\n";
		ret += ("\t\t\"version\":\""+verzija+"\",\n");
		ret += "\t\t\"creator\":\"JallaVo\"\n";
		ret += "\t},\n";
		//// info  
		ret += "\t\"PROFILE\":{\n";
		ret += ("\t\t\"PLAYER_NAME\":\""+prase.EscapeForJSON(PLAYER_NAME)+"\",\n");
		ret += ("\t\t\"PLAYER_AGE\":\""+PLAYER_AGE+"\",\n");
		ret += ("\t\t\"PLAYER_COUNTRY\":\""+prase.EscapeForJSON(PLAYER_COUNTRY)+"\"\n");
		ret += "\t},\n";
		//// info  
		ret += "\t\"STATS\":{\n";
		ret += ("\t\t\"PLAYER_LEVEL\":\""+PLAYER_LEVEL+"\",\n");
		ret += ("\t\t\"LAST_SCORE\":\""+LAST_SCORE+"\",\n");
		ret += ("\t\t\"BEST_SCORE\":\""+BEST_SCORE+"\",\n");
		ret += ("\t\t\"WORLD_RANK\":\""+WORLD_RANK+"\",\n");
		ret += ("\t\t\"PRACTICES_VISITED\":\""+PRACTICES_VISITED+"\",\n");
		ret += ("\t\t\"TOURNAMENTS_FINISHED\":\""+TOURNAMENTS_FINISHED+"\",\n");
		ret += ("\t\t\"TOURNAMENTS_WON\":\""+TOURNAMENTS_WON+"\"\n");
		ret += "\t},\n";
		//// info  
		ret += "\t\"CUSTOM\":{\n";
		ret += ("\t\t\"CHOOSEN_GUN\":\""+CHOOSEN_GUN+"\",\n");
		ret += ("\t\t\"GUN_CUSTOMISE_SIGHT\":\""+GUN_CUSTOMISE_SIGHT+"\",\n");
		ret += ("\t\t\"PLAYER_PELLETS\":\""+PLAYER_PELLETS+"\",\n");
		ret += ("\t\t\"DAILY_PELLETS\":\""+DAILY_PELLETS+"\",\n");//current amount of pellets (DAILY)
		if(PLAYER_COLORS.Length < 1){
			PLAYER_COLORS = new string[]{"2E5FFF","FFBA27"};
		}
		ret += ("\t\t\"PLAYER_COLORS\": [\""+PLAYER_COLORS[0]+"\",\""+PLAYER_COLORS[1]+"\"],\n");
		// x and y are written as quoted strings and read back with float.Parse.
		ret += ("\t\t\"GUN_CUSTOMISE_OPTICS\": [\""+GUN_CUSTOMISE_OPTICS.x+"\",\""+GUN_CUSTOMISE_OPTICS.y+"\"],\n");
		ret += "\t\t\"PURCHASED_GUNS\": [";
		ret += ("\""+StringFromBool(PURCHASED_GUNS[0])+"\",");
		ret += ("\""+StringFromBool(PURCHASED_GUNS[1])+"\"");
		ret += (",\""+StringFromBool(PURCHASED_GUNS[2])+"\",");
		ret += ("\""+StringFromBool(PURCHASED_GUNS[3])+"\"");
		ret += (",\""+StringFromBool(PURCHASED_GUNS[4])+"\",");
		ret += ("\""+StringFromBool(PURCHASED_GUNS[5])+"\"");
		ret += (",\""+StringFromBool(PURCHASED_GUNS[6])+"\",");
		ret += ("\""+StringFromBool(PURCHASED_GUNS[7])+"\"");
		ret += (",\""+StringFromBool(PURCHASED_GUNS[8])+"\",");
		ret += ("\""+StringFromBool(PURCHASED_GUNS[9])+"\"");
		ret += (",\""+StringFromBool(PURCHASED_GUNS[10])+"\",");
		ret += ("\""+StringFromBool(PURCHASED_GUNS[11])+"\"],\n");
		//tasksComplete
		ret += "\t\t\"tasksComplete\":[";
		// A comma follows every entry except the last, so three entries true, false, true give
		// true,false,true.
		for(int i = 0; i < tasksComplete.Length; i++){
			ret += tasksComplete[i].ToString().ToLower();
			if(i != tasksComplete.Length - 1){
				ret += ",";
			}
		}
		ret += "],\n";

		ret += "\t\t\"trainerTipsShown\":[";
		for(int k = 0; k < trainerTipsShown.Length; k++){
			ret += trainerTipsShown[k].ToString().ToLower();
			if(k != trainerTipsShown.Length - 1){
				ret += ",";
			}
		}
		ret += "]\n";

		ret += "\t},\n";
		//// info  
		ret += "\t\"GAME\":{\n";
		// Written as "true" or "false" text, which boolFromString reads back.
		ret += ("\t\t\"IS_FIRST_START\":\""+StringFromBool(IS_FIRST_START)+"\",\n");
		ret += ("\t\t\"HAS_AGREED_TO_TERMS\":\""+HAS_AGREED_TO_TERMS+"\",\n");
		ret += ("\t\t\"HAS_GOT_DIPLOMA\":\""+HAS_GOT_DIPLOMA+"\",\n");
		ret += ("\t\t\"HAS_SET_PROFILE\":\""+HAS_SET_PROFILE+"\",\n");
		ret += ("\t\t\"HAS_SET_ONLINE\":\""+HAS_SET_ONLINE+"\",\n");
		ret += ("\t\t\"HAS_SET_SUIT\":\""+HAS_SET_SUIT+"\",\n");
		ret += ("\t\t\"HAS_CHOOSEN_GUN\":\""+HAS_CHOOSEN_GUN+"\",\n");
		ret += ("\t\t\"HAS_PRACTICED\":\""+HAS_PRACTICED+"\",\n");
		ret += ("\t\t\"HAS_VISITED_TOURNAMENT\":\""+HAS_VISITED_TOURNAMENT+"\",\n");
		ret += ("\t\t\"shooting_tutorial_done\":\""+shooting_tutorial_done+"\",\n");
		ret += ("\t\t\"setup_tutorial_done\":\""+setup_tutorial_done+"\",\n");
		// Last entry of the GAME section, so it carries no trailing comma.
		ret += ("\t\t\"DATE_AWARDED\":\""+DATE_AWARDED.ToString()+"\"\n");
		ret += "\t},\n";
		//// info  
		ret += "\t\"ACHIEVE\":{\n";
		ret += ("\t\t\"FIRST_MATCH\":\""+FIRST_MATCH+"\",\n");
		ret += ("\t\t\"GOOD_SHOOTER\":\""+GOOD_SHOOTER+"\",\n");
		ret += ("\t\t\"GREAT_SHOOTER\":\""+GREAT_SHOOTER+"\",\n");
		ret += ("\t\t\"MASTER_SHOOTER\":\""+MASTER_SHOOTER+"\",\n");
		ret += ("\t\t\"TOURNIR_SPIRIT\":\""+TOURNIR_SPIRIT+"\",\n");
		ret += ("\t\t\"HAS_PURCHASE\":\""+HAS_PURCHASE+"\",\n");
		ret += ("\t\t\"MASTER_COLLECTOR\":\""+MASTER_COLLECTOR+"\"\n");
		ret += "\t},\n";
		//// info  
		ret += "\t\"ONLINE\":{\n";
		ret += ("\t\t\"PLAYER_ID\":\""+PLAYER_ID+"\",\n");
		ret += ("\t\t\"PLAYER_MAIL\":\""+prase.EscapeForJSON(PLAYER_MAIL)+"\",\n");
		ret += ("\t\t\"PLAYER_PASS\":\"\",\n");//the password is not kept in the save: it is typed again at the next login
		ret += ("\t\t\"AUTOLOGIN\":\""+AUTOLOGIN+"\"\n");
		ret += "\t},\n";

		ret += ("\t\"PURCHASES\":{\n");
		// The enum is cast to int so the stored value is 0, 1 or 2 for the named members.
		ret += ("\t\t\"HAS_TOURNAMENT\":\""+ (int)HAS_TOURNAMENT +"\",\n");
		ret += ("\t\t\"HAS_RIFLES\":\""+HAS_RIFLES+"\",\n");
		ret += ("\t\t\"HAS_PELLETS_RIFLES\":\""+HAS_PELLETS_RIFLES+"\"\n");
		ret += "\t}\n";

		ret += "}";
		return ret;
	}
	/// <summary>
	/// Sections are read in this order: STATS, PROFILE, CUSTOM, GAME, ACHIEVE, ONLINE, then
	/// PURCHASES; INFO is not read. Most values go through int.Parse with no guard, so non-numeric
	/// text throws and stops the load partway, leaving the sections already read overwritten.
	/// </summary>
	public virtual void decompose_JSON(string json){
		JsonData N = JsonMapper.ToObject(json);
		JsonData childNode;

		//// stats ////
		childNode = N["STATS"];

		PLAYER_LEVEL = int.Parse(childNode["PLAYER_LEVEL"].ToString());
		// TryParse sets the score to 0 on unreadable text instead of throwing.
		float.TryParse(childNode["LAST_SCORE"].ToString(), out LAST_SCORE);
		float.TryParse(childNode["BEST_SCORE"].ToString(), out BEST_SCORE);
		WORLD_RANK	 = int.Parse(childNode["WORLD_RANK"].ToString());
		PRACTICES_VISITED = int.Parse(childNode["PRACTICES_VISITED"].ToString());
		TOURNAMENTS_FINISHED	= int.Parse(childNode["TOURNAMENTS_FINISHED"].ToString());
		TOURNAMENTS_WON		 = int.Parse(childNode["TOURNAMENTS_WON"].ToString());

		//// prof ////
		childNode = N["PROFILE"];

		PLAYER_NAME		= childNode["PLAYER_NAME"].ToString();
		PLAYER_AGE		= int.Parse(childNode["PLAYER_AGE"].ToString());
		PLAYER_COUNTRY	= childNode["PLAYER_COUNTRY"].ToString();

		//// custom ////
		childNode = N["CUSTOM"];

		CHOOSEN_GUN = int.Parse(childNode["CHOOSEN_GUN"].ToString());
		GUN_CUSTOMISE_SIGHT = int.Parse(childNode["GUN_CUSTOMISE_SIGHT"].ToString());
		PLAYER_PELLETS	= int.Parse(childNode["PLAYER_PELLETS"].ToString());
		DAILY_PELLETS	= int.Parse(childNode["DAILY_PELLETS"].ToString());

		PLAYER_COLORS = new string[]{	childNode["PLAYER_COLORS"][0].ToString(),
						childNode["PLAYER_COLORS"][1].ToString()};

		GUN_CUSTOMISE_OPTICS = new Vector2(	float.Parse(childNode["GUN_CUSTOMISE_OPTICS"][0].ToString()),
									float.Parse(childNode["GUN_CUSTOMISE_OPTICS"][1].ToString()));

		// Each entry goes through boolFromString, so any text other than true/false in any case
		// becomes false.
		PURCHASED_GUNS = new bool[]{	boolFromString	(childNode["PURCHASED_GUNS"][0].ToString()), boolFromString	(childNode["PURCHASED_GUNS"][1].ToString()),
						boolFromString	(childNode["PURCHASED_GUNS"][2].ToString()), boolFromString	(childNode["PURCHASED_GUNS"][3].ToString()),
						boolFromString	(childNode["PURCHASED_GUNS"][4].ToString()), boolFromString	(childNode["PURCHASED_GUNS"][5].ToString()),
						boolFromString	(childNode["PURCHASED_GUNS"][6].ToString()), boolFromString	(childNode["PURCHASED_GUNS"][7].ToString()),
						boolFromString	(childNode["PURCHASED_GUNS"][8].ToString()), boolFromString	(childNode["PURCHASED_GUNS"][9].ToString()),
						boolFromString	(childNode["PURCHASED_GUNS"][10].ToString()), boolFromString(childNode["PURCHASED_GUNS"][11].ToString())};

		// Fresh arrays start all false; a missing key or a non-array value leaves them that way,
		// so saves without these entries still load.
		tasksComplete = new bool[TaskCount];
		JsonData tasksCompleteJSON;

		if(childNode.Keys.Contains("tasksComplete")){
			tasksCompleteJSON = childNode["tasksComplete"];
			if(tasksCompleteJSON.IsArray){
				for (int i = 0; i < TaskCount; i++) {
					// The direct bool cast needs JSON boolean literals, which compose_JSON writes
					// unquoted.
					tasksComplete[i] = (bool)tasksCompleteJSON[i];
				}
			}
		}

		trainerTipsShown = new bool[TrainerTipsCount];
		JsonData trainerTipsShownJSON;

		if(childNode.Keys.Contains("trainerTipsShown")){
			trainerTipsShownJSON = childNode["trainerTipsShown"];
			if(trainerTipsShownJSON.IsArray){
				for (int j = 0; j < TrainerTipsCount; j++) {
					trainerTipsShown[j] = (bool)trainerTipsShownJSON[j];
				}
			}
		}
		//////////////GAME
		childNode = N["GAME"];

		// When ISFIRSTSTART is set, the stored value is ignored and the game is treated as a first
		// start.
		if(!ISFIRSTSTART){
			IS_FIRST_START = boolFromString(childNode["IS_FIRST_START"].ToString());
		}else{
			IS_FIRST_START = true;
		}
		
		HAS_AGREED_TO_TERMS	= int.Parse(childNode["HAS_AGREED_TO_TERMS"].ToString());
		HAS_GOT_DIPLOMA		= int.Parse(childNode["HAS_GOT_DIPLOMA"].ToString());

		if(!HASSETPROFILE){
			HAS_SET_PROFILE			= int.Parse(childNode["HAS_SET_PROFILE"].ToString());
		}
		if(!HASSETONLINE){
			HAS_SET_ONLINE			= int.Parse(childNode["HAS_SET_ONLINE"].ToString());
		}

		HAS_SET_SUIT		= int.Parse(childNode["HAS_SET_SUIT"].ToString());
		if(!HASCHOOSENGUN){
			HAS_CHOOSEN_GUN	= int.Parse(childNode["HAS_CHOOSEN_GUN"].ToString());
		}

		// These three reads fall back to 0 on any error, including a missing key;
		// setup_tutorial_done below has no such fallback.
		try{
		HAS_PRACTICED		= int.Parse(childNode["HAS_PRACTICED"].ToString());
		}catch(Exception){
			HAS_PRACTICED = 0;
		}

		try{
		HAS_VISITED_TOURNAMENT		= int.Parse(childNode["HAS_VISITED_TOURNAMENT"].ToString());
		}catch(Exception){
			HAS_VISITED_TOURNAMENT = 0;
		}


		try{
			shooting_tutorial_done		= int.Parse(childNode["shooting_tutorial_done"].ToString());
		}catch(Exception e){
			Debug.Log("can not load shooting_tutorial_done stat [: " + e);
			shooting_tutorial_done = 0;
		}
		

		setup_tutorial_done		= int.Parse(childNode["setup_tutorial_done"].ToString());

		DATE_AWARDED		= Convert.ToDateTime(childNode["DATE_AWARDED"].ToString());
		
		// Keeps a text copy of the loaded date in the current culture's format.
		STRING_AWARDED    = DATE_AWARDED.ToString();

		//// achieve ////
		childNode = N["ACHIEVE"];

		FIRST_MATCH 	= int.Parse(childNode["FIRST_MATCH"].ToString());
		GOOD_SHOOTER 	= int.Parse(childNode["GOOD_SHOOTER"].ToString());
		GREAT_SHOOTER 	= int.Parse(childNode["GREAT_SHOOTER"].ToString());
		MASTER_SHOOTER 	= int.Parse(childNode["MASTER_SHOOTER"].ToString());
		TOURNIR_SPIRIT 	= int.Parse(childNode["TOURNIR_SPIRIT"].ToString());
		HAS_PURCHASE 	= int.Parse(childNode["HAS_PURCHASE"].ToString());
		MASTER_COLLECTOR = int.Parse(childNode["MASTER_COLLECTOR"].ToString());
		
		//// online ////
		childNode = N["ONLINE"];
		
		PLAYER_ID		= int.Parse(childNode["PLAYER_ID"].ToString());
		PLAYER_MAIL		= childNode["PLAYER_MAIL"].ToString();
		PLAYER_PASS		= childNode["PLAYER_PASS"].ToString();
		AUTOLOGIN		= boolFromString(childNode["AUTOLOGIN"].ToString());
		// The stored value is replaced, so AUTOLOGIN is false after every load.
		AUTOLOGIN = false;

		// Reads straight from the PURCHASES section; an int outside 0 to 2 still casts into an
		// unnamed TournamentStatus value.
		HAS_TOURNAMENT = (TournamentStatus)int.Parse(N["PURCHASES"]["HAS_TOURNAMENT"].ToString());
	
	}

	/// <summary>
	/// Strictly greater wins: with BEST_SCORE 80, a score of 80 returns false and 80.5 returns
	/// true. Nothing is stored.
	/// </summary>
	public virtual bool CheckScore(float currentScore){
		bool ret = false;

		if(currentScore > BEST_SCORE){
			ret = true;
		}

		return ret;
	}

	/// <summary>
	/// Raises BEST_SCORE only when beaten, always replaces LAST_SCORE, then saves at once.
	/// </summary>
	public virtual void CheckWriteScore(float currentScore){	
		if( currentScore > BEST_SCORE){			
			BEST_SCORE=currentScore;
		}
		LAST_SCORE=currentScore;

		SaveGAMESTUFF();
	}

	public virtual string StringFromBool(bool value){
		if(value){
			return "true";
		}else{
			return "false";
		}
	}

	/// <summary>
	/// Returns the text between the first and second '=': "a=b=c" gives "b"; text with no '='
	/// throws IndexOutOfRangeException.
	/// </summary>
	public virtual string andValue(string txt){
		string[] splt = txt.Split("="[0]);
		return splt[1];
	}

	/// <summary>
	/// Case-insensitive: "TRUE" gives true; any other text gives false and logs through Dbg.
	/// </summary>
	public virtual bool boolFromString(string txt){
		bool ret = false;

		txt = txt.ToLower();
		
		if (txt == "true"){
			ret=true;
		}else if(txt=="false"){
			ret=false;
		}else{
			Dbg("unknown input [ "+txt+" ] boolFromString in base_savefile script");
		}

		return ret;
	}

	/// <summary>
	/// Only reads INFO and logs game and version; a missing section or key makes the LitJson lookup
	/// fail.
	/// </summary>
	public virtual void test_JSON(string json){
		JsonData N = JsonMapper.ToObject(json);

		JsonData childNode;

		childNode = N["INFO"];

		Dbg("testing savefile JSON for game "+childNode["game"].ToString()+",version:"+childNode["version"].ToString()+"");

	}

	/// <summary>
	/// Checks the same key that SaveGAMESTUFF writes and LoadGAMESTUFF reads.
	/// </summary>
	public virtual bool CheckSavefileExistance(){

		bool ret = PlayerPrefs.HasKey(GetSavefileName());

		Dbg("(" +GetSavefileName() +") [ savegame file present ("+ret+") ]");

		return ret;
	}

	public virtual void SaveGAMESTUFF(){

		// Builds the same key as GetSavefileName; the two must stay identical for LoadGAMESTUFF to
		// find what was saved.
		string fullsavefilename = ime+"_"+tip+".v."+verzija;

		string sfile = compose_JSON();

		if(ENCRYPT){
			sfile = krypton.encode(sfile);
			Dbg("save file encoded: ["+sfile+"]");
		}

		PlayerPrefs.SetString(fullsavefilename, sfile);
		Dbg("GAME HAS BEEN SAVED! as "+fullsavefilename+"");

	}

	public virtual void LoadGAMESTUFF(){

		// Reads under the key SaveGAMESTUFF writes, decodes only when ENCRYPT is set, and hands
		// the text to decompose_JSON.
		string fullsavefilename = GetSavefileName();

		string sfile = PlayerPrefs.GetString(fullsavefilename);

		if(ENCRYPT){
			Dbg("save file loaded: ["+sfile+"]");
			sfile = krypton.decode(sfile);
			Dbg("save file decoded");
		}else{
			Dbg(" .. FILE LOADED");
		}
	
		decompose_JSON(sfile);
		

	}

	/// <summary>
	/// Same text SaveGAMESTUFF would store, returned instead of written to PlayerPrefs.
	/// </summary>
	public virtual string ComposeSaveGAMESTUFF(){
	
		string sfile = compose_JSON();

		if(ENCRYPT){
			sfile = krypton.encode(sfile);
			Dbg("save file encoded: ["+sfile+"]");
		}
		
		return sfile;
	}

	/// <summary>
	/// Ignores the ENCRYPT field; if this text is later passed to DeComposeSaveGAMESTUFF, which
	/// does use ENCRYPT, the two settings must agree.
	/// </summary>
	public virtual string ComposeSaveGAMESTUFF(bool encrypt){
	

		string sfile = compose_JSON();

		
		if(encrypt){
			sfile = krypton.encode(sfile);
			Dbg("save file encoded: ["+sfile+"]");
		}
		
		return sfile;
	}

	/// <summary>
	/// Like LoadGAMESTUFF but takes the text directly instead of reading PlayerPrefs.
	/// </summary>
	public virtual void DeComposeSaveGAMESTUFF(string stuff){

		string sfile = stuff;

		if(ENCRYPT){
			Dbg("save file loaded: ["+sfile+"]");
			sfile = krypton.decode(sfile);
			Dbg("save file decoded");
		}else{
			Dbg(" .. FILE LOADED");
		}
	
		decompose_JSON(sfile);

	}

	public virtual string GetSavefileName(){
		string fullsavefilename = ime+"_"+tip+".v."+verzija;

		return fullsavefilename;
	}

	/// <summary>
	/// Logs only while debug is true, which the constructor sets.
	/// </summary>
	public virtual void Dbg(string msg){
		if(debug){
			Debug.Log("<color=red>base_savefile</color>: <"+msg+">");
		}
	}

	/// <summary>
	/// Member values are the ints written to and read from PURCHASES.HAS_TOURNAMENT.
	/// </summary>
	public enum TournamentStatus : int {
		NoAccess = 0,
		Purchased = 1,
		Given = 2,
	}
}
