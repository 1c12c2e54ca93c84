/*
 * Asks the score server for a leaderboard and hands the parsed result to an LCD leaderboard
 * display, or marks that display offline. Init must run first, because it fetches the menuMaster
 * from the same GameObject. CheckForScores then reads the server's online flag and either starts
 * the CheckInitialLeaderboards coroutine or calls SetBoardForOffline. The coroutine builds the
 * request JSON, posts it and routes the reply.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] //prijavice se u Unityu kao zasebna klasa
public class scoreCheck : MonoBehaviour {
    //SECTION //OBJECT REFERENCING
    public menuMaster MM;
    public LCD_leaderboard lcd_leaderboard;




    //SECTION //VARIJABLES
    public int suck_limit = 100;

    /// <summary>
    /// Gates all Dbg output; false by default.
    /// </summary>
    public bool debug = false;



    //SECTION //INIT FUNCTIONS
    public virtual void Init() {
        // GetComponent with typeof returns a Component, hence the cast; the result is null if this
        // GameObject has no menuMaster.
        MM = (menuMaster)gameObject.GetComponent(typeof(menuMaster));

        Dbg("sucesfully initialised!");
    }




    //SECTION //PUB FUNCTIONS

    public virtual void CheckForScores() {

        if(MM.persist.server.is_online){
            Dbg("server is online .. checking for scores now!!!");
            StartCoroutine(CheckInitialLeaderboards());
        }
        else {
            SetBoardForOffline();
        }
    }


    public virtual void SetBoardForOffline() {
        Dbg("server is offline .. skipping checking for scores");

        lcd_leaderboard.SetAsOFFLINE();
    }




    //SECTION //NETWORK STUFF
    public virtual string ComposeMonthlyScore_JSON() {
        return ComposeScore_JSON("monthly_qualify");
    }


    public virtual string ComposeLCD_boardScore_JSON() {
        return ComposeScore_JSON("initial");
    }

    public virtual string ComposeScore_JSON(string tour) {

        int prevMonth = 0;

        // The previous month wraps January around to 12: month 1 gives 12, and month 5 gives 4.
        if(MM.persist.server.server_dateTime.Month == 1)
        {
            prevMonth = 12;
        }
        else {
            prevMonth = MM.persist.server.server_dateTime.Month - 1;
        }

        // The JSON is built by hand and writes every value, numbers included, as a quoted string;
        // list_limit comes from suck_limit (100 by default).
        string composed_json = "{\n";
        composed_json +="\t\"SERVER\":{\n";
        composed_json += "\t\t\"hash\":\""+MM.persist.server.serverKEY+"\",\n";
        composed_json += "\t\t\"game_name\":\""+MM.persist.server.gameName+"\",\n";
        composed_json += "\t\t\"game_version\":\""+MM.persist.server.gameVersion+"\",\n";
        composed_json += "\t\t\"command\":\"get_scores\",\n";
        composed_json +="\t\t\"options\":{\n";
        composed_json += "\t\t\t\"type\":\""+tour+"\",\n";
        composed_json += "\t\t\t\"list_limit\":\""+suck_limit+"\",\n";
        composed_json += "\t\t\t\"user_id\":\""+MM.persist.savefile.PLAYER_ID+"\",\n";
        composed_json += "\t\t\t\"for_day\":\""+MM.persist.server.server_dateTime.Day+"\",\n";
        composed_json += "\t\t\t\"for_month\":\""+MM.persist.server.server_dateTime.Month+"\",\n";
        composed_json += "\t\t\t\"finale_month\":\""+prevMonth+"\",\n";
        composed_json += "\t\t\t\"with_id\":\"false\",\n";
        composed_json += "\t\t\t\"with_date\":\"false\"\n";

        composed_json +="\t\t}\n";
        composed_json +="\t}\n";

        composed_json +="}";





        return  composed_json;

    }



    //SECTION //NETWORK STUFF
    public virtual IEnumerator CheckInitialLeaderboards() {

        string json = ComposeLCD_boardScore_JSON();
        string key = MM.persist.server.serverKEY;
        // The server key is masked as *** before logging; the IsNullOrEmpty check is needed
        // because string.Replace throws on an empty search string.
        Dbg("returned composed JSON: "+(string.IsNullOrEmpty(key) ? json : json.Replace(key, "***")));

        WWWForm form  = new WWWForm();
        form.AddField("UNITY_json", json);

        string check_scores_path = MM.persist.server.GetMePath("get_scores");
        // The endpoint is serverURL followed by whatever path GetMePath returns for get_scores.
        string URL_CheckScores = MM.persist.server.serverURL + check_scores_path;
        WWW w = new WWW(URL_CheckScores, form);
        yield return w;

        // Any transport error falls back to the offline board, the same as when the server is
        // flagged offline.
        if (w.error != null) {
            Dbg("ERROR received: "+w.error);
            SetBoardForOffline();
        } else {
            Dbg("SCORE LIST received: \n"+w.text);
            // The reply text is parsed by MM.prase and passed straight to the LCD display.
            _leaderboard_data leaderboard_data = MM.prase.DecomposeINITLeaderboard_JSON(w.text);

            lcd_leaderboard.SetNEW_advancedScores(leaderboard_data);
        }

    }



    //SECTION //DEBUG

    public virtual void Dbg(string msg) {
        
        // Messages are prefixed with the GameObject name and [scoreCheck].
        if(debug)
            Debug.Log(gameObject.name+".[scoreCheck] "+msg);
    }
}
