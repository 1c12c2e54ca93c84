/*
 * Toggles the assigned info_console on click: it hides the console when its shown flag is set and
 * shows it otherwise.
 */
using UnityEngine;

[System.Serializable]
public class GUIconsoleButton : MonoBehaviour {
	public info_console console;
	
	public void Start() {
		
	}
	
	public void OnMouseDown() {
		if (console.shown) {
			console.HideConsole();
		} else {
			console.ShowConsole();
		}
	}
}
