/*
 * Shows a status with two mutually exclusive lamps, red from Start and green on request. Each of
 * the two text lines is a fixed prefix, a space and the given info; for example, about_up Score
 * with info 12 gives Score 12.
 */
using UnityEngine;

[System.Serializable]
public class checkGUI : MonoBehaviour {

	public GameObject ledlamp_green;
	public GameObject ledlamp_red;
	
	public string about_up;
	public TextMesh info_up;
	
	public string about_down;
	public TextMesh info_down;
		
	public void Start() {
		TurnLampsRed();
	}
		
	public void SetInfoUp(string info) {
		info_up.text = about_up +" "+ info;
	}
	
	public void SetInfoDown(string info) {
		info_down.text = about_down +" "+ info;
	}
	
	public void TurnLampsGreen() {
		ledlamp_green.SetActive(true);
		ledlamp_red.SetActive(false);
	}
	
	public void TurnLampsRed() {
		ledlamp_green.SetActive(false);
		ledlamp_red.SetActive(true);		
	}

}
