/*
 * Forwards a click on this collider to gamemaster.DecideSwitch, using the command string set in
 * the inspector.
 */
using UnityEngine;

[System.Serializable]
public class gamemaster_button : MonoBehaviour {
	
	public 	gamemaster			GM;
	public 	string				command;
	
	// Use this for initialization
	public virtual void  Start (){
		
		
	}
	
	public virtual void  OnMouseDown (){
		
		GM.DecideSwitch(command);
		
	}

}
