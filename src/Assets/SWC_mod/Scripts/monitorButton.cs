/*
 * Routes a click to the monitor, either as a slot display or as a general command, and tints its
 * own material yellow while hovered.
 */
using UnityEngine;

[System.Serializable]
public class monitorButton : MonoBehaviour {
	
	public 	monitorRegister				MONITOR;
	public 	string						command;
	public 	Color						main_color;
	public 	bool						slotButton;
	
	private void  Start (){
		
		// The shared material is first replaced by a copy, so hover tinting changes only this
		// button and not others using the same asset.
		GetComponent<Renderer>().sharedMaterial      = Instantiate(GetComponent<Renderer>().sharedMaterial) as Material;

		main_color					= GetComponent<Renderer>().sharedMaterial.color;
	}
	
	private void  OnMouseDown (){
		if(slotButton == true){
			MONITOR.SHOW_SLOT(command);
		} else {
			MONITOR.INTERACT(command);
		}
	}
	
	private void  OnMouseEnter (){
		GetComponent<Renderer>().sharedMaterial.color 	= new Color(0.5f,0.5f,0,0.5f);
	}
	
	private void  OnMouseExit (){
		GetComponent<Renderer>().sharedMaterial.color 	= main_color;
	}

}
