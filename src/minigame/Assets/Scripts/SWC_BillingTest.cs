/*
 * Draws a test harness with immediate-mode GUI that sends purchase messages to the BM object and
 * shows the resulting state. Each OnGUI pass draws the pellet and tournament buttons, the message
 * console and the state box. Pressing a button calls SendMessage on BM with DontRequireReceiver,
 * so a missing handler is ignored. The Finalise methods are the only writers of the three state
 * fields in this class and each logs a line to consoleInputs, which Console renders.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
[ExecuteInEditMode()]
public class SWC_BillingTest : MonoBehaviour {

       public GameObject       BM;

       public int              ingame_pellets;
       public bool             tour_access;
       public bool             all_rifles;
       public Vector2          scrollPosition = Vector2.zero;

      	public List<string> consoleInputs = new List<string>();


	public virtual void Start () {
		
		ClearDbg();
	}

	public virtual void OnGUI(){

		PelletButtons ();
		TourButtons ();
		Console ();
		DataHUD ();

		// Sits just below the state box, which spans y 50 to 200 at the right edge.
		if(GUI.Button(new Rect(Screen.width - 210,205,200,50),"CLEAR")){
			ClearDbg();
		}
	}

	public virtual void DataHUD(){
		GUI.Box( new Rect( (Screen.width - 210), 50, 200, 150), 
			            " pellets: " + ingame_pellets + 
		           "\n\n rifles: " + all_rifles + 
			       "\n\n tour access:" + tour_access);
	}

	public virtual void PelletButtons(){
		// The result is ignored, so this button only serves as a column heading, as "get rest"
		// does in TourButtons.
		GUI.Button(new Rect(50,50,200,50),"get pellets");

		   if(GUI.Button(new Rect(50,105,200,50),"500")){
		   BM.SendMessage("AddPellets_500", SendMessageOptions.DontRequireReceiver);
		   }

		if(GUI.Button(new Rect(50,155,200,50),"1250")){
		   BM.SendMessage("AddPellets_1250", SendMessageOptions.DontRequireReceiver);
		   }

		if(GUI.Button(new Rect(50,205,200,50),"2250")){
		   BM.SendMessage("AddPellets_2250", SendMessageOptions.DontRequireReceiver);
		   }
		
		if(GUI.Button(new Rect(50,255,200,50),"3500")){
		   BM.SendMessage("AddPellets_3500", SendMessageOptions.DontRequireReceiver);
		   }

		if(GUI.Button(new Rect(50,305,200,50),"5000")){
		   BM.SendMessage("AddPellets_5000", SendMessageOptions.DontRequireReceiver);
		   }
	}

	public virtual void TourButtons(){
		GUI.Button(new Rect(350,50,200,50),"get rest");

		if(GUI.Button(new Rect(350,105,200,50),"tournament")){
			BM.SendMessage("Buy_TournamentAccess", SendMessageOptions.DontRequireReceiver);
		}

		if(GUI.Button(new Rect(350,155,200,50),"all rifles")){
		   BM.SendMessage("Buy_AllRifles", SendMessageOptions.DontRequireReceiver);
		}

		if(GUI.Button(new Rect(350,205,200,50),"rifles and pellets")){
		   BM.SendMessage("Buy_RiflesAndPellets", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void Console(){
		GUI.Box(new Rect(350 , 260, (Screen.width - 360), Screen.height - 270), string.Empty);
		float width           = Screen.width - 360;
		// Each entry takes 25 pixels, so 4 entries give a 100-pixel tall content area inside the
		// scroll view.
		float scrollViewSize  = 25 * consoleInputs.Count;

		scrollPosition = GUI.BeginScrollView(new Rect(350 , 260, width, Screen.height - 270), scrollPosition, new Rect( 0, 0, 220, scrollViewSize));

		for(int k = 0; k < consoleInputs.Count; k++){
			// Labels are stacked at y = 25 × index, matching the content height computed above.
			GUI.Label(new Rect(5, 25*k, width - 20, 25), string.Empty + consoleInputs[k]);
		}
		GUI.EndScrollView();
	}

	public virtual void ClearDbg(){
		consoleInputs.Clear();
	}

	public virtual void Dbg(string txt){
		consoleInputs.Add(txt);
	}

	/// <summary>
	/// Replaces the count with the given amount rather than adding to it.
	/// </summary>
	public virtual void FinalisePellets(int ammount){
		ingame_pellets = ammount;
		Dbg("pellets should be updated");
	}

	public virtual void FinaliseTournamentAccess(){
		tour_access = true;
		Dbg("tournament should be available");
	}
	
	public virtual void FinaliseRifles(){
		all_rifles = true;
		Dbg("rifles should be available");
	}
	
	public virtual void FinaliseRifleAndPellets(){
		all_rifles = true;
		// Adds to the current count, so 1250 pellets become 1750.
		ingame_pellets += 500;
		Dbg("rifles and pellets should be available");
	}

}
