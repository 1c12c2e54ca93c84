/*
 * A shop button that sends its command to shopMonitor.instance on click, ignoring slot buttons and
 * empty or null commands. It shows a fixed yellowish hover tint.
 */
using UnityEngine;
[System.Serializable]
public class shopMonitorButton : MonoBehaviour {
	public string command;
	public Color main_color;
	public bool slotButton;
	public void Start(){
		// A per-object copy of the material keeps the hover tint on this button only.
		GetComponent<Renderer>().sharedMaterial = (Material)Instantiate(GetComponent<Renderer>().sharedMaterial);
		main_color = GetComponent<Renderer>().sharedMaterial.color;
	}
	public void OnMouseDown(){
	if(!slotButton && !string.IsNullOrEmpty(command)){
	    shopMonitor.instance.BuyItem(command);
	}

	}
	public void OnMouseEnter(){
		GetComponent<Renderer>().sharedMaterial.color = new Color(0.5f, 0.5f, 0, 0.5f);
	}
	public void OnMouseExit(){
		GetComponent<Renderer>().sharedMaterial.color = main_color;
	}
}
