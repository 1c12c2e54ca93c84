/*
 * Slides a suit-colour editing panel along x between see_pos and no_see_pos. While the panel is
 * shown, it copies the colour picker's two hex values every frame, and it can write them to the
 * persistence save file when hiding. AssignPersistence starts SetFromSave, which loads the saved
 * colours into the picker and name labels. The moving flag blocks a second slide from starting
 * while one is in progress.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class suitColor : MonoBehaviour {
	
	public GameObject GUI_components;
	public float speed = 1f;
	public float see_pos;
	public float no_see_pos;
	/// <summary>
	/// shown records which end the panel last reached; moving is true while a slide is in progress
	/// and makes other slide requests no-ops.
	/// </summary>
	public bool shown;
	public bool moving;
	
	// this is the editor's edited suit color, player picks colors
	public bool update_color_changes;
	
	public persistence persist;
	
	/// <summary>
	/// Compared against the saved colours to decide whether loading or saving is needed.
	/// </summary>
	public string edited_value_A = "000000";
	public string edited_value_B = "000000";
	
	public colorpickerGUI cPickerGUI;
	public GameObject suitCam;
	
	public TextMesh playerName_mesh;
	public TextMesh playerCountry_m;

	public bool debug = true;
	// Use this for initialization
	public virtual void Start () {
	}
	
	/// <summary>
	/// Setting persistence immediately starts loading the saved colours.
	/// </summary>
	public virtual void AssignPersistence(persistence per){
			persist = per;
			Dbg("suit color has now persistence assigned");
			StartCoroutine(SetFromSave());
	}
	
	/// <summary>
	/// Hiding through this toggle passes false, so changes made in the picker are not saved.
	/// </summary>
	public virtual void ShowHideColorEdit(){
		if(shown){
			StartCoroutine(SetAndHide(false));
		}else{
			StartCoroutine(ShowGUI_components());
		}
	}
	
	
	public virtual IEnumerator SetFromSave(){
		// An empty colour list is replaced with two default hex colours before indexing.
		if(persist.savefile.PLAYER_COLORS.Length < 1){
			persist.savefile.PLAYER_COLORS = new string[]{"2E5FFF","FFBA27"};
		}
		
		// Applies the saved colours only when they differ from the current edited values. The suit
		// camera is enabled for 1.5 s to render the update.
		if(persist.savefile.PLAYER_COLORS[0] != edited_value_A || persist.savefile.PLAYER_COLORS[1] != edited_value_B){
			Dbg("loading and changing suit color");
			edited_value_A = persist.savefile.PLAYER_COLORS[0];
			edited_value_B = persist.savefile.PLAYER_COLORS[1];
			playerName_mesh.text = persist.savefile.PLAYER_NAME;
			playerCountry_m.text = persist.savefile.PLAYER_COUNTRY;
			
			Dbg("!!! Apply suit color after loading from prefs HERE");
			
			cPickerGUI.UpdateSuitColors(edited_value_A,edited_value_B);
			suitCam.SetActive(true);
			yield return new WaitForSeconds(1.5f);
			suitCam.SetActive(false);
		}else{
			Dbg("suit color not changed, no save needed!");
		}
	}
	
	// this preps gui and shows it
	public virtual void 	PrepareAndShow(){
		StartCoroutine(ShowGUI_components());
	}
	
	/// <summary>
	/// A slide takes 1/speed seconds; the picker, camera and per-frame colour copying are enabled
	/// only after the panel arrives.
	/// </summary>
	public virtual IEnumerator 	ShowGUI_components(){
		
		if(!moving){
			moving = true;
			float i = 0f;
			Vector3 from_pos = GUI_components.transform.position;
			Vector3 to_pos = GUI_components.transform.position;
			to_pos.x = see_pos;
			while(i< 1f){
				i = i + speed * Time.deltaTime;
				GUI_components.transform.position = Vector3.Lerp(from_pos,to_pos,i);
				yield return null;
			}
			shown = true;
			moving = false;
		
			cPickerGUI.gameObject.SetActive(true);
			suitCam.SetActive(true);
			update_color_changes = true;
		}
				
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(update_color_changes){
			
			
			SetRenderTextures_SUIT();
		}
	}
	
	public virtual void SetRenderTextures_SUIT(){
		edited_value_A = cPickerGUI.cHex_A;
		edited_value_B = cPickerGUI.cHex_B;
	}
	
	// we are actually saving in here
	public virtual void SaveSuitColors(){
		// Writes to disk only when a colour changed. Both branches store the colours; the
		// first-time branch also sets HAS_SET_SUIT to 1.
		if(persist.savefile.PLAYER_COLORS[0] != edited_value_A || persist.savefile.PLAYER_COLORS[1] != edited_value_B){
			
			Dbg("saving changed suit color");
			
			if(persist.savefile.HAS_SET_SUIT == 1){
				persist.savefile.PLAYER_COLORS[0] = edited_value_A;
				persist.savefile.PLAYER_COLORS[1] = edited_value_B;
				
			}else{
				Dbg("this is first time user has set his suit");
				persist.savefile.PLAYER_COLORS[0] = edited_value_A;
				persist.savefile.PLAYER_COLORS[1] = edited_value_B;
				persist.savefile.HAS_SET_SUIT = 1;
			}
			
			persist.savefile.SaveGAMESTUFF();
			
		}else{
			Dbg("suit color not changed, no save needed!");
		}
	}
	
	public virtual IEnumerator 	SetAndHide(bool save){
		
		
		if(!moving){
			moving = true;
			// The picker and camera are turned off before saving and sliding, so the values saved
			// are the last ones copied in Update.
			cPickerGUI.gameObject.SetActive(false);
			suitCam.SetActive(false);
			
			if(save){ 
				SaveSuitColors();
			}
			
			
			float i = 0f;
			Vector3 from_pos = GUI_components.transform.position;
			Vector3 to_pos = GUI_components.transform.position;
			to_pos.x = no_see_pos;
			while(i< 1f){
				i = i + speed * Time.deltaTime;
				GUI_components.transform.position = Vector3.Lerp(from_pos,to_pos,i);
				yield return null;
			}
			shown = false;
			moving = false;
		}
		
		// Runs outside the moving guard, so colour copying stops even when a slide was already in
		// progress.
		update_color_changes = false;
	}


	public virtual void Dbg(string msg){
		if(debug){
			UnityEngine.Debug.Log(this.gameObject.name+".[suitColor] "+msg);
		}
	}
}
