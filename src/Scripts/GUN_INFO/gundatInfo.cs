using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

[Serializable]
public class gundatInfo : MonoBehaviour  {
       public TextAsset JSONdatafile;
       public List<gun_dat> GUNS;
       public int observing_gun;
       public bool parsed_success;
       public bool show_parse_options;
       public price_tiers pricetier;
 
	   public gundatInfo() {
		       GUNS = new List<gun_dat>();
		       // Stays true until PopulateGUNSTATS completes.
		       show_parse_options = true; //trick
		       pricetier = new price_tiers();
	   }
 
	   public virtual void Start() {
		   GoParseJSON();
	   }
 
	   public virtual void GoParseJSON() {
		   if (JSONdatafile != null) {
			   try {
				   JsonData js = JsonMapper.ToObject(JSONdatafile.text);
				   PopulateGUNSTATS(js);
			   }
			   catch (Exception) {
				   Debug.LogError("Data error: could not parse data as json.");
			   }
		   }
		   else {
			   Debug.Log("try add some file first dude!");
		   }
	   }
 
	   public virtual void PopulateGUNSTATS(JsonData js) {
		   observing_gun = 0;
		   // Same layout as the flag data: array element 0 of "GUNDAT" is a header row and is
		   // skipped. cells is used only for the log.
		   int cells = js["GUNDAT"][0].Count - 1;
		   int rows = js["GUNDAT"].Count - 1;
		   Debug.Log("found : " + cells + " cells and " + rows + " rows");
		   GUNS = new List<gun_dat>();
		   for (int f = 0; f < (rows + 1); f++) {
			   if (f != 0) {
				   int att = f - 1;
				   GUNS.Add(new gun_dat());
				   GUNS[att] = new gun_dat();
				   // Unlike flags, id comes from the JSON and can differ from the list index. Any
				   // parse failure throws, is caught in GoParseJSON and leaves GUNS partly filled.
				   GUNS[att].id = int.Parse(js["GUNDAT"][f]["id"].ToString());
				   GUNS[att].name = js["GUNDAT"][f]["name"].ToString();
				   GUNS[att].model = js["GUNDAT"][f]["model"].ToString();
				   GUNS[att].level = int.Parse(js["GUNDAT"][f]["level"].ToString());
				   GUNS[att].length = int.Parse(js["GUNDAT"][f]["length"].ToString());
				   // float.Parse uses the current culture to read the decimal separator.
				   GUNS[att].weight = float.Parse(js["GUNDAT"][f]["weight"].ToString());
				   GUNS[att].weblink = js["GUNDAT"][f]["weblink"].ToString();
				   GUNS[att].web_image = js["GUNDAT"][f]["image"].ToString();
				   // "tier1" maps to pricetier.tier[0] and "tier2" to tier[1]. Any other value
				   // gives a price of 0.
				   GUNS[att].price = SetPriceByTier(js["GUNDAT"][f]["price"].ToString());
				   GUNS[att].level_name = GetLevelNameFromLevel_INT(GUNS[att].level);
				   Debug.Log("GUN : " + GUNS[att].model + " entered into List with " + GUNS[att].length + " length");
			   }
			   else {
				   Debug.Log("we skip zero input!");
			   }
		   }

		   parsed_success = true;
		   show_parse_options = false;
	   }

       /// <summary>
       /// Recomputes level_name from level for every gun, for example after levels were changed.
       /// </summary>
       public virtual void Refresh() {
              for (int i = 0; i < GUNS.Count; i++) {
                     //refresh levelnames here after loading them
                     GUNS[i].level_name = GetLevelNameFromLevel_INT(GUNS[i].level);
              }
       }
 
	   public virtual float SetPriceByTier(string tir) {
		   var fr = 0.0f;
		   switch (tir) {
		   case "tier1":
			   fr = pricetier.tier[0];
			   break;
		   case "tier2":
			   fr = pricetier.tier[1];
			   break;
		   default:
			   Debug.Log("ERROR: unknown tier input for price");
			   break;
		   }
		   return fr;
	   }

       /// <summary>
       /// Levels 1 to 4 have names. Any other value returns null.
       /// </summary>
       public virtual string GetLevelNameFromLevel_INT(int i) {
              string level_name = null;
              switch (i) {
              case 1:
                     level_name = "Beginner";
                     break;
              case 2:
                     level_name = "Good";
                     break;
              case 3:
                     level_name = "Expert";
                     break;
              case 4:
                     level_name = "Master";
                     break;
              default :
                     Debug.Log("WARNING, wrong input LEVEL int mode");
                     break;
              }

              return level_name;
       }
}
