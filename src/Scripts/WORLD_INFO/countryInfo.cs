/*
 * Parses the CONTINENTS array of a JSON text asset at Start into earth. Element 0 gives each
 * continent's display name under fixed keys, and later elements list country names per continent.
 * RetrieveContinentCountries fills one continent at a time and numbers countries with a running
 * count shared by all continents.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

[Serializable]
public class countryInfo : MonoBehaviour  {
	   public TextAsset JSONdatafile;
	   public world_info earth;
	   public int earth_countries;
	   public bool parsed_success;
	   public int observing_continent;
	   public bool show_parse_options;
 
	   public countryInfo() {
	   }
 
	   public virtual void Start() {
		   GoParseJSON();
	   }

	   public virtual void GoParseJSON() {
		   if (JSONdatafile != null) {
			   try {
				   JsonData jss = JsonMapper.ToObject(JSONdatafile.text);
				   PopulateEARTH(jss);
			   }
			   catch (Exception) {
				   Debug.LogError("Data error: could not parse data as json.");
			   }
		   }
		   else {
			   Debug.Log("try add some file first dude!");
		   }
	   }
 
	   public virtual void PopulateEARTH(JsonData js) {
		   observing_continent = 0;
		   earth_countries = 0;

		   // Key order fixes continent indices; the loop takes as many keys from the start of this
		   // array as the header has keys minus one.
		   string[] cont = new[]{"africa", "asia", "europe", "northamerica", "southamerica", "oceania"};
		   int cells = js["CONTINENTS"][0].Count - 1;
		   int rows = js["CONTINENTS"].Count - 1;

		   earth = new world_info();
		   earth.continents = cells;
		   Debug.Log("Data Successfully Retrieved! continents: " + cells + " with: " + rows + " rows");

		   for (int f = 0; f < cells; f++) {
			   earth.continent.Add(new continent_info());
			   earth.continent[f] = new continent_info();
			   earth.continent[f].name = js["CONTINENTS"][0][cont[f]].ToString();
			   RetrieveContinentCountries(f, cont[f], js);
			   Debug.Log("continent : " + earth.continent[f].name + " entered into List with " + earth.continent[f].countries + " country entries");
		   }
		   Debug.Log("FINISHED with total of: " + earth_countries + " countries on " + cells + " continents");
		   parsed_success = true;
		   show_parse_options = false;
	   }
 
	   /// <summary>
	   /// Row 0, the header, is skipped, as is any row whose cell for this continent is empty or a
	   /// single space.
	   /// </summary>
	   public virtual void RetrieveContinentCountries(int id, string cont, JsonData js) {
		   Debug.Log(">>> retrieving countries for " + cont + " continent");
		   int rows = js["CONTINENTS"].Count - 1;
		   int att = 0;

		   for (int e = 0; e < rows; e++) {
			   string t = js["CONTINENTS"][e][cont].ToString();
			   if (t == string.Empty || t == " ") {
				   continue;
			   }

			   if (e != 0) {
				   att++;
				   // earth_countries is a running id across continents, starting at 1: if africa
				   // gets 3 countries, the first asian one gets id 4.
				   earth_countries = earth_countries + 1;
				   earth.continent[id].country.Add(new country_info());
				   earth.continent[id].country[att - 1] = new country_info();
				   earth.continent[id].country[att - 1].name = t;
				   earth.continent[id].country[att - 1].id = earth_countries;
				   Debug.Log("     [ " + t + " ] added ... ");
			   }
		   }

		   // Counts only the entries added, with blanks excluded.
		   earth.continent[id].countries = att;
	   }
}
