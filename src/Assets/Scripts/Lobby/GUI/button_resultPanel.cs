/*
 * On click, passes the configured command string to lcd.ExecuteCommand.
 */
using UnityEngine;

[System.Serializable]
public class button_resultPanel : MonoBehaviour {
	public string command;
	
	public LCD_leaderboard lcd;
	
	public void OnMouseDown() {
		lcd.ExecuteCommand(command);
	}
	
	public void Update() {
	
	}
}
