/*
 * Reads "index_table", whose rows give each ranking category an id and a name. For each category
 * it reads the top-level JSON array named by that id into a list of ranking entries. Unlike
 * saveziInfo, the first row of each array is data as well. An error in the index table is caught
 * in GoParseJSON and stops all remaining categories, while an error in a single ranking row skips
 * only that row.
 */
using UnityEngine;
 
using LitJson;
using System.Collections.Generic;

[System.Serializable()]
public class worldrank_info_categorie {
	public string name;
	public string alias;
	/// <summary>
	/// Holds the rows read by PopulateRANKS, in the order they appear in the category's table.
	/// </summary>
	public List<worldrank_infos> rank;

	public worldrank_info_categorie() {
		rank = new List<worldrank_infos>();
	}
}

[System.Serializable()]
public class worldrankInfo : MonoBehaviour {

	public TextAsset JSONdatafile;
	public List<worldrank_info_categorie> CA;

	public int observing_rank = 0;
	public bool parsed_success = false;
	public bool show_parse_options = true;

	public worldrankInfo() {
		CA = new List<worldrank_info_categorie>();
		show_parse_options = true;
	}

	public virtual void Start() {
		GoParseJSON();
	}
	
	public virtual void GoParseJSON() {	
		
		if(JSONdatafile != null) {
			
			try {
				JsonData ob = JsonMapper.ToObject(JSONdatafile.text);
				GetSetCategories(ob);
				
			} catch(System.Exception e) {
				Debug.LogError("Data error: could not parse data as json. "+ e);
			}
		} else {
			Debug.Log("try add some file first dude!");
		}
	}

	public virtual void GetSetCategories(JsonData ss) {
		int cells = ss["index_table"][0].Count -1;
		// The full count is used because this table has no header row to skip.
		int rows = ss["index_table"].Count;
		Debug.Log("index_table:READ= found : "+cells+" cells and "+rows+" rows");

		CA = new List<worldrank_info_categorie>();
		for(int i=0; i<rows; i++) {
			CA.Add(new worldrank_info_categorie());
			CA[i] = new worldrank_info_categorie();
			// The id becomes the alias and is also the key of the JSON array that holds this
			// category's rankings.
			CA[i].alias = ss["index_table"][i]["id"].ToString();
			CA[i].name = ss["index_table"][i]["name"].ToString();

			PopulateRANKS(i, CA[i].alias, ss);
		}

		parsed_success = true;
		show_parse_options = false;
	}

	public virtual void PopulateRANKS(int cat, string table_name, JsonData ss) {
		observing_rank=0;
		int cells = ss[table_name][0].Count -1;
		int rows = ss[table_name].Count;
		Debug.Log(table_name+":READ=found : "+cells+" cells and "+rows+" rows");

		CA[cat].rank = new List<worldrank_infos>();

		for(int i=0; i<rows; i++) {
			// Add runs before the fields are read, so a failed row stays in the list with partial
			// fields and later indices stay aligned with the JSON rows.
			try {
				CA[cat].rank.Add(new worldrank_infos());			
				CA[cat].rank[i].NAME = ss[table_name][i]["name"].ToString();
				CA[cat].rank[i].RANK = ss[table_name][i]["rank"].ToString();
				// Rating and year of birth are read as text and converted to integers.
				CA[cat].rank[i].RATING = UnityScript.Lang.UnityBuiltins.parseInt(ss[table_name][i]["rating"].ToString());
				CA[cat].rank[i].NATION = ss[table_name][i]["nation"].ToString();
				CA[cat].rank[i].BIRTHYEAR = UnityScript.Lang.UnityBuiltins.parseInt(ss[table_name][i]["yearofbirth"].ToString());
			} catch {
				Debug.LogError("Error parsing ISSF rankings from JSON at item at catalog "+cat+", index "+i+" in table "+table_name);
			}
		}
		
	}
}
