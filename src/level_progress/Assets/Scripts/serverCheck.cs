/*
 * Checks at startup whether the game server is reachable, reports the result on the status and
 * version panels and a board, then starts level loading either way. Start takes the persistence
 * singleton and runs CheckIFserverISonline, which posts a JSON request and routes the reply. A
 * SUCCESS reply goes through ProcessServerInfo, SetDataInInfoGUI and SetDataAndShowAll, while a
 * network error, a FAIL reply or an unknown reply goes to StartInOfflineMode. Both routes end in
 * StartLoadingLevel. All server state is read from and written to persistent.server, so Start must
 * run before any other method here.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;


[Serializable]
public class serverCheck : MonoBehaviour {


	string server_check_path = "/php/check_server.php";
	  public Animator     anim;
	  public persistence  persistent;
	 public levelLoader   level_loader;
	 public gunPreviewLoader gun_preview;
	  public checkGUI     status_info_gui;
	  public checkGUI     version_info_gui;
	  public TextMesh     board_title;
	  public TextMesh     board_text;


	  /// <summary>
	  /// Read only by StartLoadingLevel; false keeps the loader animation and gun preview but skips
	  /// loading the first level.
	  /// </summary>
	  public   bool      load_first_level = true;
	  public   bool      debug;

	public void Start(){
		// Must be set before the coroutine starts, since every later step dereferences persistent.
		persistent = persistence.instance;
		StartCoroutine(CheckIFserverISonline());
	}


	/// <summary>
	/// Builds the request body by string concatenation; for comm "check_server" the result is a
	/// SERVER object with hash, game_name and game_version taken from persistent.server and command
	/// set to check_server.
	/// </summary>
	public virtual string ComposeServerCheck_JSON(string comm){
		string json = "{\n";
		   json += "\"SERVER\":{\n";
		   json += "\t\"hash\":\"" + persistent.server.serverKEY + "\",\n";
		   json += "\t\"game_name\":\"" + persistent.server.gameName + "\",\n";
		   json += "\t\"game_version\":\"" + persistent.server.gameVersion + "\",\n";
		   json += "\t\"command\":\"" + comm + "\"\n";
		   json += "\t}\n";
		   json += "}";

		return json;
	}

	/// <summary>
	/// Produces a FAIL object in the same shape as a server reply; in this class its output is only
	/// logged after a network error.
	/// </summary>
	public virtual string ComposeServerError_JSON(string msgs){
		string json = "{\n";
		   json += "\"SERVER\":{\n";
		   json += "\t\"operation\":\"FAIL\",\n";
		   json += "\t\"reason\":\"" + msgs + "\"\n";
		   json += "\t}\n";
		   json += "}";

		return json;
	}

	/// <summary>
	/// Posts a form with a fixed UNITY_json value to the info path and logs either the raw answer
	/// or the error.
	/// </summary>
	public virtual IEnumerator JustCheckPHPinfo(){
		Dbg("fetching server data ... ");

		WWWForm form = new WWWForm();
		form.AddField("UNITY_json","pusi ga");

		string URL_INFO    = persistent.server.serverURL + persistent.server.GetMePath("info");
		Debug.Log(URL_INFO);
		
		WWW w = new WWW(URL_INFO, form);
		yield return w;

		if (w.error != null){
			Debug.Log(w.error);
		} else {
			Debug.Log("returned message: \n<");
			Debug.Log(w.text);
		}
	}



public virtual IEnumerator CheckIFserverISonline(){
		Dbg("fetching server data ... ");

		WWWForm form = new WWWForm();
		//server JSON
		string srvr_msg = ComposeServerCheck_JSON("check_server");
		// The JSON travels as the UNITY_json form field, the same field name that JustCheckPHPinfo
		// posts.
		form.AddField("UNITY_json",srvr_msg);


		string URL_checkServer = persistent.server.serverURL + persistent.server.server_check_path;
		WWW w = new WWW(URL_checkServer, form);
		// Yielding the WWW suspends the coroutine until the request finishes or fails.
		yield return w;


		//processing
		if (w.error != null) {
		string err = ComposeServerError_JSON(w.error);
		Debug.Log(err);
		// A transport error never reaches JSON parsing; the game goes straight to offline mode
		// with a connection hint.
		StartInOfflineMode("\ncouldn't connect to host\nPlease check your internet connection");
		w.Dispose();

		} else {
			Debug.Log("returned message: \n<" + w.text + ">");

			//data processing (an answer that is not JSON, e.g. an error page, takes the unknown RESULT branch)
			JsonData returnDATA = null;
			string RESULT = string.Empty;
			string ERR_MSS = string.Empty;
			try{
				returnDATA = JsonMapper.ToObject(w.text);
				RESULT = returnDATA["operation"].ToString();
				// reason is read for every reply, SUCCESS ones included.
				ERR_MSS = returnDATA["reason"].ToString();
			}catch(JsonException e){
				Dbg("server answer is not JSON: " + e.Message);
			}


		switch(RESULT){

			case "SUCCESS":
				Dbg("we have connection!");
				ProcessServerInfo(returnDATA);
			break;

			case "FAIL":
				Dbg("something failed in connection");

				// Exact string match; only this reason gets the server and game version fields
				// appended, each on its own line.
				if(ERR_MSS == "server and game versions mismatch!"){

					ERR_MSS += "\n SERVER: " + returnDATA["server"].ToString();
					ERR_MSS += "\n GAME:     " + returnDATA["game"].ToString();
					ERR_MSS += "\n";

				}

				StartInOfflineMode( ERR_MSS );
			break;

			default:
				Dbg("unknown RESULT received from server");
				StartInOfflineMode("no server or connection problem");
			break;
			}

		w.Dispose();
		}
	}

public virtual void ProcessServerInfo(JsonData jdat){
	Dbg("processing server info into class");
	// int.Parse throws if id is not a whole number.
	persistent.server.id 				= int.Parse(jdat ["id"].ToString());
	persistent.server.name         		= jdat ["name"].ToString();
	persistent.server.server_gameVersion = jdat ["version"].ToString();

	string server_online = jdat ["online"].ToString();
	// Only the exact string "1" counts as online; "0", "true" or anything else sets is_online
	// false.
	if(server_online == "1"){
			persistent.server.is_online = true;
		} else {
			persistent.server.is_online = false;
		}

	persistent.server.message      		= jdat ["message"].ToString();
	persistent.server.uptime       		= jdat ["uptime"].ToString();
	persistent.server.server_date  		= jdat ["date"].ToString();
	// Converted after server_date is stored, because the conversion takes that stored field as its
	// input.
	persistent.server.server_dateTime   = persistent.server.ConvertFromServerTimeToSystemTime(persistent.server.server_date);

	Dbg("server date time is loaded and set to: " + persistent.server.server_dateTime);

	// Continues the success chain; the GUI step in turn starts level loading.
	SetDataInInfoGUI();
}

public virtual void SetDataAndShowAll(){
		SetBoardInfoText("ONLINE mode","WELCOME\n" + persistent.server.message );
		StartCoroutine(StartLoadingLevel());
}


public virtual void SetBoardInfoText(string titl, string mesg){
	board_title.text = titl;
	board_text.text  = mesg;
}

public virtual void SetDataInInfoGUI(){
	Dbg("sets data into user visible gui");
	  if (persistent.server.is_online == true) {
				status_info_gui.TurnLampsGreen();
				status_info_gui.SetInfoUp(    "ONLINE");
	            status_info_gui.SetInfoDown(  persistent.server.name);

	            version_info_gui.SetInfoUp(   persistent.server.gameVersion);
	            version_info_gui.SetInfoDown( persistent.server.server_gameVersion);

	        //version compare if any mismatch
	            if(persistent.server.gameVersion == persistent.server.server_gameVersion){
	            	// Versions are compared as exact strings, so "1.0" and "1.0 " differ and turn
	            	// the lamps red.
	            	version_info_gui.TurnLampsGreen();
	            } else {
	            	version_info_gui.TurnLampsRed();
	            	Dbg("<color=red>! WARNING ! </color> game and server versions mismatch!");
	            	Dbg("|" + persistent.server.gameVersion + "| <> |" +persistent.server.server_gameVersion+ "|");
	            }

        } else { 
        		//its  offine
                 status_info_gui.TurnLampsRed();
                 status_info_gui.SetInfoUp(    "OFFLINE");
                 status_info_gui.SetInfoDown(  "none");
        }
              // Runs after both branches, so a reply whose online flag is not "1" still shows the
              // ONLINE board and loads the level.
              SetDataAndShowAll();
}

public virtual void StartInOfflineMode(string reason){
	Dbg ("unnable to find server, starting game in OFFLINE mode");
	// Set here because this path never passes through ProcessServerInfo.
	persistent.server.is_online = false;
				status_info_gui.TurnLampsRed();
				status_info_gui.SetInfoUp("OFFLINE");

	// Only the local game version is shown, since no server version is known on this path.
	version_info_gui.SetInfoUp(persistent.server.gameVersion);
	version_info_gui.TurnLampsRed();

	SetBoardInfoText("OFFLINE mode","WELCOME\n" + reason + "\nRunning in offline mode");

				StartCoroutine(StartLoadingLevel());
}

public virtual IEnumerator StartLoadingLevel(){
		// The trigger fires before the gun preview and the one-frame wait, so the loader animation
		// starts first.
		anim.SetTrigger("loaderGO");

		gun_preview.LoadRandomGUN();
	// Waits until the end of the current frame before deciding whether to load.
	yield return new WaitForEndOfFrame();

	if(load_first_level == true){
		level_loader.StartLoadingFirstLevel ();

		} else {
		Dbg("LOAD level is set to off ... just so you know");
		}
	}


/// <summary>
/// All Dbg output stays silent unless debug is set; the plain Debug.Log calls elsewhere print
/// regardless.
/// </summary>
public virtual void Dbg(string msg){
 if(debug == true){
 Debug.Log("<color=blue>serverCheck</color>: " + msg );
 }
}
}
