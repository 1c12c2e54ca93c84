/*
 * A clickable 3D button that sends its command string to the savezi monitor and tints itself while
 * hovered.
 */
using UnityEngine;
[System.Serializable]
public class saveziMonitorButton : MonoBehaviour {
	public saveziMonitor MONITOR;
	public string command;
	public Color main_color;
	public Color highlight_color = new Color(0.5f,0.5f,0,0.5f);
	public bool slotButton;
	public virtual void  Start (){
		// Gives this renderer its own copy of the material, so the hover tint does not recolor
		// other objects sharing it.
		GetComponent<Renderer>().sharedMaterial = (Material)Instantiate(GetComponent<Renderer>().sharedMaterial);
		main_color = GetComponent<Renderer>().sharedMaterial.color;
	}
	public virtual void  OnMouseDown (){
		// Clicks on slot buttons do nothing here.
		if(slotButton)
		{

		}else if(command != string.Empty)
		{
			MONITOR.INTERACT(command);
		}
	}
	public virtual void  OnMouseEnter (){
		GetComponent<Renderer>().sharedMaterial.color = highlight_color;
	}
	public virtual void  OnMouseExit (){
		GetComponent<Renderer>().sharedMaterial.color = main_color;
	}
}
