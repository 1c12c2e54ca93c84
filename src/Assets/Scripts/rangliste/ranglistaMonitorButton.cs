/*
 * Acts as a clickable 3D button on the ranking monitor. Start gives the renderer its own copy of
 * the shared material, so hover colour changes stay on this button, and saves its first colour.
 * Clicks pass command to the monitor's slot handler along with com, or to its plain command
 * handler; an empty command is ignored.
 */
using UnityEngine;

[System.Serializable]
public class ranglistaMonitorButton:MonoBehaviour{
	

	public ranglistaMonitor MONITOR;

	
	public string command;
	public int com ;
	public Color main_color;
	public Color highlight_color = new Color(0.5f,0.5f,0,0.5f);


	public bool slotButton;
	
	public virtual void  Start (){
		// Without the copy, setting sharedMaterial.color on hover would recolour every object that
		// shares the material.
		GetComponent<Renderer>().sharedMaterial = Instantiate(GetComponent<Renderer>().sharedMaterial) as Material;
		main_color = this.GetComponent<Renderer>().sharedMaterial.color;	
	}
	public virtual void  OnMouseDown ( ){
		if (slotButton) {
						if (command != string.Empty) {
								MONITOR.INTERACT_SLOTs (command, com);
								
						}

				} else {
						if (command != string.Empty) {
							MONITOR.INTERACT (command);
						}
			}
	}
	
	/// <summary>
	/// this is onMouseENTER
	/// </summary>
	public virtual void  OnMouseEnter ( ){
		this.GetComponent<Renderer>().sharedMaterial.color = highlight_color;
	}

	/// <summary>
	/// and back
	/// </summary>
	public virtual void  OnMouseExit ( ){
		this.GetComponent<Renderer>().sharedMaterial.color = main_color;
	}

	
}
