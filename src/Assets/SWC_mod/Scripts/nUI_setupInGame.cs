/*
 * Drives the setup screen buttons. Handlers for shoot, setup, monitor, back, exit, pellets, optics
 * and sight forward commands to gamemaster.DecideSwitch. The show and hide coroutines walk
 * playerUIs with half-second spacing and then report through On_SETUP_UI_SHOWN or
 * On_SETUP_UI_HIDDEN.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class nUI_setupInGame : MonoBehaviour {
//this is my dumb attempt to beat FPS of 4 if too much GUI koliders are on
	
	//main refferent
	public 	gamemaster			GM;

	public 	anim_button[]		playerUIs;	

	public 	float				pause_in_between = 0.5f;



	//_______________________________________________________ buttons 
	public virtual void  RUN_shoot (){
		GM.DecideSwitch("shoot");
	}
	
	public virtual IEnumerator  RUN_setup (){
			
		// Button 1 stays visible while the others hide. DecideSwitch follows one second later, by
		// which time only the first two hide steps have run.
		StartCoroutine(HidePlayerGUI(1));
		
		yield return new WaitForSeconds(1);
		
		GM.DecideSwitch("setup");
		
	}
	
	public virtual IEnumerator  RUN_monitor (){

		yield return new WaitForSeconds(1);
		
		GM.DecideSwitch("monitor");
		
	}
	
	public virtual void  RUN_back (){
		
		GM.DecideSwitch("back");
		
	}
	
	public virtual void  RUN_exit (){
		
		// StartCoroutine runs the hide up to its first wait, so only button 0 is hidden before
		// DecideSwitch("exit"); the remaining buttons hide afterwards.
		StartCoroutine(HidePlayerGUI(4));
		GM.DecideSwitch("exit");

	}
	
	public virtual void  CUSTOMISE_EXIT (){
		
		GM.DecideSwitch("setup");
	
	}
	
	public virtual void AddPelletsInGun(){
		Debug.Log ("add pellets in gun");
		ADD_PELLET();
	}
	
	public virtual void  ADD_PELLET (){		
		GM.DecideSwitch("pellets");
	}
	
	public virtual void  SET_OPTICS (){	
		GM.DecideSwitch("optics");
	}
	
	public virtual void  SET_SIGHT (){		
		// The sight button sends the command "nishan2".
		GM.DecideSwitch("nishan2");
	}
	
	public virtual IEnumerator  ShowPlayerGUI (){
		Debug.Log ("show player UI");
		
		int i = 0 ;
		while(i < playerUIs.Length ){
			StartCoroutine(playerUIs[i].ShowUI());
			yield return new WaitForSeconds(pause_in_between);
			i++;
		}
		GM.On_SETUP_UI_SHOWN();
	}
	
	public virtual IEnumerator  HidePlayerGUI (){
		Debug.Log ("hide player UI");
		
		int i = 0 ;
		while(i < playerUIs.Length ){
			playerUIs[i].HideUI();
			yield return new WaitForSeconds(pause_in_between);
			i++;
		}
		GM.On_SETUP_UI_HIDDEN();
	}
	
	public virtual IEnumerator  HidePlayerGUI ( int xcept  ){
		
		int i = 0 ;
		while(i < playerUIs.Length ){
			if(i!=xcept){
				playerUIs[i].HideUI();
			}
			
			yield return new WaitForSeconds(pause_in_between);
			i++;
		}
		GM.On_SETUP_UI_HIDDEN();
	}
	
	public virtual void CustomiseOptics(){
		
		// The hide is started but not awaited, so GM.CustomiseOptics runs when only the first
		// button has been hidden.
		StartCoroutine(HidePlayerGUI());
		
		GM.CustomiseOptics();
		
	}
	
	public virtual void CustomiseSight(){
		
		StartCoroutine(HidePlayerGUI());
		
		GM.CustomiseSight();
		
	}
}
