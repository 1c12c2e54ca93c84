/*
 * Loads country flag entries from a JSON text asset at Start. GoParseJSON parses the text,
 * PopulateFLAGCODES fills FLAGS from the FLAGCODES array, and LoadTexturesIntoClass then loads one
 * mid-size texture per code from Resources. The lookup methods search FLAGS by name or code and
 * pass the match to profileEditorTable.ProcessTextureAndCode, so they find nothing before parsing
 * has run. GetMeHiresFlag loads a larger texture by name on demand.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// id is the entry's position in FLAGS; has_texture tells whether texture loaded.
/// </summary>
[Serializable]
public class flagcode {
       public int id;
       public string code;
       public string name;
       public bool has_texture;
       public Texture2D texture;
}

[Serializable]
public class flagcodesInfo : MonoBehaviour  {
       public TextAsset JSONdatafile;
       public List<flagcode> FLAGS;
       public int observing_gun;
       public bool parsed_success;
       public bool show_parse_options;
       public string flag_texturepath;
       /// <summary>
       /// Private, so the inspector cannot change the hi-res folder.
       /// </summary>
       string flag_hirespath;

       /// <summary>
       /// show_parse_options starts true and turns false after a successful parse.
       /// </summary>
       public flagcodesInfo() {
              FLAGS = new List<flagcode>();
              show_parse_options = true; //trick
              flag_texturepath = "flags/mid/";
              flag_hirespath = "flags/hires/";
       }

       public virtual void Start() {
              GoParseJSON();
       }

       /// <summary>
       /// The catch also wraps PopulateFLAGCODES, so a failure partway leaves FLAGS with the
       /// entries added so far and parsed_success unset.
       /// </summary>
       public virtual void GoParseJSON() {
              if (JSONdatafile != null) {
                     try {
                            JsonData jss = JsonMapper.ToObject(JSONdatafile.text);
                            PopulateFLAGCODES(jss);
                     }
                     catch (Exception) {
                            Debug.LogError("Data error: could not parse data as json.");
                     }
              }
              else {
                     Debug.Log("try add some file first dude!");
              }
       }

       public virtual void PopulateFLAGCODES(JsonData js) {
              observing_gun = 0;
              // Only logged; the loop uses rows. Element 0 is a header row and is skipped, so 4
              // elements yield 3 flags with ids 0..2.
              int cells = js["FLAGCODES"][0].Count - 1;
              int rows = js["FLAGCODES"].Count - 1;
              Debug.Log("found : " + cells + " cells and " + rows + " rows");
              FLAGS = new List<flagcode>();
              for (int f = 0; f < (rows + 1); f++) {
                     if (f != 0) {
                            int att = f - 1;
                            FLAGS.Add(new flagcode());
                            // att is always the index just appended, so this replaces that entry.
                            FLAGS[att] = new flagcode();
                            FLAGS[att].code = js["FLAGCODES"][f]["code"].ToString();
                            FLAGS[att].name = js["FLAGCODES"][f]["propername"].ToString();
                            FLAGS[att].id = att;
                            Debug.Log("FLAG : " + FLAGS[att].name + " entered into List with " + FLAGS[att].code + " code");
                     }
                     else {
                            //exlude saving first cells (key names)
                     }
              }
              parsed_success = true;
              show_parse_options = false;
              LoadTexturesIntoClass();
       }

       public virtual void LoadTexturesIntoClass() {
              // Reset here, overriding any inspector value for the mid-size folder.
              flag_texturepath = "flags/mid/";
              for (int u = 0; u < FLAGS.Count; u++) {
                     try {
                            // Codes are lowercased for the path, so code "AB" loads
                            // "flags/mid/ab". A missing resource leaves texture null and
                            // has_texture false.
                            string fcode = FLAGS[u].code.ToLower();
                            string fp = flag_texturepath + "" + fcode;
                            FLAGS[u].texture = (Texture2D) Resources.Load(fp, typeof (Texture2D));
                            if (FLAGS[u].texture != null) {
                                   FLAGS[u].has_texture = true;
                            }
                            else {
                                   FLAGS[u].has_texture = false;
                                   Debug.Log("<color=red><b>ERROR!!!</b></color> missing texture FOR: " + FLAGS[u].name + "  [" + FLAGS[u].code + "]");
                                   Debug.Log("" + fp);
                            }
                     }
                     catch (Exception d) {
                            // The try is per flag, so one failing entry, such as a null code, does
                            // not stop the others.
                            Debug.Log("ERROR happened: " + d);
                     }
              }
       }

       /// <summary>
       /// The loop does not break, so with duplicate names the last match is used. If nothing
       /// matches, only a log line is written and pet is not called.
       /// </summary>
       public virtual void GetMeTexturesAndCodes(profileEditorTable pet, string fname) {
              int flag_id = 0;
              bool found = false;
              for (int l = 0; l < FLAGS.Count; l++) {
                     if (FLAGS[l].name == fname) {
                            found = true;
                            flag_id = l;
                     }
              }

              if (!found) {
                     Debug.Log("GMTAC - sowwy this flagcode not found for: (" + fname + ")");
              }
              else {
                     pet.ProcessTextureAndCode(FLAGS[flag_id].code, FLAGS[flag_id].texture);
              }
       }

       public virtual Texture2D GetMeHiresFlag(string nme) {
              // nme is used as given, with no lowercasing, so its case must match the resource
              // name.
              string fp = flag_hirespath + nme;
              return (Texture2D)Resources.Load(fp, typeof (Texture2D));
       }

       /// <summary>
       /// Works like the name lookup but matches code exactly, case included.
       /// </summary>
       public virtual void GetMeTexturesFromCodes(profileEditorTable pet, string fcode) {
              int flag_id = 0;
              bool found = false;
              for (int l = 0; l < FLAGS.Count; l++) {
                     if (FLAGS[l].code == fcode) {
                            found = true;
                            flag_id = l;
                     }
              }

              if (!found) {
                     Debug.Log("GMTFC - sowwy this flagcode not found for: " + fcode);
              }
              else {
                     pet.ProcessTextureAndCode(FLAGS[flag_id].code, FLAGS[flag_id].texture);
              }
       }
}
