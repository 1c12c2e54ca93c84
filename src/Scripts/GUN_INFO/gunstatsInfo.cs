/*
 * Reads gun statistics from the GUNSTATS array of a JSON text asset at Start and rebuilds GUNS
 * with one gun_stats per entry after the first. parsed_success and show_parse_options change only
 * after the whole array is read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

[Serializable]
public class gunstatsInfo : MonoBehaviour {
       public TextAsset JSONdatafile;
       public List<gun_stats> GUNS;
       public int observing_gun;
       public bool parsed_success;
       public bool show_parse_options;

       public gunstatsInfo() {
              GUNS = new List<gun_stats>();
              show_parse_options = true; //trick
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
                     catch (Exception exc) {
                            // Exceptions from PopulateGUNSTATS land here too, so a bad value stops
                            // the fill and leaves GUNS with only the guns read before it.
                            Debug.LogError("Data error: could not parse data as json. " + exc);
                     }
              }
              else {
                     Debug.Log("try add some file first dude!");
              }
       }

       public virtual void PopulateGUNSTATS(JsonData js) {
              observing_gun = 0;
              // Only logged. Element 0 holds key names and is skipped, so 5 elements give guns at
              // indices 0..3.
              int cells = js["GUNSTATS"][0].Count - 1;
              int rows = js["GUNSTATS"].Count - 1;
              Debug.Log("found : " + cells + " cells and " + rows + " rows");
              GUNS = new List<gun_stats>();
              for (int f = 0; f < (rows + 1); f++) {
                     if (f != 0) {
                            int att = f - 1;
                            GUNS.Add(new gun_stats());
                            // att equals the index just appended, so this replaces that entry.
                            GUNS[att] = new gun_stats();
                            // Fields are read as text and parsed, so a non-numeric value throws
                            // and ends the fill.
                            GUNS[att].id = int.Parse(js["GUNSTATS"][f]["id"].ToString());
                            GUNS[att].level = int.Parse(js["GUNSTATS"][f]["level"].ToString());
                            GUNS[att].length = int.Parse(js["GUNSTATS"][f]["length"].ToString());
                            GUNS[att].weight = float.Parse(js["GUNSTATS"][f]["weight"].ToString());
                            GUNS[att].precission = float.Parse(js["GUNSTATS"][f]["precission"].ToString());
                            GUNS[att].handling = float.Parse(js["GUNSTATS"][f]["handling"].ToString());
                            GUNS[att].model = js["GUNSTATS"][f]["model"].ToString();
                            Debug.Log("GUN : " + GUNS[att].model + " entered into List with " + GUNS[att].length + " length");
                     }
                     else {
                            //exlude saving first cells (key names)
                     }
              }

              parsed_success = true;
              show_parse_options = false;
       }
}
