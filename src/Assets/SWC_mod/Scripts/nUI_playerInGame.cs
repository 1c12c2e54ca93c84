/*
 * Holds the in-game player buttons. Handlers pass commands to gamemaster.DecideSwitch, some after
 * a short delay. The show and hide coroutines step through playerUIs one at a time, pausing
 * pause_in_between seconds between buttons, and then tell the gamemaster they have finished.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class nUI_playerInGame : MonoBehaviour {
//this is my dumb attempt to beat FPS of 4 if too much GUI koliders are on

	//main refferent
	public gamemaster			GM;

	/// <summary>
	/// Index 7 is used as the task monitor button, so the task monitor methods need at least eight
	/// entries here.
	/// </summary>
	public anim_button[]		playerUIs;	

	//taskMonitor
	public GameObject			taskMonitor;

	public float				pause_in_between = 0.4f;
	
	public void HideTaskMonitorUi(){
		
		if(taskMonitor != null){
			taskMonitor.SetActive(false);
		}
		playerUIs[7].gameObject.SetActive(false);
	}
	
	
	public void ShowTaskMonitorUi(){
		
		if(taskMonitor != null){
			taskMonitor.SetActive(true);
		}
		
		playerUIs[7].gameObject.SetActive(true);
	}
	
	//_______________________________________________________ buttons 
	public virtual void  RUN_shoot (){
		GM.DecideSwitch("shoot");
	}
	
	public virtual IEnumerator  RUN_setup (){
		
		// The one-second wait happens only when both tutorial flags are true.
		if(GM.persist.tutorial.first_time_reloaded == true && GM.persist.tutorial.first_time_shooting == true){
			yield return new WaitForSeconds(1);
		}
		
		GM.DecideSwitch("setup");
		
	}
	
	public virtual IEnumerator  RUN_monitor (){
		
		yield return new WaitForSeconds(0.5f);
		
		GM.DecideSwitch("monitor");
		
	}
	
	public virtual IEnumerator  RUN_tasks (){
		
		yield return new WaitForSeconds(0.5f);
		
		GM.DecideSwitch("tasks");
		
	}

	public virtual void  RUN_back (){
		
		GM.DecideSwitch("back");
		
	}
	
	public virtual void  RUN_exit (){
		
		GM.StartExitingProcedure();
		
	}
	
	public virtual void  RUN_restart (){
		
		GM.CheckIfCanRestartLevel();
		
	}
	
	public virtual IEnumerator  ShowPlayerGUI (){
		Debug.Log ("show player UI");
		
		int i = 0 ;
		// Each button's ShowUI runs as its own coroutine, so the animations overlap. With eight
		// buttons and 0.4 s spacing, On_PLAYER_UI_SHOWN fires about 3.2 s after the start.
		while(i < playerUIs.Length ){
			StartCoroutine(playerUIs[i].ShowUI());
			yield return new WaitForSeconds(pause_in_between);
			i++;
		}
		GM.On_PLAYER_UI_SHOWN();
	}
	
	public virtual IEnumerator  HidePlayerGUI (){
		Debug.Log ("hide player UI");
		
		int i = 0 ;
		while(i < playerUIs.Length ){
			playerUIs[i].HideUI();
			yield return new WaitForSeconds(pause_in_between);
			i++;
		}
		GM.On_PLAYER_UI_HIDDEN();
	}
	
	/// <summary>
	/// Skips the button at index xcept but still waits its pause, so the timing matches a full
	/// hide. An index outside the array hides every button.
	/// </summary>
	public virtual IEnumerator  HidePlayerGUI ( int xcept  ){
		
		int i = 0 ;
		while(i < playerUIs.Length ){
			if(i!=xcept){
			 playerUIs[i].HideUI();
			}
			
			yield return new WaitForSeconds(pause_in_between);
			i++;
		}
		GM.On_PLAYER_UI_HIDDEN();
	}
}
