/*
 * Shows a two-column list of language buttons built from langset and applies the chosen language.
 * Start fills names once; OnGUI draws the list only while show_languages is true, and a click
 * saves the choice and hides the list again.
 */
using UnityEngine;
using System;

[Serializable]
[ExecuteInEditMode()]
public class SWC_LangGUI : MonoBehaviour {
			
       public SWC_LangSet       langset;
	   public string[]          names;
       public GUISkin           skins;
	   public bool              show_languages;

	   public float             fontsize = 0.09f;

	public virtual void Start () {
		names = langset.GenerateLanguageNames ();
	}

	public virtual void OnGUI(){
		GUI.skin = skins;
		if(show_languages == true){ 
		DrawMeSomeGUI();
		}
	}

	public virtual void DrawMeSomeGUI(){

			// Rows per column, rounded up: 5 languages give 3 rows, so 3 go left and 2 go right.
			int MaxWrap    = (langset.lang_json.Length + 1) / 2;
			// Integer division happens before the float store, so 1080 / 3 gives 360 pixels per
			// row.
			float height_p = Screen.height / MaxWrap;
			int middle     = (int) (Screen.width / 2);

			// At 1080 pixels high, 0.09 gives a label size of 97.
			int font_sizep = (int) (fontsize * Screen.height);

			for(int l = 0; l < names.Length; l++){
			    string name_to_b = "<size=" + font_sizep + ">" + names[l] + "</size>";
				if(l < MaxWrap){
				if(GUI.Button(new Rect(10, height_p*l, middle - 10, height_p), name_to_b  )){ SetNsaveLanguage(l); }
				} else {
				// Right-column rows restart at the top, so index 3 draws at row 0.
				if(GUI.Button(new Rect(middle, height_p * (l -MaxWrap), middle - 10, height_p), name_to_b)){
				SetNsaveLanguage(l);
				}
				}
			}

	}

	public virtual void SetNsaveLanguage(int id){
		langset.lang_int = id;
		langset.SetSaveChoosenLanguage(id);
		langset.SetLanguagesInMenu ();
		// Hides the list until something sets show_languages again.
		show_languages = false;

	}

}
