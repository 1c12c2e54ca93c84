/*
 * Draws an IMGUI purchase window while visible is true: a title bar, a feature list on the left,
 * an intro picture, and a bottom bar with pay and cancel buttons. Every Update, including in edit
 * mode, SetResolutionsStuff rebuilds the layout rectangles from the margin fields.
 * SwitchResolutions then reloads those fields from the resolutions preset chosen by screen height.
 * CaptureStats does the reverse, copying the current fields into the active preset. Pay hides the
 * window and activates shopObject; cancel only hides it.
 */
using UnityEngine;

/// <summary>
/// Holds one layout preset; its fields mirror the margin and font fields of buy_game_GUI.
/// </summary>
[System.Serializable]
public class resolution_version {
	public string nme;
	public float top_margin = 200;
	public float bottom_margin = 100;
	
	public float side_margin_division = 3f;
	public float side_margin_spacing = 3f;
	
	public int title_font_size = 33;
	public int sidebar_font_size = 17;
}


[System.Serializable]
[ExecuteInEditMode]
public class buy_game_GUI : MonoBehaviour {
	
	public GUISkin skins;
	
	public shopMonitor	shop;
	public GameObject   shopObject;
	public GameObject	UserManagement;
	
	public  float		top_margin = 200;
	public	float		bottom_margin = 100;
	
	public  float		side_margin_division = 3f;
	public  float		side_margin_spacing = 3f;
	
	public	int			title_font_size = 33;
	public	int			sidebar_font_size = 17;
	
	private	float		feature_size;
	private	Rect		pic_area;
	private	Rect		lst_area;
	private	Rect		top_area;
	private	Rect		bot_area;
	
	public  string 		title_text;
	public	string[]	features;
	public  Texture2D	intro_pic;
	public	string		cancel_button;
	public	string		pay_button;
	
	public int current_resolution;
	public resolution_version[] resolutions;
	public void Start() {
		SetResolutionsStuff();
	}
	
	public void Update() {
		SetResolutionsStuff();
	}
	
	public void SetResolutionsStuff() {
		// These rectangles use the margins from before SwitchResolutions runs below. After a
		// screen height change, the layout matches the new preset only from the next call.
		lst_area 	= new Rect(0, top_margin, Screen.width / side_margin_division, (Screen.height-(bottom_margin+top_margin)));
		pic_area 	= new Rect(Screen.width / side_margin_division, top_margin, (Screen.width / side_margin_division) * side_margin_division, (Screen.height-(bottom_margin+top_margin)));
		top_area 	= new Rect(0, 0, Screen.width, top_margin);
		bot_area 	= new Rect(0, Screen.height - bottom_margin, Screen.width, bottom_margin);
		
		// Rows share the list height evenly. With no features, feature_size keeps its old value
		// and the drawing loop does not run.
		if (features.Length > 0) {
			feature_size = lst_area.height / features.Length;
		}
		
		SwitchResolutions();
	}
	
	public bool visible;
	public void SwitchResolutions() {
		int res_id = 0;
		// Example: height 720 picks preset 2 and height 400 picks preset 0. resolutions must hold
		// at least four entries.
		if (Screen.height >= 800) {
			res_id = 3;
		}
		else if (Screen.height >= 600) {
			res_id = 2;
		}
		else if (Screen.height >= 480) {
			res_id = 1;
		}
		else {
			res_id = 0;
		}
		
		top_margin  		= resolutions[res_id].top_margin;
		bottom_margin  		= resolutions[res_id].bottom_margin;
		
		side_margin_division  = resolutions[res_id].side_margin_division; 
		side_margin_spacing	  = resolutions[res_id].side_margin_spacing;
		
		title_font_size  	= resolutions[res_id].title_font_size;
		sidebar_font_size 	= resolutions[res_id].sidebar_font_size;
		
		current_resolution	= res_id; 		
	}	
	
	public void OnGUI() {
		if (visible) {		
			ScreenGUI();
		}
	}
	
	public void ScreenGUI() {	
		GUI.skin = skins;
		GUI.Box(new Rect(top_area), "<size="+title_font_size+">"+title_text+"</size>", "Button");
		GUI.Box(new Rect(lst_area), "", "Button");
		GUI.Box(new Rect(pic_area), "", "Button");
		// The pay button is a square of side bot_area.height at the right edge, and cancel sits 5
		// px to its left. This box fills the remaining width.
		GUI.Box(new Rect(bot_area.x, bot_area.y, bot_area.width - (bot_area.height*2)-5, bot_area.height), "", "Button");
		GUI.Box(new Rect(0, bot_area.y, Screen.width, bot_area.height), "");
		
		if (GUI.Button(new Rect(Screen.width - bot_area.height, bot_area.y, bot_area.height, bot_area.height), "<size="+title_font_size+">"+pay_button+"</size>")) {
			GO_pay();
		}
		
		if (GUI.Button(new Rect(Screen.width - (bot_area.height*2)-5, bot_area.y, bot_area.height, bot_area.height), "<size="+title_font_size+">"+cancel_button+"</size>")) {
			GO_cancel();
		}
		
		GUI.Label(new Rect(pic_area), intro_pic);		
		for (int i = 0; i < features.Length; i++) {
			// Each row is inset by side_margin_spacing at top and bottom. For a list 500 high with
			// five features, row i starts at y + 100i + 3 and is 94 high.
			GUI.Box(new Rect(lst_area.x, lst_area.y + (feature_size*i)+side_margin_spacing, lst_area.width, feature_size - (side_margin_spacing*2)), "<size="+sidebar_font_size+">"+features[i]+"</size>", "leftButton");
		}
	}
	
	
	public void _showBuyGameWindow() {
		visible = true;
	}
	
	public void _hideBuyGameWindow() {
		visible = false;
	}
	
	
	public void GO_pay() {
		visible = false;
			
		shopObject.SetActive(true);
	}
	public void GO_cancel() {
		visible = false;
	}
	
	
	
	[ContextMenu("CaptureStats")]
	public void CaptureStats() {
		Debug.Log("capturing resolution stats");
		resolutions[current_resolution].top_margin 		= top_margin;
		resolutions[current_resolution].bottom_margin 	= bottom_margin;
		resolutions[current_resolution].side_margin_division 	= side_margin_division;
		resolutions[current_resolution].side_margin_spacing 	= side_margin_spacing;
		
		resolutions[current_resolution].title_font_size 		= title_font_size;
		resolutions[current_resolution].sidebar_font_size 		= sidebar_font_size;
	}
}
