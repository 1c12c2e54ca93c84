/*
 * Parses the assigned JSON text asset at Start. Each row of its "SAVEZI" array after the first
 * becomes a savezi_info entry with a running id. A missing file is only logged. Any error while
 * reading is caught and logged with one message and leaves parsed_success false, because the flags
 * are set only after every row is read.
 */
using UnityEngine;
 
using LitJson;
using System.Collections.Generic;

[System.Serializable()]
public class saveziInfo : MonoBehaviour {

	public TextAsset JSONdatafile;
	public List<savezi_info> SAVEZI;

	public int observing_gun = 0;
	public bool parsed_success = false;
	public bool show_parse_options = true;

	public saveziInfo() {
		SAVEZI = new List<savezi_info>();
		show_parse_options = true;
	}
	
	public virtual void Start() {
		GoParseJSON();
	}
	
	public virtual void GoParseJSON() {	

		if(JSONdatafile != null) {
			
			try {
				JsonData ob = JsonMapper.ToObject(JSONdatafile.text);
				PopulateSAVEZI(ob);
				
			} catch {
				Debug.LogError("Data error: could not parse data as json.");
			}
		} else {
			Debug.Log("try add some file first dude!");
		}
	}
	
	public virtual void PopulateSAVEZI(JsonData ss) {
		observing_gun=0;
		// The cell count is only logged; the row count drives the loop.
		int cells = ss["SAVEZI"][0].Count -1;
		int rows = ss["SAVEZI"].Count -1;
		Debug.Log("found : "+cells+" cells and "+rows+" rows");
		
		
		SAVEZI = new List<savezi_info>();
		
		for(int i=0; i<rows+1; i++) {
			// Row 0 is skipped, so 4 rows give 3 entries with ids 0 to 2.
			if(i != 0) {
				int index = i-1;
				
				SAVEZI.Add(new savezi_info());			
				SAVEZI[index] = new savezi_info();
				
				SAVEZI[index].id = index; 
				
				SAVEZI[index].title = ss["SAVEZI"][i]["title"].ToString();
				SAVEZI[index].alias = ss["SAVEZI"][i]["alias"].ToString();
				SAVEZI[index].tip = ss["SAVEZI"][i]["type"].ToString();
				SAVEZI[index].link = ss["SAVEZI"][i]["link"].ToString();
				// The isurl field is read as text and converted to an integer.
				SAVEZI[index].isurl = UnityScript.Lang.UnityBuiltins.parseInt(ss["SAVEZI"][i]["isurl"].ToString());
				
				Debug.Log ("SAVEZ : [ "+SAVEZI[index].title+" ] entered into List with [ "+SAVEZI[index].alias+" ] alias");
				
			}
		}
		parsed_success = true;
		show_parse_options = false;
		
	}
}
