/*
 * Switches between two views. The detail view enables detail_LCD and shrinks animated_LCD to a
 * fixed local spot. The global view disables detail_LCD and returns animated_LCD to the origin at
 * unit scale.
 */
using UnityEngine;

[System.Serializable]
public class LCD_statsMenu : MonoBehaviour {

	public GameObject detail_LCD;
	public GameObject animated_LCD;
	
	public void SetDetailActive() {
		detail_LCD.SetActive(true);
		animated_LCD.transform.localPosition = new Vector3(0.07f, 0.315f, -0.707f); 
		animated_LCD.transform.localScale = new Vector3(0.2093056f, 0.2093056f, 0.2093056f);
	}
	
	public void SetGlobalActive() {
		detail_LCD.SetActive(false);
		animated_LCD.transform.localPosition = new Vector3(0f, 0f, 0f);
		animated_LCD.transform.localScale = new Vector3(1f, 1f, 1f);
	}
}
