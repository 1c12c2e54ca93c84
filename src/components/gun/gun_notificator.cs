/*
 * Runs the first-gun notice in the gun shop. After AssignPersistence supplies the save data, it
 * waits a frame and checks whether a first gun was chosen. If not, it arms the LEVEL_1 animation;
 * if so, it sorts the initial guns and deactivates itself. CHECK_NOTIFICATIONS plays the armed
 * animation until Set_Level_ONE or its tutorial variant marks it played. The Set_Level methods
 * fill three text meshes from subtitle templates in which the digit 1 is replaced by a level.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class gun_notificator : MonoBehaviour {
	
	public gunMenu gm;
	public Animator anim;
	public persistence persist;
	public int availabilityLEVEL;
	
	public bool hasChoosen;
	
	public bool does_animate_on_show;
	public string show_animation_level;
	
	public TextMesh titleInfo;
	public TextMesh textInfo;
	public TextMesh infoInfo;
	
	public bool has_already_played_out;
	public MeshRenderer[] objects_to_hide;
	public SpriteRenderer gun_preview_sprite;
	
	//==================subtitles
	public string title_text_sub;
	public string description_sub;
	public string sub_description;
	public string availability_sub;
	public string you_got_sub;
	public string model_sub;
	public string post_choose_sub;
	
	//== DEBUG
	public bool debug;
	
	public gun_notificator(){
		debug = true;
	}
	
	/// <summary>
	/// Persistence must arrive here before CheckAndSetNotificators reads savefile; the end-of-frame
	/// wait delays that read by one frame.
	/// </summary>
	public virtual IEnumerator AssignPersistence(persistence per){
		persist = per;
		this.Dbg("gun_notificator table has now persistence assigned");
		yield return new WaitForEndOfFrame();
		CheckAndSetNotificators();
	}
	
	public virtual void PressedButton(string which){
		// A press picks a random first gun only while no gun card is out.
		if(!gm.guncard_is_out){
			gm.ChooseRandomFirstGun();
		}
	}
	
	//========== CHECK GUN NOTIFICATIONS
	public virtual void CheckAndSetNotificators(){
		availabilityLEVEL = persist.savefile.PLAYER_LEVEL;
		
		// Any value other than 1 counts as not chosen.
		if(persist.savefile.HAS_CHOOSEN_GUN == 1){
			hasChoosen = true;
		} else {
			hasChoosen = false;
		}
		
		if(!hasChoosen){
			this.Dbg("gun not choosen yet .. we are setting up notificator to notify us nex time we visit gunshop");
			does_animate_on_show = true;
			show_animation_level = "LEVEL_1";
			// This level, 0 here or 1 below, is what CHECK_NOTIFICATIONS later passes to
			// SetGunsZoomForLevel.
			availabilityLEVEL = 0;
		} else {
			this.Dbg("we have already choosen our first gun so nothing to do here... moving along...");
			does_animate_on_show = false;
			availabilityLEVEL = 1;
			gm.SortInitialGuns_OnLevelLoad();
			this.gameObject.SetActive(false);
		}
	}
	
	public virtual void CHECK_NOTIFICATIONS(){
		

		if(has_already_played_out){
			this.Dbg("animation has played already, no need twice bro");
		} else {
			this.Dbg("checking gun notifications....");
			gm.SetGunsZoomForLevel(availabilityLEVEL);
		
			if(does_animate_on_show){
				this.Dbg("we should animate and play: "+show_animation_level);
				anim.SetTrigger(show_animation_level);
			}
		}
	}
	
	public virtual void Set_Preview_Random(int gun){
		// gun indexes both GI.GUNS and gunPositions, so those two lists must line up; the preview
		// copies the sprite from that position.
		titleInfo.text = you_got_sub+": "+gm.GI.GUNS[gun].name;
		textInfo.text = model_sub+": "+gm.GI.GUNS[gun].model;
		SpriteRenderer spr = (SpriteRenderer)gm.gunPositions[gun].gun_sprite.GetComponent(typeof(SpriteRenderer));
		gun_preview_sprite.sprite = spr.sprite;
		gun_preview_sprite.enabled = true;
		infoInfo.text = GetMeAvailibilityInfo(1);
	}
	
	public virtual void Set_Level_ONE(){
		titleInfo.text = GetMeTitleForLevel(1);
		textInfo.text = GetMeTextForLevel(1);
		infoInfo.text = GetMeAvailibilityInfo(1);
		has_already_played_out = true;
	}
	
	public virtual void Set_Level_ONE_tutorial(){
		titleInfo.text = string.Empty;
		textInfo.text = string.Empty+post_choose_sub;
		infoInfo.text = GetMeAvailibilityInfo(1);
		has_already_played_out = true;
	}
	
	public virtual void Set_Level_ONE_off(){
		titleInfo.text = string.Empty;
		textInfo.text = string.Empty;
		infoInfo.text = string.Empty;
		gun_preview_sprite.enabled = false;
		gm.SortInitialGuns();
	}
	
	public virtual void Set_Level_TWO(){
		
	}
	
	public virtual void Set_Level_TRE(){
		
	}
	
	public virtual void Set_Level_FOR(){
		
	}
	
	public virtual string GetMeAvailibilityInfo(int lvl){
		string str = string.Empty;
		// Splits at each '1' and inserts the level between the first two pieces, e.g. "Level 1
		// open" with lvl 3 gives "Level 3 open". The template must contain a '1', and text after a
		// second '1' is dropped.
		string[] ste = availability_sub.Split("1"[0]);
		
		str = ste[0]+lvl+(ste[1]);
		
		return str;
	}
	
	public virtual string GetMeTitleForLevel(int lvl){
		string str = string.Empty;
		bool doCalc = false;
		// Levels 1 to 4 get a title; any other level returns an empty string.
		switch(lvl){
			case 1:
			doCalc = true;
			break;
			case 2:
			doCalc = true;
			break;
			case 3:
			doCalc = true;
			break;
			case 4:
			doCalc = true;
			break;
		}
		
		if(doCalc){
			string[] ste = title_text_sub.Split("1"[0]);
			Debug.Log("text splitan");
			str = ste[0]+lvl+(ste[1]);
		}
		
		return str;
	}
	
	public virtual string GetMeTextForLevel(int lvl){
		string str = string.Empty;
		bool doCalc = false;
		switch(lvl){
			case 1:
				// Level 1 uses the plain description; levels 2 to 4 use the numbered template.
				str = description_sub;
			break;
			case 2:
				doCalc = true;
			break;
			case 3:
				doCalc = true;
			break;
			case 4:
				doCalc = true;
			break;
		}
		
		if(doCalc){
			string[] ste = sub_description.Split("1"[0]);
			Debug.Log("text splitan");
			str = ste[0]+lvl+(ste[1]);
		}
	
		return str;
	}
	
	public virtual void HideTexts(){
		// Only the renderers are toggled; the objects stay active.
		for(int i = 0; i < objects_to_hide.Length;i++){
			objects_to_hide[i].enabled = false;
		}
	}
	
	public virtual void ShowTexts(){
		for(int i = 0; i < objects_to_hide.Length;i++){
			objects_to_hide[i].enabled = true;
		}
	}

	
	
	//=== debug
	
	public virtual void Dbg(string msg){
		if(debug){
			Debug.Log(this.gameObject.name+".[gun_notificator] "+msg);
		}
	}
}
