/*
 * Forwards a click on this object to the profile menu as its command.
 */
using UnityEngine;

[System.Serializable]
public class profileMenu_button : MonoBehaviour {

	public profileMenu pMENU;
	public string command;

	public void OnMouseDown()
	{
		pMENU.ExecuteButtonCommand(command);
	}
}
