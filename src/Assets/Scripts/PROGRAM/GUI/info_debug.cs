/*
 * info_console keeps every message it is given in a list and also appends it to one newline-joined
 * string. After each message it copies the newest messages onto a fixed row of TextMesh slots.
 * While shown is set, OnGUI draws the whole list in a scrolling box with two scroll buttons.
 * info_debug passes its DEBUG messages on to its console. info_purchases shows three purchase
 * markers as a green "[o]" when on or a red "[x]" when off, and starts with all three off.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable()]
public class consoleDISPLAY {
	public TextMesh console_display_icon;
	public TextMesh console_display_info;
}

[System.Serializable()]
public class info_console : MonoBehaviour {
	/// <summary>
	/// Every message ever added stays here and is never trimmed; the list feeds both the TextMesh
	/// slots and the height of the scroll content.
	/// </summary>
	public List<string> console_input = new List<string>();
	public consoleDISPLAY [] console_display;
	public string console_text;
	public bool shown;
	/// <summary>
	/// Height of one message row in GUI pixels; the scroll content is input_area times the message
	/// count tall.
	/// </summary>
	public float input_area = 50;
	public Vector2 scrollPosition = Vector2.zero;
	
	public virtual void Start () {
		ClearConsole();
	}
	
	/// <summary>
	/// Only the slots are reset; console_input keeps its messages, so the next refresh writes them
	/// back.
	/// </summary>
	public virtual void ClearConsole() {
		for(int i=0; i<console_display.Length; i++) {
			console_display[i].console_display_icon.text = "-";
			console_display[i].console_display_info.text = string.Empty;
		}
	}
	
	public virtual void ShowConsole() {
		shown = true;
	}
	
	public virtual void HideConsole() {
		shown = false;
	}
	
	
	public virtual void AddTOconsole(string msg) {
		console_input.Add(msg);
		console_text = console_text + msg + "\n";
		// Jumps the view to the bottom: with 4 messages and input_area 50 this gives y = 200,
		// which GUI_view then clamps to the content height.
		scrollPosition.y = (input_area*console_input.Count);
		RefreshConsoleDisplay();
	}
	
	public virtual void RefreshConsoleDisplay() {
		// With no more messages than slots, they fill from the top and the unused slots keep their
		// cleared "-" state.
		if( console_input.Count <= console_display.Length ) {
			for(int i=0; i<console_input.Count; i++) {
				console_display[i].console_display_info.text = console_input[i];
				console_display[i].console_display_icon.text = ">";
			}
		} else {
			// Otherwise only the newest messages show: 7 messages and 5 slots give a start index
			// of 2, so the slots hold messages 2 to 6.
			int input_index = ( console_input.Count - console_display.Length );
			for(int i=0; i<console_display.Length; i++) {
				console_display[i].console_display_info.text = console_input[input_index+i];
				console_display[i].console_display_icon.text = ">";
			}
		}
	}
	
	public virtual void OnGUI() {
		if(shown) {
			GUI_view();
		}
	}
	
	public virtual void GUI_view() {
		float ht = Screen.height/2;
		GUI.Box(new Rect(0,0,Screen.width-30,ht), string.Empty);
		GUI.Box(new Rect(0,0,Screen.width-30,ht), string.Empty);
		scrollPosition = GUI.BeginScrollView(new Rect(0, 0,Screen.width,ht),
		                                     scrollPosition, new Rect(0,0,Screen.width-30,input_area*console_input.Count));
		
		for(int i=0; i<console_input.Count; i++) {
			GUI.Box(new Rect(5,input_area*i, Screen.width-35, input_area), string.Empty);
			GUI.Label(new Rect(5,input_area*i, Screen.width-35, input_area), string.Empty + console_input[i]);
		}
		
		GUI.EndScrollView();
		
		// RepeatButton reports true on every GUI event while held, so holding it keeps scrolling
		// 10 pixels at a time.
		if (GUI.RepeatButton(new Rect(Screen.width-180, ht+5, 80, 80), "<")) {
			scrollPosition.y-=10;
		}
		if (GUI.RepeatButton(new Rect(Screen.width-90, ht+5, 80, 80), ">")) {
			scrollPosition.y+=10;
		}
		// Keeps the button-driven offset between 0 and the full content height.
		scrollPosition.y = Mathf.Clamp(scrollPosition.y,0,input_area*console_input.Count);
	}
}

[System.Serializable()]
public class info_debug : MonoBehaviour {
	public info_purchases purchases;
	public info_console console;
	
	public virtual void Start () {
		
	}
	
	/// <summary>
	/// Needs console assigned; every message goes through AddTOconsole and so refreshes the slots.
	/// </summary>
	public virtual void DEBUG(string msg) {
		console.AddTOconsole(msg);	
	}
}

[System.Serializable()]
public class info_purchases : MonoBehaviour {
	public TextMesh tournament_purchase;
	public TextMesh rifle_purchase;
	public TextMesh riflepellets_purchase;
	
	public virtual void Start() {
		SetAllPurchasesToOffline();
	}
	
	/// <summary>
	/// Runs at Start, so all three markers show off until one of the turnON methods is called.
	/// </summary>
	public virtual void SetAllPurchasesToOffline() {
		turnOFF_tournament();
		turnOFF_rifles();
		turnOFFriflesPellets();
	}
	
	public virtual void turnON_tournament() {
		tournament_purchase.text = "[o]";
		tournament_purchase.color = Color.green;
	}

	public virtual void turnON_rifles() {
		rifle_purchase.text = "[o]";
		rifle_purchase.color = Color.green;
	}

	public virtual void turnONriflesPellets() {
		riflepellets_purchase.text = "[o]";
		riflepellets_purchase.color = Color.green;
	}

	public virtual void turnOFF_tournament() {
		tournament_purchase.text = "[x]";
		tournament_purchase.color = Color.red;
	}

	public virtual void turnOFF_rifles() {
		rifle_purchase.text = "[x]";
		rifle_purchase.color = Color.red;
	}

	public virtual void turnOFFriflesPellets() {
		riflepellets_purchase.text = "[x]";
		riflepellets_purchase.color = Color.red;
	}
}
