/*
 * Sends one score to the server. WriteScore formats the value, builds the request JSON with
 * AssembleMeJSON and posts it as the UNITY_json form field to the set_scores path. It then only
 * logs the reply or error. The request's command and type come from the current level's dvorana
 * and gamemode.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] //prijavice se u Unityu kao zasebna klasa
public class scoreWriter : MonoBehaviour {
    //SECTION //PREDREKE

    //OBJECT REFERENCING
    public gamemaster GM;    //centeral node

    //SECTION //PUB FUNCTIONS

    public virtual IEnumerator WriteScore(float score_value) {

        
        // F1 keeps one decimal place: 12.34f becomes "12.3".
        string score = score_value.ToString("F1");

        Debug.Log("trying to write score "+score);

        string json = AssembleMeJSON(score);

        string key = GM.persist.server.serverKEY;
        // Same key masking as in the leaderboard request; Replace would throw on an empty key.
        Debug.Log(""+(string.IsNullOrEmpty(key) ? json : json.Replace(key, "***")));
        WWWForm form  = new WWWForm();
        form.AddField("UNITY_json", json);

        string postScorePath = GM.persist.server.GetMePath("set_scores");
        string URL_postScore = GM.persist.server.serverURL + postScorePath;
        WWW w = new WWW(URL_postScore, form);
        yield return w;

        if (w.error != null) {
            ServerFailedConnection(w.error);
        } else {
            ServerReturnedMessage(w.text);
        }
    }
    //SECTION //NETWORK FUNCTIONS

    public virtual void ServerFailedConnection(string msg) {
        Debug.Log("server connection could not be estabilished");
        Debug.Log(msg);
    }


    public virtual void ServerReturnedMessage(string msg) {
        Debug.Log("server says: "+msg);
    }

    //SECTION //CUSTOM FUNCTIONS

    public virtual string AssembleMeJSON(string score) {
       
        base_server bse = GM.persist.server;

        int current_month = 0;

        // In finale mode the month is the one GetPreviousMonth returns; in any other mode it is
        // the server's current month.
        if(GM.persist.level.gamemode == "finale")
        {
            current_month = bse.GetPreviousMonth();
        }
        else {
            current_month = bse.server_dateTime.Month;
        }
        string composed_json = "{\n";
        composed_json +="\t\"SERVER\":{\n";
        composed_json += "\t\t\"hash\":\""+bse.serverKEY+"\",\n";
        composed_json += "\t\t\"game_name\":\""+bse.gameName+"\",\n";
        composed_json += "\t\t\"game_version\":\""+bse.gameVersion+"\",\n";
        composed_json += "\t\t\"command\":\""+GM.persist.level.dvorana+"\",\n";
        composed_json +="\t\t\"options\":{\n";
        composed_json += "\t\t\t\"type\":\""+GM.persist.level.gamemode+"\",\n";
        composed_json += "\t\t\t\"user_id\":\""+GM.persist.savefile.PLAYER_ID+"\",\n";
        composed_json += "\t\t\t\"score\":\""+score+"\",\n";
        composed_json += "\t\t\t\"month\":\""+current_month+"\"\n";

        composed_json +="\t\t}\n";
        composed_json +="\t}\n";

        composed_json +="}";

        return  composed_json;

    }
}
